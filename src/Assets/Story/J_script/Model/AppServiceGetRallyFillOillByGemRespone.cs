/*
 * Rally fuel refill response on the gem-refill parent. The parent reads the shared fields first,
 * and this override then adds groupId.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 拉力赛中花费宝石加油返回（同AppServiceGetGameFillEnergyByGemRespone，多了一个groupId）
/// </summary>
public class AppServiceGetRallyFillOillByGemRespone : AppServiceGetGameFillEnergyByGemRespone
{
	public string groupId;
	
	public AppServiceGetRallyFillOillByGemRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setFieldFromJsonData<string>("groupId", jData);
	}
}
