/*
 * Instance list response. After the base result handling, it reads the skey string and then "list"
 * as an array of FuBenMenuModel items. The same skey name appears as a field on the detail
 * request.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using common;

/// <summary>
/// 获取副本列表返回
/// </summary>
public class AppServiceGetFubenListRespone : AppServiceRespone
{
	/// <summary>
	/// 游戏key
	/// </summary>
	public string skey;


	/// <summary>
	/// 副本列表
	/// </summary>
	public ArrayList list = null;


		
	public AppServiceGetFubenListRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setFieldFromJsonData<string>("skey", jData);

		setArrayModelFromJsonData<FuBenMenuModel>("list", jData);
	}
}
