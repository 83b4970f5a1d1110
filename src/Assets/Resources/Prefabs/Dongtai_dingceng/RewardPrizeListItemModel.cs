/*
 * Reads id, title, content and type as strings, then goodList as an ArrayList of GoodListModel
 * entries, all from the JSON object it is given.
 */
using System.Collections;
using LitJson;

public class RewardPrizeListItemModel : MyModel{
	public string id;
	public string title;
	public string content;
	public string type;
	public ArrayList goodList;
	public RewardPrizeListItemModel()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("id", jData);
		setFieldFromJsonData<string>("title", jData);
		setFieldFromJsonData<string>("content", jData);
		setFieldFromJsonData<string>("type", jData);
		setArrayModelFromJsonData<GoodListModel>("goodList", jData);
	}
}
