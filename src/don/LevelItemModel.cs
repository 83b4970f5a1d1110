/*
 * Item definition: ipk, pos, len, type and prefabName strings from same-named keys, plus a nested
 * LevelItemPropertyModel built from the "property" key. Its first four fields match
 * LevelItemInItemBlockModel's.
 */
using UnityEngine;

public class LevelItemModel : MyModel {
	public string ipk;
	public string pos;
	public string len;
	public string type;
	public string prefabName;
	public LevelItemPropertyModel property;
	
	public LevelItemModel()
	{
	}
	
	override public void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string> ("ipk", jData);
		setFieldFromJsonData<string> ("pos", jData);
		setFieldFromJsonData<string> ("len", jData);
		setFieldFromJsonData<string> ("type", jData);
		setFieldFromJsonData<string> ("prefabName", jData);
		
		setModelFieldFromJsonData<LevelItemPropertyModel> ("property", jData);
	}
}
