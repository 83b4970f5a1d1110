/*
 * Reads the "list" entry of the data object into ShopItemListModel items, shared with the gem,
 * gold and tili shop responses.
 */
using System.Collections;
using LitJson;

public class AppServiceGetShopPropListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetShopPropListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<ShopItemListModel>("list", jData);
	}
}
