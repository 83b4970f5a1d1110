/*
 * Request payload with only a userId string, set by field name after base.fillWithJsonData runs.
 */
using LitJson;

public class AppServiceGetMyCarPartsListRequest : AppServiceRequest{
	public string userId;
	public AppServiceGetMyCarPartsListRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
	}
}
