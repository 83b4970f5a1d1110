/*
 * Request payload with udid, login_name and login_pwd, read under the same snake_case field names
 * after the base fill.
 */
using LitJson;

public class AppServiceLoginUserRequest : AppServiceRequest{
	public string udid;
	public string login_name;
	public string login_pwd;
	public AppServiceLoginUserRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("udid", jData);
		setFieldFromJsonData<string>("login_name", jData);
		setFieldFromJsonData<string>("login_pwd", jData);
	}
}
