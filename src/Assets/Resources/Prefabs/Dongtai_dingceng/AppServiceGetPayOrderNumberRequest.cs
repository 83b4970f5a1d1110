/*
 * Request payload of five string fields: userId, id, pk, num and money. num and money stay
 * strings, so any numeric formatting is left to whoever sets them.
 */
using LitJson;

public class AppServiceGetPayOrderNumberRequest : AppServiceRequest{
	public string userId;
	public string id;
	public string pk;
	public string num;
	public string money;
	public AppServiceGetPayOrderNumberRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("id", jData);
		setFieldFromJsonData<string>("pk", jData);
		setFieldFromJsonData<string>("num", jData);
		setFieldFromJsonData<string>("money", jData);
	}
}
