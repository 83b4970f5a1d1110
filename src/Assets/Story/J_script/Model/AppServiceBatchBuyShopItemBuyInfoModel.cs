using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// 购买信息model
/// </summary>
public class AppServiceBatchBuyShopItemBuyInfoModel : MyModel
{
	/// <summary>
	/// 用户Id
	/// </summary>
	public string user_id;

	/// <summary>
	/// 用户token
	/// </summary>
    public string user_token;

    /// <summary>
    /// 每个购买项的Model列表
    /// </summary>
    public ArrayList list = null;


	public AppServiceBatchBuyShopItemBuyInfoModel()
	{
		
	}
	
	/// <summary>
	/// Reads the two user strings. The call gets no field reference, so the key string must spell
	/// the field name exactly.
	/// </summary>
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);

		setFieldFromJsonData<string>("user_id", jData);
		setFieldFromJsonData<string>("user_token", jData);
	}
}
