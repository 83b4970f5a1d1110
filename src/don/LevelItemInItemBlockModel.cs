/*
 * Holds ipk, pos, len and type, each read from its same-named JSON key after the base fields; all
 * stay strings, with no conversion here.
 */
using UnityEngine;

public class LevelItemInItemBlockModel : MyModel {
	public string ipk;
	public string pos;
	public string len;
	public string type;
	
	public LevelItemInItemBlockModel()
	{
	}
	
	override public void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string> ("ipk", jData);
		setFieldFromJsonData<string> ("pos", jData);
		setFieldFromJsonData<string> ("len", jData);
		setFieldFromJsonData<string> ("type", jData);
	}
}
