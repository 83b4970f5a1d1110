/*
 * Reads userPaiming as a single RallyItemListModel and paimingList as an ArrayList of the same
 * type, both taken from the data object.
 */
using System.Collections;
using LitJson;

public class AppServiceGetRallyListRespone : AppServiceRespone{
	public RallyItemListModel userPaiming;
	public ArrayList paimingList;
	public AppServiceGetRallyListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setModelFieldFromJsonData<RallyItemListModel>("userPaiming", jData);
		setArrayModelFromJsonData<RallyItemListModel>("paimingList", jData);
	}
}
