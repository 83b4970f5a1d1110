/*
 * Response for buying energy with gems during play. After the base result handling, it reads
 * userInfo, buyNum and gem as ints, then mcode, action and msg as strings; unlike most responses
 * here, action and msg start as null. The PK and rally refill responses derive from it, and each
 * appends one id after calling this override.
 */
using UnityEngine;
using LitJson;
using common;

/// <summary>
/// 游戏中花费宝石加体力返回
/// </summary>
public class AppServiceGetGameFillEnergyByGemRespone : AppServiceRespone
{
	/// <summary>
	/// 用户信息
	/// </summary>
	public UserInfoModel userInfo = null;

	
	/// <summary>
	/// 购买的数量
	/// </summary>
	public int buyNum;
	
	
	/// <summary>
	/// 花费的宝石
	/// </summary>
	public int gem;
	
	
	/// <summary>
	/// mcode
	/// </summary>
	public string mcode;
	
	public string action;
	
	public string msg;

	public AppServiceGetGameFillEnergyByGemRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);

		setFieldFromJsonData<int>("buyNum", jData);

		setFieldFromJsonData<int>("gem", jData);

		setFieldFromJsonData<string>("mcode", jData);

		setFieldFromJsonData<string>("action", jData);

		setFieldFromJsonData<string>("msg", jData);
	}
}
