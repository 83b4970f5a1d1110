/*
 * Holds version strings for the shop gem, stamina, gold and car sections and for instances. Each
 * is read from its same-named key after the MyModel base filling.
 */
using UnityEngine;
using LitJson;
using NewSceneStory;
using DataCenter;

/// <summary>
/// 用户数据版本model
/// </summary>
public	class UserDataVersionModel : MyModel
{

	public UserDataVersionModel ()
	{
		
	}

	//商城宝石版本
	public  string shopGem;

	//商城体力版本
	public  string shopTili;

	//商城金币版本
	public  string shopGold;

	//商城赛车版本
	public  string shopCar;

	//副本版本
	public  string fuben;

	
	/// <summary>
	/// Filled as a nested model through the "dataVersion" key of the check-user response.
	/// </summary>
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("shopGem", jData);

		setFieldFromJsonData<string>("shopTili", jData);
		
		setFieldFromJsonData<string>("shopGold", jData);
		
		setFieldFromJsonData<string>("shopCar", jData);

		setFieldFromJsonData<string>("fuben", jData);
		
		}
}
