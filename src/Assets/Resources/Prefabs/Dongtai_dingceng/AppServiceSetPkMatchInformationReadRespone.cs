/*
 * Reads userInfo, stat and msg from the data object. This stat is distinct from the envelope's
 * _stat, which isSuccess checks.
 */
using LitJson;

public class AppServiceSetPkMatchInformationReadRespone : AppServiceRespone{
	public UserInfoModel userInfo;
	public string stat;
	public string msg;
	public AppServiceSetPkMatchInformationReadRespone()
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
