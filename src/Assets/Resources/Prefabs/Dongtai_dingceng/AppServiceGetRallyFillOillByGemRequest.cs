/*
 * Request payload with the same four string fields as the rally HP request, userId, groupId,
 * buyNum and gem, each read after the base fill.
 */
using LitJson;

public class AppServiceGetRallyFillOillByGemRequest : AppServiceRequest{
	public string userId;
	public string groupId;
	public string buyNum;
	public string gem;
	public AppServiceGetRallyFillOillByGemRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("groupId", jData);
		setFieldFromJsonData<string>("buyNum", jData);
		setFieldFromJsonData<string>("gem", jData);
	}
}
