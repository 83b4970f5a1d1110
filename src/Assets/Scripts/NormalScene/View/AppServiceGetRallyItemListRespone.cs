/*
 * Reads the "list" entry into UserPropListItemModel items, the same type as propList in
 * AppServiceGetUserResListRespone.
 */
using System.Collections;
using LitJson;

public class AppServiceGetRallyItemListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetRallyItemListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<UserPropListItemModel>("list", jData);
	}
}
