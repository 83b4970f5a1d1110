/*
 * Reads a UserInfoModel plus gold and gem amounts from the data object, with gold and gem read as
 * int values.
 */
using LitJson;

public class AppServiceGetPKMatchRewardRespone : AppServiceRespone{
	public UserInfoModel userInfo;
	public int gold;
	public int gem;
	public AppServiceGetPKMatchRewardRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		setFieldFromJsonData<int>("gold", jData);
		setFieldFromJsonData<int>("gem", jData);
	}
}
