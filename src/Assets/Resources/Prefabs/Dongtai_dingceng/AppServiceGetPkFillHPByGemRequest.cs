/*
 * Request payload for a PK match with userId, matchId, buyNum and gem, all strings. The rally
 * version carries groupId in place of matchId.
 */
using LitJson;

public class AppServiceGetPkFillHPByGemRequest : AppServiceRequest{
	public string userId;
	public string matchId;
	public string buyNum;
	public string gem;
	public AppServiceGetPkFillHPByGemRequest()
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
