/*
 * Request payload with the same four string fields as the PK HP request, userId, matchId, buyNum
 * and gem, each read by field name.
 */
using LitJson;

public class AppServiceGetPkFillOillByGemRequest : AppServiceRequest{
	public string userId;
	public string matchId;
	public string buyNum;
	public string gem;
	public AppServiceGetPkFillOillByGemRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("matchId", jData);
		setFieldFromJsonData<string>("buyNum", jData);
		setFieldFromJsonData<string>("gem", jData);
	}
}
