/*
 * PK match creation response. After the base result handling, it reads the updated userInfo, then
 * matchId, costGold and costGem as ints, then action and msg as strings.
 */
using UnityEngine;
using LitJson;

using DataCenter;

/// <summary>
/// 创建pk比赛返回
/// </summary>
public class AppServiceCreatePKMatchRespone : AppServiceRespone
{
	
	/// <summary>
	/// 用户信息返回model
	/// </summary>
	public UserInfoModel userInfo = null;
	
	/// <summary>
	/// 创建比赛id
	/// </summary>
	public int matchId;
	
	/// <summary>
	/// 花费金币
	/// </summary>
	public int costGold;
	
	/// <summary>
	/// 花费宝石
	/// </summary>
	public int costGem;
	
	public string action = "";
	
	public string msg = "";

	public AppServiceCreatePKMatchRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);

		setFieldFromJsonData<int>("matchId", jData);

		// Costs are ints here, unlike the string gold and gem fields on the shop purchase
		// requests.
		setFieldFromJsonData<int>("costGold", jData);

		setFieldFromJsonData<int>("costGem", jData);

		setFieldFromJsonData<string>("action", jData);

		setFieldFromJsonData<string>("msg", jData);
	}
}
