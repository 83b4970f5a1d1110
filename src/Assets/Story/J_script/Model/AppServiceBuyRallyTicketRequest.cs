/*
 * Rally ticket purchase request whose only field, userId, is read from the "userId" key after the
 * base filling runs.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 购买拉力赛门票请求
/// </summary>
public class AppServiceBuyRallyTicketRequest : AppServiceRequest
{
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;
			
	public AppServiceBuyRallyTicketRequest()
	{
		
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

	}
}
