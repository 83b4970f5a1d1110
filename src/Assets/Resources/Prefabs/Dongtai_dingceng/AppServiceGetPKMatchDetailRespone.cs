/*
 * Reads action, msg, a PKMatchDetailModel and a UserInfoModel from the data object. This msg is
 * separate from the envelope's _msg, which is the field getMsg returns.
 */
using LitJson;

public class AppServiceGetPKMatchDetailRespone : AppServiceRespone{
	public string action;
	public string msg;
	public PKMatchDetailModel info;
	public UserInfoModel userInfo;
	public AppServiceGetPKMatchDetailRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setFieldFromJsonData<string>("action", jData);
		setFieldFromJsonData<string>("msg", jData);
		setModelFieldFromJsonData<PKMatchDetailModel>("info", jData);
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
	}
}
