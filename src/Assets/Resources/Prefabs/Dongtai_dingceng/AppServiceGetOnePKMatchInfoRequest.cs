/*
 * Request payload with only a matchId, kept as a string and set after the base fill.
 */
using LitJson;

public class AppServiceGetOnePKMatchInfoRequest : AppServiceRequest{
	public string matchId;
	public AppServiceGetOnePKMatchInfoRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("matchId", jData);
	}
}
