/*
 * Map collection whose "dict" key is parsed into LevelMapDataModel values. mapDataModelOfKey
 * returns the map for a key, or null when the dictionary is unset or lacks the key.
 */
using UnityEngine;
using System.Collections;

public class LevelMapGroupModel : MyModel {
	
	public string des;
	
	public IDictionary dict;
	
	public LevelMapGroupModel()
	{
	}
	
	override public void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData (jData);
		
		setFieldFromJsonData<string> ("des", jData);

		setDictionaryModelFromJsonData<LevelMapDataModel> ("dict", jData);
	}
	
	
	public LevelMapDataModel mapDataModelOfKey(string key)
	{
		if (dict == null) {
			return null;
		}
		
		if(!dict.Contains(key))
		{
			return null;
		}
		return (LevelMapDataModel)dict[key];
	}
	
}
