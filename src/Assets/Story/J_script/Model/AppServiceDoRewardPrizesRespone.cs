/*
 * Reward claim response. After the base result handling, it reads the updated userInfo, then
 * userResList as MyResultFromServerUserResources items; its note says the list comes back only
 * when items change.
 */
using UnityEngine;
using System.Collections;
using LitJson;

using DataCenter;

/// <summary>
/// 副本奖励领取返回
/// </summary>
public class AppServiceDoRewardPrizesRespone : AppServiceRespone
{

	/// <summary>
	/// 用户信息返回model
	/// </summary>
	public UserInfoModel userInfo = null;

    /// <summary>
    /// 用户资源列表(有道具获得变化时才返回)
    /// </summary>
    public ArrayList userResList = null;

	public AppServiceDoRewardPrizesRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);

        setArrayModelFromJsonData<MyResultFromServerUserResources>("userResList", jData);
	}
}
