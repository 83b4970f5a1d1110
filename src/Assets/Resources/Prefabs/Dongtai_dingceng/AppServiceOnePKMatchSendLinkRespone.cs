/*
 * Adds no fields, so only the envelope's stat and msg carry the outcome.
 */
using LitJson;

public class AppServiceOnePKMatchSendLinkRespone : AppServiceRespone{
	public AppServiceOnePKMatchSendLinkRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
	}
}
