/*
 * Shop car purchase response. After the base result handling, it reads the updated userInfo, a
 * CarModel under "carInfo", and then the action and msg strings.
 */
using UnityEngine;
using LitJson;

using DataCenter;

/// <summary>
/// 购买商城赛车返回
/// </summary>
public class AppServiceBuyShopCarRespone : AppServiceRespone
{
	/// <summary>
	/// 用户信息返回model
	/// </summary>
	public UserInfoModel userInfo = null;
	
	/// <summary>
	/// 赛车信息model
	/// </summary>
	public CarModel carInfo = null;
		
	/// <summary>
	/// action and msg both start as empty strings rather than null until their keys are read.
	/// </summary>
	public string action = "";
	
	public string msg = "";

	public AppServiceBuyShopCarRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		
		setModelFieldFromJsonData<CarModel>("carInfo", jData);

		setFieldFromJsonData<string>("action", jData);

		setFieldFromJsonData<string>("msg", jData);
	}
}
