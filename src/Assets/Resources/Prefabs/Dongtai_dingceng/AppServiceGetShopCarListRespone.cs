/*
 * Reads the "list" entry of the data object into an ArrayList of ShopCarItemListModel items,
 * leaving the envelope to the base class.
 */
using System.Collections;
using LitJson;

public class AppServiceGetShopCarListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetShopCarListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<ShopCarItemListModel>("list", jData);
	}
}
