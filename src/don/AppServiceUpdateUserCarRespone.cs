/*
 * Response to a car update. It reads action and msg as strings and userInfo and carInfo as nested
 * models, then a list of resource results.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class AppServiceUpdateUserCarRespone : AppServiceRespone {
	public UserInfoModel userInfo;
	public CarModel carInfo;
	public string action;
	public string msg;
	
	public ArrayList userResList;
	
	public AppServiceUpdateUserCarRespone()
	{
	}
	
	override protected void fillWithResultData(LitJson.JsonData jData)
	{
		base.fillWithResultData(jData);
		
		setFieldFromJsonData<string>("action", jData);
		setFieldFromJsonData<string>("msg", jData);
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		setModelFieldFromJsonData<CarModel>("carInfo", jData);
		
		// The list is read from the "userResList" key as MyResultFromServerUserResources models;
		// the field is a non-generic ArrayList, so callers must cast each element back to that
		// type.
		setArrayModelFromJsonData<MyResultFromServerUserResources>("userResList", jData);
	}
}
