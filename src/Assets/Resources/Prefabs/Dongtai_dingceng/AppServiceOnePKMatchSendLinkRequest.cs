/*
 * Request payload with matchId and userId, both strings, each read by field name after the base
 * fill.
 */
using LitJson;

public class AppServiceOnePKMatchSendLinkRequest : AppServiceRequest{
	public string matchId;
	public string userId;
	public AppServiceOnePKMatchSendLinkRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("matchId", jData);
		setFieldFromJsonData<string>("userId", jData);
	}
}
