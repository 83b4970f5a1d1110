/*
 * Parses road-block JSON into a two-level dictionary (group key, then bpk key, then
 * LevelRoadBlockModel) and answers two-key lookups. It follows the same steps as the item-block
 * group model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelRoadDataGroupModel : MyModel {
	
	public string des;
	
	public IDictionary dict;
	
	public LevelRoadDataGroupModel()
	{
	}
	
	override public void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string> ("des", jData);
		
		if (checkJsonDataContainsKey (jData, "dict")) {
			// Created only when null, so refilling merges groups into the existing dictionary, and
			// a repeated group key replaces that group's inner dictionary.
			if (dict == null) {
				dict = new Dictionary<string, IDictionary> ();
			}
			
			IDictionary tjData = jData ["dict"];
			ICollection tkeys = tjData.Keys;
			foreach (string key in tkeys) {
				LitJson.JsonData itemJData = (LitJson.JsonData)tjData [key];
				
				// A group value that is not a JSON object, such as a string or number, is skipped
				// and never appears as a group.
				if (!itemJData.IsObject) {
					continue;
				}
				IDictionary jdataDict = (IDictionary)itemJData;
				// The inner dictionary is stored before its entries are parsed, so a group with no
				// object entries remains present but empty.
				IDictionary tdict = new Dictionary<string, LevelRoadBlockModel> ();
				dict [key] = tdict;
				
				ICollection tjkeys = jdataDict.Keys;
				LevelRoadBlockModel tmodel = null;
				LitJson.JsonData tjjData = null;
				foreach (string jkey in tjkeys) {
					
					tjjData = (LitJson.JsonData)jdataDict [jkey];
					
					if (!tjjData.IsObject) {
						continue;
					}
					tmodel = MyModel.modelWithJsonData<LevelRoadBlockModel> (tjjData);
					
					// Entries whose parsed model is null are left out of the group rather than
					// stored as null.
					if (tmodel != null) {
						tdict [jkey] = tmodel;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Checks the group first, then bpk. For example, with {"g1":{"b1":...}}, ("g1","b1") returns
	/// the model, while ("g2","b1") or ("g1","b9") return null.
	/// </summary>
	public LevelRoadBlockModel roadBlockModelByGroupAndBpk(string tgroup, string bpk)
	{
		if (dict == null) {
			return null;
		}
		
		if (tgroup != null && !dict.Contains (tgroup)) {
			return null;
		}
		
		IDictionary groupDict = (IDictionary)dict [tgroup];
		
		if (groupDict == null) {
			return null;
		}
		
		if (bpk != null && !groupDict.Contains (bpk)) {
			return null;
		}
		
		return (LevelRoadBlockModel)groupDict [bpk];
	}
}
