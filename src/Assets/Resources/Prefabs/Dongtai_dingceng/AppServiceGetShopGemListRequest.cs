/*
 * Request payload with only a channel string, read by field name after the base fill.
 */
using LitJson;

public class AppServiceGetShopGemListRequest : AppServiceRequest{
	public string channel;
	public AppServiceGetShopGemListRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("channel", jData);
	}
}
