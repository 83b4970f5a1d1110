/*
 * Request payload with the login fields udid, login_name and login_pwd, plus user_id and
 * user_token. All five are strings read by field name after the base fill.
 */
using LitJson;

public class AppServiceRegistUserRequest : AppServiceRequest{
	public string udid;
	public string login_name;
	public string login_pwd;
	public string user_id;
	public string user_token;
	public AppServiceRegistUserRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("udid", jData);
		setFieldFromJsonData<string>("login_name", jData);
		setFieldFromJsonData<string>("login_pwd", jData);
		setFieldFromJsonData<string>("user_id", jData);
		setFieldFromJsonData<string>("user_token", jData);
	}
}
