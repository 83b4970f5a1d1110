/*
 * Shop car purchase request carrying userId and carId, both read as strings from same-named keys
 * after the base filling. The carId note calls it the car pk.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 购买商城赛车请求
/// </summary>
public class AppServiceBuyShopCarRequest : AppServiceRequest
{
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;

	/// <summary>
	/// 汽车pk
	/// </summary>
	public string carId;
	
	public AppServiceBuyShopCarRequest()
	{
		
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

		setFieldFromJsonData<string>("carId", jData);
	}
}
