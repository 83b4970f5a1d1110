/*
 * Response that reads the base result fields first. It then builds userInfo as a nested model and
 * reads the "action", "url" and "msg" strings, each from the JSON key matching its field name.
 */
using UnityEngine;

public class AppServiceSynUserInfoRespone : AppServiceRespone {
	public UserInfoModel userInfo;
	public string action;
	public string url;
	public string msg;
	
	public AppServiceSynUserInfoRespone()
	{
	}
	
	override protected void fillWithResultData(LitJson.JsonData jData)
	{
		base.fillWithResultData(jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		setFieldFromJsonData<string>("action", jData);
		setFieldFromJsonData<string>("url", jData);
		setFieldFromJsonData<string>("msg", jData);
	}
}
