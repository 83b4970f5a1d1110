using UnityEngine;
using LitJson;

/// <summary>
/// 副驾解雇请求
/// </summary>
public class AppServiceFireCopilotRequest : AppServiceRespone
{
	/// <summary>
	/// 用户Id
	/// </summary>
	public string user_id;
	/// <summary>
	/// 副驾id
	/// </summary>
	public string id;
	/// <summary>
	/// 副驾的PK值
	/// </summary>
	public string pk;

	public AppServiceFireCopilotRequest()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		// The keys use user_id with an underscore, unlike the userId of most requests here.
		setFieldFromJsonData<string>("user_id", jData);
		
		setFieldFromJsonData<string>("id", jData);
		
		setFieldFromJsonData<string>("pk", jData);
	}
}
