/*
 * Wheel draw purchase response that unpacks prizes by category. After the base result handling, it
 * reads userInfo. For cars, copilots and parts it then reads a count string followed by a typed
 * array: CarModel, MyCopilotItemListModel and MyCarPartModel. The gold count, action and msg
 * follow, and userResList comes last. Each count is kept as a string next to its list rather than
 * derived from it.
 */
using UnityEngine;
using System.Collections;
using LitJson;

using DataCenter;

/// <summary>
/// 购买红包家族转盘抽奖返回
/// </summary>
public class AppServiceBuyShopCopilotRandomRespone : AppServiceRespone
{
	/// <summary>
	/// 用户信息返回model
	/// </summary>
	public UserInfoModel userInfo = null;

	/// <summary>
	/// 获得的赛车数量
	/// </summary>
	public string prizeCarNum;
	
	/// <summary>
	/// 获得的赛车列表
	/// </summary>
    public ArrayList prizeCarList = null;
	
	/// <summary>
	/// 获得的副驾数量
	/// </summary>
	public string prizeCopilotNum;
	
	/// <summary>
	/// 获得的副驾列表
	/// </summary>
    public ArrayList prizeCopilotList = null;
	
	/// <summary>
	/// 获得的零件数量
	/// </summary>
	public string prizeCarpartsNum;
	
	/// <summary>
	/// 获得的零件列表
	/// </summary>
    public ArrayList prizeCarpartsList = null;

	/// <summary>
	/// 获得的金币数量
	/// </summary>
	public string prizeGoldNum;
	
	public string action = "";
	
	public string msg = "";

    /// <summary>
    /// 用户资源列表(有道具获得变化时才返回)
    /// </summary>
    public ArrayList userResList = null;
	
	public AppServiceBuyShopCopilotRandomRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);

		// Each category is read as a pair, count first and then list, for example prizeCarNum
		// followed by prizeCarList of CarModel items.
		setFieldFromJsonData<string>("prizeCarNum", jData);

        setArrayModelFromJsonData<CarModel>("prizeCarList", jData);

		setFieldFromJsonData<string>("prizeCopilotNum", jData);

        setArrayModelFromJsonData<MyCopilotItemListModel>("prizeCopilotList", jData);

		setFieldFromJsonData<string>("prizeCarpartsNum", jData);

        setArrayModelFromJsonData<MyCarPartModel>("prizeCarpartsList", jData);

		// Gold has a count only, with no list to go with it.
		setFieldFromJsonData<string>("prizeGoldNum", jData);
		
		setFieldFromJsonData<string>("action", jData);

		setFieldFromJsonData<string>("msg", jData);

        // Its field note says this list comes back only when item holdings change.
        setArrayModelFromJsonData<MyResultFromServerUserResources>("userResList", jData);
	}
}
