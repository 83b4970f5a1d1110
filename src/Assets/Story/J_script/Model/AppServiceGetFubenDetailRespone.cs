/*
 * Instance detail response. After the base result handling, it reads action and msg, then a
 * FubenDetailModel under "fubenDetail", then the updated userInfo.
 */
using UnityEngine;
using LitJson;
using common;

/// <summary>
/// 副本详细返回
/// </summary>
public class AppServiceGetFubenDetailRespone : AppServiceRespone
{
	
	public string action = "";
	
	public string msg = "";
	
	/// <summary>
	/// Starts as null and, in this class, is filled only through the "fubenDetail" key.
	/// </summary>
	public FubenDetailModel fubenDetail = null;
	
	public UserInfoModel userInfo = null;

	
	public AppServiceGetFubenDetailRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setFieldFromJsonData<string>("action", jData);
		
		setFieldFromJsonData<string>("msg", jData);
		
		setModelFieldFromJsonData<FubenDetailModel>("fubenDetail", jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
	}
}
