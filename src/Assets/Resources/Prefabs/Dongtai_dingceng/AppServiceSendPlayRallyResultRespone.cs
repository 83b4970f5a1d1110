/*
 * On top of MyResultFromServerModel, reads userPaiming as a RallyItemListModel and paimingOld and
 * paimingNew as strings, after the base hook has run.
 */
using LitJson;

public class AppServiceSendPlayRallyResultRespone : MyResultFromServerModel{
	public RallyItemListModel userPaiming;
	public string paimingOld;
	public string paimingNew;
	public AppServiceSendPlayRallyResultRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setModelFieldFromJsonData<RallyItemListModel>("userPaiming", jData);
		setFieldFromJsonData<string>("paimingOld", jData);
		setFieldFromJsonData<string>("paimingNew", jData);
	}
}
