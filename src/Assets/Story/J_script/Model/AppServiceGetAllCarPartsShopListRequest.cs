/*
 * Request for the full parts shop list. Its only field is userId, read from the "userId" key after
 * the base filling.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 获取所有零件商店信息请求
/// </summary>
public class AppServiceGetAllCarPartsShopListRequest : AppServiceRequest
{
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;
	
	public AppServiceGetAllCarPartsShopListRequest()
	{
		
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

	}

}
