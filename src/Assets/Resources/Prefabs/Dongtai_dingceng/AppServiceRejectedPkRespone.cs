/*
 * Reads userInfo, stat and msg from the data object. isSuccess still tests the envelope's _stat,
 * not this stat field.
 */
using LitJson;

public class AppServiceRejectedPkRespone : AppServiceRespone{
	public UserInfoModel userInfo;
	public string stat;
	public string msg;
	public AppServiceRejectedPkRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		setFieldFromJsonData<string>("stat", jData);
		setFieldFromJsonData<string>("msg", jData);
	}
}
