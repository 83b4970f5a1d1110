/*
 * Reads the "list" entry of the data object into an ArrayList of RallyGroupItemListModel items,
 * leaving the envelope to the base class.
 */
using System.Collections;
using LitJson;

public class AppServiceGetRallyGroupListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetRallyGroupListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<RallyGroupItemListModel>("list", jData);
	}
}
