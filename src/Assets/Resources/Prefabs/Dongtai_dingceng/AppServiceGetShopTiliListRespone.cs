/*
 * Reads the "list" entry of the data object into ShopItemListModel items, the same item type the
 * gem, gold and prop shop responses use.
 */
using System.Collections;
using LitJson;

public class AppServiceGetShopTiliListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetShopTiliListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<ShopItemListModel>("list", jData);
	}
}
