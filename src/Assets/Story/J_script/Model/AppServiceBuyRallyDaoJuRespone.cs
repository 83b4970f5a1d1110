/*
 * Rally item purchase response. After the base result handling, it reads userInfo, propPk as a
 * string, buyNum and propNum as ints, and finally action.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 购买拉力赛道具返回
/// </summary>
public class AppServiceBuyRallyDaoJuRespone : AppServiceRespone
{

	/// <summary>
	/// 用户信息返回model
	/// </summary>
	public UserInfoModel userInfo = null;
	
	public string propPk;
	
	/// <summary>
	/// Read as an int like propNum, while propPk stays a string.
	/// </summary>
	public int buyNum;

    /// <summary>
    /// 道具数量
    /// </summary>
    public int propNum;
	
	public string action = "";
	
	public AppServiceBuyRallyDaoJuRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);

		setFieldFromJsonData<string>("propPk", jData);
		
		setFieldFromJsonData<int>("buyNum", jData);
		
		setFieldFromJsonData<int>("propNum", jData);

		setFieldFromJsonData<string>("action", jData);
	}
}
