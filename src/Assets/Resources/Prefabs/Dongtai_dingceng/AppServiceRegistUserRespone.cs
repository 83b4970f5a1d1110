/*
 * Reads the userInfo model and then the token string from the data object, matching the login
 * response's fields.
 */
using LitJson;

public class AppServiceRegistUserRespone : AppServiceRespone{
	public string token;
	public UserInfoModel userInfo;
	public AppServiceRegistUserRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		setFieldFromJsonData<string>("token", jData);
	}
}
