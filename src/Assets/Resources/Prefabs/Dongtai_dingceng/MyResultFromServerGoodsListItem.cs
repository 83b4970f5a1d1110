/*
 * One entry of a race result's goodList. After the base fill it reads pk, name, type and num from
 * JSON, all four as strings.
 */
using LitJson;

//结果里得到的物品
public class MyResultFromServerGoodsListItem : MyModel{
	public string pk;
	public string name;
	public string type;
	public string num;
	public MyResultFromServerGoodsListItem()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("pk", jData);
		setFieldFromJsonData<string>("name", jData);
		setFieldFromJsonData<string>("type", jData);
		setFieldFromJsonData<string>("num", jData);
	}
}
