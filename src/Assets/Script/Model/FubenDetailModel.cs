/*
 * Detail for one FuBen play: the FuBen pk, a playSkey and a note as strings, plus three nested
 * models, bossInfo, scene and victoryCondition. Each nested model is requested with its own model
 * type after the base call.
 */
using System;
using LitJson;

public class FubenDetailModel:MyModel
{
	public String fubenPk;
	public String playSkey;
	public BossInfoModel bossInfo;
	public String note;
	public AppGameFubenSceneModel scene;
	public AppGameFubenConditionModel victoryCondition;
	
	public FubenDetailModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("fubenPk", jData);
		setFieldFromJsonData<string>("playSkey", jData);
		setModelFieldFromJsonData<BossInfoModel>("bossInfo", jData);
		setFieldFromJsonData<string>("note", jData);
		setModelFieldFromJsonData<AppGameFubenSceneModel>("scene", jData);
		setModelFieldFromJsonData<AppGameFubenConditionModel>("victoryCondition", jData);
	}
}
