/*
 * Announcement request that adds no fields; filling from JSON is left wholly to the
 * AppServiceRequest base.
 */
using UnityEngine;
using LitJson;


/// <summary>
/// 获取公告请求数据
/// </summary>
public class AppServiceAnnouncementRequest : AppServiceRequest
{
	public AppServiceAnnouncementRequest()
	{
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
	}
}
