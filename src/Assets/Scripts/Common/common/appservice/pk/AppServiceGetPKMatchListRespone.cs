/*
 * Reads list as CompititionMatchItemModel entries, plus action and msg, from the data object. This
 * msg sits apart from the envelope's _msg.
 */
using System.Collections;
using LitJson;

public class AppServiceGetPKMatchListRespone : AppServiceRespone{
	public ArrayList list;
	public string action;
	public string msg;
	public AppServiceGetPKMatchListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<CompititionMatchItemModel>("list", jData);
		setFieldFromJsonData<string>("action", jData);
		setFieldFromJsonData<string>("msg", jData);
	}
}
