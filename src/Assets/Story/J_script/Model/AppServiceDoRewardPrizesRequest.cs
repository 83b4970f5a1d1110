/*
 * Request to claim instance rewards, carrying only userId, which is read as a string after the
 * base filling.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 副本奖励领取请求
/// </summary>
public class AppServiceDoRewardPrizesRequest : AppServiceRequest
{
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;
	
	public AppServiceDoRewardPrizesRequest()
	{
		
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

	}
}
