using LitJson;

//奖励里的一项: type 是 "prop" / "carparts" / "car" / "copilot" / "goods" / "gem" / "gold" / "tili"
public class GoodListModel : MyModel{
	public string type;
	public string title;
	public string name;
	public string num;
	public GoodListModel()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("type", jData);
		setFieldFromJsonData<string>("title", jData);
		setFieldFromJsonData<string>("name", jData);
		setFieldFromJsonData<string>("num", jData);
	}
}
