using UnityEngine;
using LitJson;

/// <summary>
/// 获取副本详细请求
/// </summary>
public class AppServiceGetFubenDetailRequest : AppServiceRequest
{
	
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;


	/// <summary>
	/// 副本pk
	/// </summary>
	public string fubenPk;


	/// <summary>
	/// 游戏key
	/// </summary>
	public string skey;


	/// <summary>
	/// 普通赛车id
	/// </summary>
	public string carPk;


		
	public AppServiceGetFubenDetailRequest()
	{
		
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

		setFieldFromJsonData<string>("fubenPk", jData);

		// The fuben list response also carries an skey field of the same name.
		setFieldFromJsonData<string>("skey", jData);

		setFieldFromJsonData<string>("carPk", jData);
	}
}
