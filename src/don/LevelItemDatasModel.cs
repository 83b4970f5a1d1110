/*
 * Keyed collection of LevelItemModel read from the "dict" key. itemModelOfKey returns the model
 * for a key, or null when the dictionary was never filled or lacks that key.
 */
using UnityEngine;
using System.Collections;

public class LevelItemDatasModel : MyModel {
	public string des;
	public IDictionary dict;
	
	public LevelItemDatasModel()
	{
	}
	
	override public void fillWithJsonData (LitJson.JsonData jData)
	{
		base.fillWithJsonData (jData);
		
		setFieldFromJsonData<string> ("des", jData);
		
		setDictionaryModelFromJsonData<LevelItemModel> ("dict", jData);
	}
	
	public LevelItemModel itemModelOfKey(string key)
	{
		if (dict == null) {
			return null;
		}
		
		if(!dict.Contains(key))
		{
			return null;
		}
		return (LevelItemModel)dict[key];
	}
}
