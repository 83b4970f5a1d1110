/*
 * Rally HP refill response that reuses the gem-refill fields. After the parent's parsing runs, it
 * adds groupId as a string.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 拉力赛中花费宝石加体力返回（同AppServiceGetGameFillEnergyByGemRespone，多了一个groupId）
/// </summary>
public class AppServiceGetRallyFillHPByGemRespone : AppServiceGetGameFillEnergyByGemRespone
{
	public string groupId;
	
	public AppServiceGetRallyFillHPByGemRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setFieldFromJsonData<string>("groupId", jData);
	}
}
