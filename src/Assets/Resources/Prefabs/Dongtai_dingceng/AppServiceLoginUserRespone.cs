/*
 * Reads the userInfo model and then the token string from the data object, both only when the
 * envelope has a data key.
 */
using LitJson;

public class AppServiceLoginUserRespone : AppServiceRespone{
	public string token;
	public UserInfoModel userInfo;
	public AppServiceLoginUserRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		setFieldFromJsonData<string>("token", jData);
	}
}
