/*
 * Reference from a map block to a road block: group, bpk and type strings read from same-named
 * JSON keys after the base fields.
 */
using UnityEngine;
using LitJson;

public class LevelRoadBlockInMapBlockModel : MyModel {
	
	public string group;
	public string bpk;
	public string type;
	
	public LevelRoadBlockInMapBlockModel()
	{
	}
	
	override public void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string> ("group", jData);
		setFieldFromJsonData<string> ("bpk", jData);
		setFieldFromJsonData<string> ("type", jData);
	}
	
}
