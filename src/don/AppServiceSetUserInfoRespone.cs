/*
 * Response to a set-user-info call. After the base result fields are read, "action" and "dtime"
 * are read as strings, and userInfo and userCarInfo are built as nested models from their
 * same-named keys.
 */
using UnityEngine;
using LitJson;

public class AppServiceSetUserInfoRespone : AppServiceRespone
{
	public string action;
	public string dtime;
	public UserInfoModel userInfo;
	public CarModel userCarInfo;
	
	public AppServiceSetUserInfoRespone ()
	{
	}

	protected override void fillWithResultData (JsonData jData)
	{
		base.fillWithResultData (jData);
		setFieldFromJsonData<string> ("action", jData);
		setFieldFromJsonData<string> ("dtime", jData);
		setModelFieldFromJsonData<UserInfoModel> ("userInfo", jData);
		setModelFieldFromJsonData<CarModel> ("userCarInfo", jData);
	}
}
