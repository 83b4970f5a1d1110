/*
 * One map block linking a road-block reference and an item-block reference. The JSON keys
 * "roadBlock" and "itemBlock" are passed alongside the differently named fields roadBlockModel and
 * itemBlockModel.
 */
using UnityEngine;
using LitJson;

public class LevelMapBlockModel : MyModel {
	
	public LevelRoadBlockInMapBlockModel roadBlockModel;
	public LevelItemBlockInMapBlockModel itemBlockModel;
	
	public LevelMapBlockModel()
	{
	}
	
	override public void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		
		setModelFieldFromJsonData<LevelRoadBlockInMapBlockModel> ("roadBlockModel", jData, "roadBlock");
		setModelFieldFromJsonData<LevelItemBlockInMapBlockModel> ("itemBlockModel", jData, "itemBlock");
	}
	
}
