/*
 * Request payload with userId, matchId and carPk, each read as a string under its own field name
 * after the base fill.
 */
using LitJson;

public class AppServiceGetPKMatchDetailRequest : AppServiceRequest{
	public string userId;
	public string matchId;
	public string carPk;
	public AppServiceGetPKMatchDetailRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("matchId", jData);
		setFieldFromJsonData<string>("carPk", jData);
	}
}
