/*
 * Shop copilot purchase response. After the base result handling, it reads userInfo, a
 * MyCopilotItemListModel under "userCopilotInfo", and action.
 */
using UnityEngine;
using LitJson;

using DataCenter;

/// <summary>
/// 购买商城副驾返回
/// </summary>
public class AppServiceBuyShopCopilotRespone : AppServiceRespone
{
	/// <summary>
	/// 用户信息返回model
	/// </summary>
	public UserInfoModel userInfo = null;
		
	/// <summary>
	/// Holds one MyCopilotItemListModel, the same type the wheel draw response uses for its copilot
	/// list items.
	/// </summary>
	public MyCopilotItemListModel userCopilotInfo = null;
		
	public string action = "";
	
	public string msg = "";
	
	public AppServiceBuyShopCopilotRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);

		setModelFieldFromJsonData<MyCopilotItemListModel>("userCopilotInfo", jData);

		setFieldFromJsonData<string>("action", jData);
	}
}
