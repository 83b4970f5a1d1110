/*
 * Reads the "list" entry of the data object into an ArrayList of CarModel items, leaving the
 * envelope to the base class.
 */
using System.Collections;
using LitJson;

public class AppServiceGetUserCarListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetUserCarListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<CarModel>("list", jData);
	}
}
