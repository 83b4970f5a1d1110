/*
 * Builds on MyResultFromServerModel instead of AppServiceRespone and adds matchInfo, read in
 * fillWithResultData after the base hook runs.
 */
using LitJson;

public class AppServiceSendPKMatchResultRespone : MyResultFromServerModel{
	public CompititionMatchItemModel matchInfo;
	public AppServiceSendPKMatchResultRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setModelFieldFromJsonData<CompititionMatchItemModel>("matchInfo", jData);
	}
}
