/*
 * Response to equipping a complete car. After the base result handling, it reads userInfo, a
 * CarModel under "carInfo", the action and msg strings, and userResList as
 * MyResultFromServerUserResources items.
 */
using UnityEngine;
using System.Collections;
using LitJson;

using DataCenter;
using common;

/// <summary>
/// 装备完整赛车返回
/// </summary>
public class AppServiceBuildMyCarRespone : AppServiceRespone
{
	/// <summary>
	/// 用户信息返回model
	/// </summary>
	public UserInfoModel userInfo = null;
	
	/// <summary>
	/// 赛车信息model
	/// </summary>
	public CarModel carInfo = null;
		
	public string action = "";
	
	public string msg = "";

    /// <summary>
    /// 用户资源列表(有道具获得变化时才返回)
    /// </summary>
    public ArrayList userResList = null;

	public AppServiceBuildMyCarRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		
		setModelFieldFromJsonData<CarModel>("carInfo", jData);

		setFieldFromJsonData<string>("action", jData);

		setFieldFromJsonData<string>("msg", jData);

        // Read last. Its field note says the server sends this list only when item holdings
        // change, and the field starts as null.
        setArrayModelFromJsonData<MyResultFromServerUserResources>("userResList", jData);
	}
}
