/*
 * Boss data whose nested carInfo is parsed as BossCarModel, a CarModel subtype adding no fields.
 */
using UnityEngine;


public class BossInfoModel:MyModel
{
	public BossCarModel carInfo;
	public BossInfoModel()
	{
	}
	
	public override void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		this.setModelFieldFromJsonData<BossCarModel>("carInfo", jData);
	}
}

public class BossCarModel:CarModel
{
	public BossCarModel()
	{
	}
}
