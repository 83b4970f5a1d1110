/*
 * Reads the "list" entry of the data object into an ArrayList of MyCarPartShopModel items, leaving
 * the envelope to the base class.
 */
using System.Collections;
using LitJson;

public class AppServiceGetMyCarPartsShopListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetMyCarPartsShopListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<MyCarPartShopModel>("list", jData);
	}
}
