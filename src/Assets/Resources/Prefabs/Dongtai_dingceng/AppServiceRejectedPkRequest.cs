/*
 * Request payload with match_id and user_id strings, named in snake_case and read after the base
 * fill.
 */
using LitJson;

public class AppServiceRejectedPkRequest : AppServiceRequest{
	public string match_id;
	public string user_id;
	public AppServiceRejectedPkRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("match_id", jData);
		setFieldFromJsonData<string>("user_id", jData);
	}
}
