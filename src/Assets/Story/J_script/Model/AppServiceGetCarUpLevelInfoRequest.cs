/*
 * Car upgrade info request carrying carPk, carLevel and gaizhuangLevel. All three, levels
 * included, are strings read from same-named keys after the base filling. Unlike most requests
 * here, it has no userId.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 获取升级信息请求
/// </summary>
public class AppServiceGetCarUpLevelInfoRequest : AppServiceRequest
{
	/// <summary>
	/// 汽车pk
	/// </summary>
	public string carPk;
	
	/// <summary>
	/// 汽车级别
	/// </summary>
	public string carLevel;
	
    /// <summary>
    /// 改装等级服务器
    /// </summary>
    public string gaizhuangLevel;
	
	public AppServiceGetCarUpLevelInfoRequest()
	{
		
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("carPk", jData);

		setFieldFromJsonData<string>("carLevel", jData);

		setFieldFromJsonData<string>("gaizhuangLevel", jData);
	}
}
