/*
 * Rally entry response. After the base result handling, it reads action and msg, then a
 * RallyDetailModel under "info", then the updated userInfo.
 */
using UnityEngine;
using LitJson;
using common;

/// <summary>
/// 进入拉力赛返回
/// </summary>
public class AppServiceGetEnterRallyRespone : AppServiceRespone
{
	
	public string action = "";
	
	public string msg = "";
	
	/// <summary>
	/// RallyDetailModel fills groupId, playSkey, note and a nested scene model from this object.
	/// </summary>
	public RallyDetailModel info = null;
	
	public UserInfoModel userInfo = null;

	
	public AppServiceGetEnterRallyRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setFieldFromJsonData<string>("action", jData);
		
		setFieldFromJsonData<string>("msg", jData);
		
		setModelFieldFromJsonData<RallyDetailModel>("info", jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
	}
}
