/*
 * Difficulty rate request with no fields; its fill override only calls the base implementation.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 获取难度系数请求
/// </summary>
public class AppServiceGetDifficultyRateRequest : AppServiceRequest
{
	public AppServiceGetDifficultyRateRequest()
	{
		
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
	}
}
