/*
 * Response to a car-property update. After the base result fields, action and msg are read as
 * strings, and userInfo and carInfo as nested models, so one reply carries both user and car
 * state.
 */
using UnityEngine;
using LitJson;

public class AppServiceUpdateUserCarPropertyRespone : AppServiceRespone {
	public string action;
	public string msg;
	public UserInfoModel userInfo;
	public CarModel carInfo;
	
	public AppServiceUpdateUserCarPropertyRespone()
	{
	}
	
	override protected void fillWithResultData(LitJson.JsonData jData)
	{
		base.fillWithResultData(jData);
		
		setFieldFromJsonData<string>("action", jData);
		setFieldFromJsonData<string>("msg", jData);
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		setModelFieldFromJsonData<CarModel>("carInfo", jData);
	}
}
