/*
 * Holds one reward parsed from JSON. The gold, gem, car, copilot and car-part counts are strings,
 * and the last three also have an ArrayList of parsed models. fillWithJsonData lets the base model
 * fill first, then reads each key, which has the same name as its field.
 */
using System.Collections;
using LitJson;

//奖励内容 ("0" 或空 = 没有)
public class ListRewardInfoModel : MyModel{
	public string prizeGoldNum;
	public string prizeGemNum;
	public string prizeCarNum;
	public ArrayList prizeCarList;
	public string prizeCopilotNum;
	public ArrayList prizeCopilotList;
	public string prizeCarpartsNum;
	public ArrayList prizeCarpartsList;
	public ListRewardInfoModel()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("prizeGoldNum", jData);
		setFieldFromJsonData<string>("prizeGemNum", jData);
		setFieldFromJsonData<string>("prizeCarNum", jData);
		// Each element of this list is built as a CarModel; the two lists below use
		// MyCopilotItemListModel and MyCarPartModel.
		setArrayModelFromJsonData<CarModel>("prizeCarList", jData);
		setFieldFromJsonData<string>("prizeCopilotNum", jData);
		setArrayModelFromJsonData<MyCopilotItemListModel>("prizeCopilotList", jData);
		setFieldFromJsonData<string>("prizeCarpartsNum", jData);
		setArrayModelFromJsonData<MyCarPartModel>("prizeCarpartsList", jData);
	}
}
