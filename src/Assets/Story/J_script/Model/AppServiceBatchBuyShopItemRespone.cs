/*
 * Batch purchase response. After the base result handling, it reads the updated userInfo model,
 * then userPropList as UserPropListItemModel items, then the action and msg strings.
 */
using UnityEngine;
using System.Collections;
using LitJson;

using DataCenter;

/// <summary>
/// 批量购买道具返回
/// </summary>
public class AppServiceBatchBuyShopItemRespone : AppServiceRespone
{

	/// <summary>
	/// 用户信息返回model
	/// </summary>
	public UserInfoModel userInfo = null;
	
	/// <summary>
	/// 用户道具列表
	/// </summary>
    public ArrayList userPropList = null;
	
	/// <summary>
	/// Starts as an empty string rather than null, until the "action" key is read.
	/// </summary>
	public string action = "";
	
	public string msg = "";

	public AppServiceBatchBuyShopItemRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		
		setArrayModelFromJsonData<UserPropListItemModel>("userPropList", jData);

        setFieldFromJsonData<string>("action", jData);

        setFieldFromJsonData<string>("msg", jData);
	}
}
