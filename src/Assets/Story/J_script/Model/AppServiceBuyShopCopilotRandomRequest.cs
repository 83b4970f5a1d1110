/*
 * Wheel draw purchase request holding userId and choujiang_pk, both read as strings from
 * same-named keys after the base filling runs.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 购买红包家族转盘抽奖请求
/// </summary>
public class AppServiceBuyShopCopilotRandomRequest : AppServiceRequest
{
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;

	/// <summary>
	/// 转盘抽奖pk
	/// </summary>
	public string choujiang_pk;

	public AppServiceBuyShopCopilotRandomRequest()
	{
		
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

		setFieldFromJsonData<string>("choujiang_pk", jData);
	}
}
