/*
 * Rally ticket purchase response. After the base result handling, it reads action and userId as
 * strings and frequency as an int; action starts as an empty string.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 购买拉力赛门票返回
/// </summary>
public class AppServiceBuyRallyTicketRespone : AppServiceRespone
{
	
	public string action = "";
	
	public string userId;
	
	public int frequency;
	
	public AppServiceBuyRallyTicketRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setFieldFromJsonData<string>("action", jData);

		setFieldFromJsonData<string>("userId", jData);
		
		setFieldFromJsonData<int>("frequency", jData);
	}
}
