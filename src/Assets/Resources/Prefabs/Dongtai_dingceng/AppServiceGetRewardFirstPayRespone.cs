/*
 * Reads three entries from the data object: a UserInfoModel under userInfo, an ArrayList of
 * MyResultFromServerUserResources under userResList, and a ListRewardInfoModel under
 * prizeListInfo.
 */
using System.Collections;
using LitJson;

public class AppServiceGetRewardFirstPayRespone : AppServiceRespone{
	public UserInfoModel userInfo;
	public ArrayList userResList;
	public ListRewardInfoModel prizeListInfo;
	public AppServiceGetRewardFirstPayRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		setArrayModelFromJsonData<MyResultFromServerUserResources>("userResList", jData);
		setModelFieldFromJsonData<ListRewardInfoModel>("prizeListInfo", jData);
	}
}
