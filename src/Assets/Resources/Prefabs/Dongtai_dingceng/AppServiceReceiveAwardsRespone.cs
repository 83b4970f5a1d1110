/*
 * Reads a UserInfoModel under userInfo and an ArrayList of MyResultFromServerUserResources under
 * userResList, both from the data object.
 */
using System.Collections;
using LitJson;

public class AppServiceReceiveAwardsRespone : AppServiceRespone{
	public UserInfoModel userInfo;
	public ArrayList userResList;
	public AppServiceReceiveAwardsRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		setArrayModelFromJsonData<MyResultFromServerUserResources>("userResList", jData);
	}
}
