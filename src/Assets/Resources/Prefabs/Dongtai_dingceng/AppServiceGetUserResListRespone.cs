/*
 * Reads four ArrayLists from the data object, one per key: carList as CarModel, copilotList as
 * MyCopilotItemListModel, carpartsList as MyCarPartModel, and propList as UserPropListItemModel
 * items.
 */
using System.Collections;
using LitJson;

public class AppServiceGetUserResListRespone : AppServiceRespone{
	public ArrayList carList;
	public ArrayList copilotList;
	public ArrayList carpartsList;
	public ArrayList propList;
	public AppServiceGetUserResListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<CarModel>("carList", jData);
		setArrayModelFromJsonData<MyCopilotItemListModel>("copilotList", jData);
		setArrayModelFromJsonData<MyCarPartModel>("carpartsList", jData);
		setArrayModelFromJsonData<UserPropListItemModel>("propList", jData);
	}
}
