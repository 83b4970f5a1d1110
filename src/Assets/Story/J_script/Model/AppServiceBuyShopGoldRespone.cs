/*
 * Shop gold purchase response. It runs the base result handling first, then reads userInfo and the
 * action and msg strings, which both start as empty strings.
 */
using UnityEngine;
using LitJson;

using DataCenter;

/// <summary>
/// 购买商城金币返回
/// </summary>
public class AppServiceBuyShopGoldRespone : AppServiceRespone
{
	/// <summary>
	/// 用户信息返回model
	/// </summary>
	public UserInfoModel userInfo = null;
	
	public string action = "";
	
	public string msg = "";

	public AppServiceBuyShopGoldRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		
		setFieldFromJsonData<string>("action", jData);

		setFieldFromJsonData<string>("msg", jData);
	}
}
