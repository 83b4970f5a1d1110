/*
 * Request payload with only a userId string, set after base.fillWithJsonData runs.
 */
using LitJson;

public class AppServiceGetTaskListRequest : AppServiceRequest{
	public string userId;
	public AppServiceGetTaskListRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
	}
}
