/*
 * Request payload with only a userId string, set by field name after base.fillWithJsonData runs.
 */
using LitJson;

public class AppServiceGetRallyItemListRequest : AppServiceRequest{
	public string userId;
	public AppServiceGetRallyItemListRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
	}
}
