/*
 * Copilot change response that reads back the request's userId, carId and copilotId strings. It
 * then reads copilotList as MyChangeCopilot items, all after the base result handling.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using common;

/// <summary>
/// 更换当前赛车副驾返回
/// </summary>
public class AppServiceChangeCurCopilotRespone : AppServiceRespone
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

    /// <summary>
    /// 副驾列表
    /// </summary>
    public ArrayList copilotList = null;
	
	public AppServiceChangeCurCopilotRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setFieldFromJsonData<string>("userId", jData);

		setFieldFromJsonData<string>("carId", jData);

		setFieldFromJsonData<string>("copilotId", jData);

		// The element type is MyChangeCopilot, not the MyCopilotItemListModel used by the purchase
		// responses.
		setArrayModelFromJsonData<MyChangeCopilot>("copilotList", jData);
	}
}
