/*
 * Reads the "list" entry of the data object into ShopItemListModel items, the same item type the
 * gold, tili and prop shop responses use.
 */
using System.Collections;
using LitJson;

public class AppServiceGetShopGemListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetShopGemListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<ShopItemListModel>("list", jData);
	}
}
