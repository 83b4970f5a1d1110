/*
 * Request payload with userId, groupId, buyNum and gem, all strings. It keys on groupId, where the
 * PK version of this request uses matchId.
 */
using LitJson;

public class AppServiceGetRallyFillHPByGemRequest : AppServiceRequest{
	public string userId;
	public string groupId;
	public string buyNum;
	public string gem;
	public AppServiceGetRallyFillHPByGemRequest()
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
