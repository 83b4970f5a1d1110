/*
 * Copilot dismissal response whose only field, userInfo, is read as a UserInfoModel after the base
 * result handling runs.
 */
using UnityEngine;
using LitJson;
using common;

/// <summary>
/// 副驾解雇返回
/// </summary>
public class AppServiceFireCopilotRespone : AppServiceRespone
{
	/// <summary>
	/// 用户信息
	/// </summary>
	public UserInfoModel userInfo = null;
	
	public AppServiceFireCopilotRespone()
	{
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
	}
}
