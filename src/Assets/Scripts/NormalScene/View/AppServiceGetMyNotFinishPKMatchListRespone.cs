/*
 * Reads two ArrayLists of CompititionMatchItemModel from the data object, one under create_list
 * and one under join_list, each read from its own key.
 */
using System.Collections;
using LitJson;

public class AppServiceGetMyNotFinishPKMatchListRespone : AppServiceRespone{
	public ArrayList create_list;
	public ArrayList join_list;
	public AppServiceGetMyNotFinishPKMatchListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<CompititionMatchItemModel>("create_list", jData);
		setArrayModelFromJsonData<CompititionMatchItemModel>("join_list", jData);
	}
}
