using UnityEngine;
using LitJson;

using DataCenter;

/// <summary>
/// 装备完整赛车请求
/// </summary>
public class AppServiceBuildMyCarRequest : AppServiceRequest
{
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;

	/// <summary>
	/// 用户赛车id
	/// </summary>
	public string id;

	/// <summary>
	/// 赛车PK
	/// </summary>
	public string carPk;
	
	public AppServiceBuildMyCarRequest()
	{
		
	}
	
	/// <summary>
	/// All three values are read as strings, including id and carPk, so no number parsing happens
	/// here.
	/// </summary>
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

		setFieldFromJsonData<string>("id", jData);

		setFieldFromJsonData<string>("carPk", jData);
	}
}
