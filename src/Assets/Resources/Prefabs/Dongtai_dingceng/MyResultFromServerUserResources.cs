/*
 * One changed user resource from a result reply. After the base fill it reads type and then each
 * of the four nested info models from the same JSON object. All four slots are read whatever type
 * holds.
 */
using LitJson;

//变化了的用户资源: type 是 "prop" / "carparts" / "car" / "copilot", 对应的 *Info 有内容
public class MyResultFromServerUserResources : MyModel{
	public string type;
	public UserPropListItemModel propInfo;
	public MyCarPartModel carpartsInfo;
	public CarModel carInfo;
	public MyCopilotItemListModel copilotInfo;
	public MyResultFromServerUserResources()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("type", jData);
		setModelFieldFromJsonData<UserPropListItemModel>("propInfo", jData);
		setModelFieldFromJsonData<MyCarPartModel>("carpartsInfo", jData);
		setModelFieldFromJsonData<CarModel>("carInfo", jData);
		setModelFieldFromJsonData<MyCopilotItemListModel>("copilotInfo", jData);
	}
}
