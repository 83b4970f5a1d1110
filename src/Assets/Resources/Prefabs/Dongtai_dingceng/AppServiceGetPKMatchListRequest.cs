/*
 * Request payload with userId and userLevel, both read as strings by field name, so userLevel is
 * held as text rather than a number.
 */
using LitJson;

public class AppServiceGetPKMatchListRequest : AppServiceRequest{
	public string userId;
	public string userLevel;
	public AppServiceGetPKMatchListRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("userLevel", jData);
	}
}
