using UnityEngine;
using LitJson;

/// <summary>
/// 进入拉力赛请求
/// </summary>
public class AppServiceGetEnterRallyRequest : AppServiceRequest
{
	
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;


	/// <summary>
	/// 拉力赛id
	/// </summary>
	public string groupId;


	/// <summary>
	/// 汽车pk
	/// </summary>
	public string carPk;


		
	public AppServiceGetEnterRallyRequest()
	{
		
	}
	
	/// <summary>
	/// groupId selects the rally and carPk the car. All three values are strings.
	/// </summary>
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

		setFieldFromJsonData<string>("groupId", jData);

		setFieldFromJsonData<string>("carPk", jData);
	}
}
