/*
 * Request to change the copilot on a car. It carries userId, carId and copilotId as strings, each
 * read from its same-named key after the base filling.
 */
using UnityEngine;
using LitJson;

using DataCenter;

/// <summary>
/// 更换当前赛车副驾请求
/// </summary>
public class AppServiceChangeCurCopilotRequest : AppServiceRequest
{
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;

	/// <summary>
	/// 赛车id
	/// </summary>
	public string carId;

    /// <summary>
    /// 副驾id
    /// </summary>
    public string copilotId;
	
	public AppServiceChangeCurCopilotRequest()
	{
		
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

		setFieldFromJsonData<string>("carId", jData);

		// The response reads back these same three keys.
		setFieldFromJsonData<string>("copilotId", jData);
	}
}
