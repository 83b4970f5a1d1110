/*
 * Stamina purchase response. After the base result handling, it reads the updated userInfo and the
 * action and msg strings, which default to empty strings.
 */
using UnityEngine;
using LitJson;

using DataCenter;

/// <summary>
/// 购买商城体力返回
/// </summary>
public class AppServiceBuyShopTiliRespone : AppServiceRespone
{
	/// <summary>
	/// 用户信息返回model
	/// </summary>
	public UserInfoModel userInfo = null;
	
	public string action = "";
	
	public string msg = "";

	public AppServiceBuyShopTiliRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		
		setFieldFromJsonData<string>("action", jData);

		setFieldFromJsonData<string>("msg", jData);
	}
}
