/*
 * Batch purchase request that wraps a single buy_info model. After the base filling runs, that
 * model is read from the "buy_info" key.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 批量购买道具请求
/// </summary>
public class AppServiceBatchBuyShopItemRequest : AppServiceRequest
{
	/// <summary>
	/// 购买信息
	/// </summary>
	public AppServiceBatchBuyShopItemBuyInfoModel buy_info = null;
	
	public AppServiceBatchBuyShopItemRequest()
	{
		// Created up front so a new request already has a buy_info whose user and list fields
		// callers can set without building the model.
		buy_info = new AppServiceBatchBuyShopItemBuyInfoModel();
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setModelFieldFromJsonData<AppServiceBatchBuyShopItemBuyInfoModel>("buy_info", jData);
	}
}
