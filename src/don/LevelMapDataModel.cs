/*
 * One level map: pk, title, mapBlockGroup and mapBlockPk strings, plus an ordered ArrayList of
 * LevelMapBlockModel.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class LevelMapDataModel : MyModel {
	public string pk;
	public string title;
	
	public string mapBlockGroup;
	public string mapBlockPk;
	
	public ArrayList mapBlockList;
	public LevelMapDataModel()
	{
	}
	
	override public void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		
		setFieldFromJsonData<string> ("pk", jData);
		setFieldFromJsonData<string> ("title", jData);
		setFieldFromJsonData<string> ("mapBlockGroup", jData);
		setFieldFromJsonData<string> ("mapBlockPk", jData);
		
		// The JSON key is "list" while the field is mapBlockList; sizeOfMapBlocks reports 0 when
		// the field stays null.
		setArrayModelFromJsonData<LevelMapBlockModel> ("mapBlockList", jData, "list");
	}
	
	public int sizeOfMapBlocks()
	{
		return (mapBlockList == null) ? 0 : mapBlockList.Count;
	}
}
