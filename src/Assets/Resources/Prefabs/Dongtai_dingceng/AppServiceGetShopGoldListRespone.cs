/*
 * Reads the "list" entry of the data object into ShopItemListModel items, the same item type the
 * gem, tili and prop shop responses use.
 */
using System.Collections;
using LitJson;

public class AppServiceGetShopGoldListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetShopGoldListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<ShopItemListModel>("list", jData);
	}
}
