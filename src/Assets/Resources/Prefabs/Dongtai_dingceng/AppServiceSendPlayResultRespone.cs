/*
 * Adds nothing over MyResultFromServerModel; its hook only calls the base.
 */
using LitJson;

public class AppServiceSendPlayResultRespone : MyResultFromServerModel{
	public AppServiceSendPlayResultRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
	}
}
