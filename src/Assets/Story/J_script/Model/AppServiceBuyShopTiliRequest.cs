using UnityEngine;
using LitJson;

/// <summary>
/// 购买商城体力请求
/// </summary>
public class AppServiceBuyShopTiliRequest : AppServiceRequest
{
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;

	/// <summary>
	/// id
	/// </summary>
	public string id;

	/// <summary>
	/// pk
	/// </summary>
	public string pk;
	
	/// <summary>
	/// 商店数量
	/// </summary>
	public string num;
	
	/// <summary>
	/// 金币
	/// </summary>
	public string gold;

	/// <summary>
	/// 宝石
	/// </summary>
	public string gem;
	
	
	public AppServiceBuyShopTiliRequest()
	{
		
	}
	
	/// <summary>
	/// Reads the same six string fields as the gold request. Each key must equal the field it
	/// fills.
	/// </summary>
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

		setFieldFromJsonData<string>("id", jData);

		setFieldFromJsonData<string>("pk", jData);

		setFieldFromJsonData<string>("num", jData);

		setFieldFromJsonData<string>("gold", jData);

		setFieldFromJsonData<string>("gem", jData);
	}
}
