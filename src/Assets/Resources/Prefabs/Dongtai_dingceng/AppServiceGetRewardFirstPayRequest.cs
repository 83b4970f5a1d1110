/*
 * Request payload with only a userId string, set by field name after base.fillWithJsonData runs.
 */
using LitJson;

public class AppServiceGetRewardFirstPayRequest : AppServiceRequest{
	public string userId;
	public AppServiceGetRewardFirstPayRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
	}
}
