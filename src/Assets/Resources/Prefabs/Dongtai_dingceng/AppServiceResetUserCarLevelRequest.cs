/*
 * Request payload with userId, carId and a string named test, each read by field name after the
 * base fill.
 */
using LitJson;

public class AppServiceResetUserCarLevelRequest : AppServiceRequest{
	public string userId;
	public string carId;
	public string test;
	public AppServiceResetUserCarLevelRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("carId", jData);
		setFieldFromJsonData<string>("test", jData);
	}
}
