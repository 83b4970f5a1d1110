using UnityEngine;
using LitJson;

/// <summary>
/// 购买拉力赛道具请求
/// </summary>
public class AppServiceBuyRallyDaoJuRequest : AppServiceRequest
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
	/// PK
	/// </summary>
	public string pk;
	
	public AppServiceBuyRallyDaoJuRequest()
	{
		
	}
	
	/// <summary>
	/// id and pk are both strings. The key in each call must equal the name of the field it fills.
	/// </summary>
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

		setFieldFromJsonData<string>("id", jData);

		setFieldFromJsonData<string>("pk", jData);
	}
}
