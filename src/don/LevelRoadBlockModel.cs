/*
 * Road block definition holding pk, prefabName and size, each kept as a string read from its
 * same-named JSON key.
 */
using UnityEngine;

public class LevelRoadBlockModel : MyModel {
	
	public string pk;
	public string prefabName;
	public string size;
	
	public LevelRoadBlockModel()
	{
	}
	
	override public void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string> ("pk", jData);
		setFieldFromJsonData<string> ("prefabName", jData);
		setFieldFromJsonData<string> ("size", jData);
	}
}
