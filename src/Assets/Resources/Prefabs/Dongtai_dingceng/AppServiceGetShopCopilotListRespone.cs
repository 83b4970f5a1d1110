/*
 * Reads the "list" entry of the data object into an ArrayList of ShopCopilotItemListModel items,
 * leaving the envelope to the base class.
 */
using System.Collections;
using LitJson;

public class AppServiceGetShopCopilotListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetShopCopilotListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<ShopCopilotItemListModel>("list", jData);
	}
}
