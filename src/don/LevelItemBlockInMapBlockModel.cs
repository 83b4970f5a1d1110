/*
 * Reference from a map block to an item block, holding group, bpk and type strings read from
 * same-named JSON keys after the base fields.
 */
using UnityEngine;

public class LevelItemBlockInMapBlockModel : MyModel {
	
	public string group;
	public string bpk;
	public string type;
	
	public LevelItemBlockInMapBlockModel()
	{
	}
	
	override public void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData (jData);
		
		setFieldFromJsonData<string> ("group", jData);
		setFieldFromJsonData<string> ("bpk", jData);
		setFieldFromJsonData<string> ("type", jData);
	}
}
