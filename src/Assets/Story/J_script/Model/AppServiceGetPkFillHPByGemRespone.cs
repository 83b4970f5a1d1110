/*
 * PK HP refill response that reuses the parent's gem-refill fields. Its override runs the parent's
 * parsing first, then adds matchId as a string.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// PK中花费宝石加体力返回（同AppServiceGetGameFillEnergyByGemRespone，多了一个matchId）
/// </summary>
public class AppServiceGetPkFillHPByGemRespone : AppServiceGetGameFillEnergyByGemRespone
{
	public string matchId;
	
	public AppServiceGetPkFillHPByGemRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setFieldFromJsonData<string>("matchId", jData);
	}
}
