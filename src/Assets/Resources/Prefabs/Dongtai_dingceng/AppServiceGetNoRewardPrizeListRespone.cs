/*
 * Reads the "list" entry of the data object into an ArrayList of RewardPrizeListItemModel items,
 * each with its own goodList.
 */
using System.Collections;
using LitJson;

public class AppServiceGetNoRewardPrizeListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetNoRewardPrizeListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<RewardPrizeListItemModel>("list", jData);
	}
}
