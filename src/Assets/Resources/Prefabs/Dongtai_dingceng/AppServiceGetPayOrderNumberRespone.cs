/*
 * Reads orderNumber, action and msg from the data object. This msg is a second field, apart from
 * the envelope's _msg.
 */
using LitJson;

public class AppServiceGetPayOrderNumberRespone : AppServiceRespone{
	public string orderNumber;
	public string action;
	public string msg;
	public AppServiceGetPayOrderNumberRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setFieldFromJsonData<string>("orderNumber", jData);
		setFieldFromJsonData<string>("action", jData);
		setFieldFromJsonData<string>("msg", jData);
	}
}
