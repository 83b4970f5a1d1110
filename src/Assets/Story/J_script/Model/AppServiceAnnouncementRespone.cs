/*
 * Announcement response: after the base result handling runs, it reads the "list" key into an
 * ArrayList whose items are typed as AnnouncementModel.
 */
using UnityEngine;
using System.Collections;
using LitJson;


/// <summary>
/// 获取公告返回数据
/// </summary>
public class AppServiceAnnouncementRespone : AppServiceRespone
{
	/// <summary>
	/// 公告列表
	/// </summary>
	public ArrayList list = null;

	public AppServiceAnnouncementRespone()
	{
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setArrayModelFromJsonData<AnnouncementModel>("list", jData);
	}
}
