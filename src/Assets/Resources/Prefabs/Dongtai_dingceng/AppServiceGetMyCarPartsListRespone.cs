/*
 * Reads the "list" entry of the data object into an ArrayList of MyCarPartModel items, leaving the
 * envelope to AppServiceRespone.
 */
using System.Collections;
using LitJson;

public class AppServiceGetMyCarPartsListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetMyCarPartsListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<MyCarPartModel>("list", jData);
	}
}
