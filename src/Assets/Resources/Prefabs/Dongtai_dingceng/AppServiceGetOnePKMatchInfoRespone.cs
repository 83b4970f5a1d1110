/*
 * Reads matchInfo from the data object as a single CompititionMatchItemModel rather than as a
 * list.
 */
using LitJson;

public class AppServiceGetOnePKMatchInfoRespone : AppServiceRespone{
	public CompititionMatchItemModel matchInfo;
	public AppServiceGetOnePKMatchInfoRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setModelFieldFromJsonData<CompititionMatchItemModel>("matchInfo", jData);
	}
}
