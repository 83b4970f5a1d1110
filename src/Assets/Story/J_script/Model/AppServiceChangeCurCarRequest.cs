/*
 * Request to switch the current car, holding userId and carId. Both are read as strings from keys
 * of the same names once the base filling has run.
 */
using UnityEngine;
using LitJson;

using DataCenter;

/// <summary>
/// 更换当前赛车请求
/// </summary>
public class AppServiceChangeCurCarRequest : AppServiceRequest
{
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;

	/// <summary>
	/// 当前赛车
	/// </summary>
	public string carId;
	
	public AppServiceChangeCurCarRequest()
	{
		
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

		setFieldFromJsonData<string>("carId", jData);
	}
}
