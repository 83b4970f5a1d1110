/*
 * Request payload with userId and groupId, both strings, each read by field name after the base
 * fill.
 */
using LitJson;

public class AppServiceGetRallyListRequest : AppServiceRequest{
	public string userId;
	public string groupId;
	public AppServiceGetRallyListRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("groupId", jData);
	}
}
