/*
 * PK fuel refill response built on the gem-refill parent. The parent's override reads the shared
 * fields first, and this one then adds matchId.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// PK中花费宝石加油返回（同AppServiceGetGameFillEnergyByGemRespone，多了一个matchId）
/// </summary>
public class AppServiceGetPkFillOillByGemRespone : AppServiceGetGameFillEnergyByGemRespone
{
	public string matchId;
	
	public AppServiceGetPkFillOillByGemRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setFieldFromJsonData<string>("matchId", jData);
	}
}
