/*
 * Request payload with user_id and task_id strings, named in snake_case unlike most requests here.
 */
using LitJson;

public class AppServiceReceiveAwardsRequest : AppServiceRequest{
	public string user_id;
	public string task_id;
	public AppServiceReceiveAwardsRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("user_id", jData);
		setFieldFromJsonData<string>("task_id", jData);
	}
}
