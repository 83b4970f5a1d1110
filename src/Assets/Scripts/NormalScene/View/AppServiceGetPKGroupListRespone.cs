/*
 * Reads the "list" entry of the data object into an ArrayList of CompititionGroupModel items,
 * leaving the envelope to the base class.
 */
using System.Collections;
using LitJson;

public class AppServiceGetPKGroupListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetPKGroupListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<CompititionGroupModel>("list", jData);
	}
}
