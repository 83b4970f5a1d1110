/*
 * Request payload with a userId and a matchId, both kept as strings and read by field name after
 * the base fill.
 */
using LitJson;

public class AppServiceGetPKMatchRewardRequest : AppServiceRequest{
	public string userId;
	public string matchId;
	public AppServiceGetPKMatchRewardRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("matchId", jData);
	}
}
