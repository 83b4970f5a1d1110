/*
 * Reads the "list" entry of the data object into an ArrayList of MyCopilotItemListModel items,
 * leaving the envelope to the base class.
 */
using System.Collections;
using LitJson;

public class AppServiceGetMyCopilotListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetMyCopilotListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<MyCopilotItemListModel>("list", jData);
	}
}
