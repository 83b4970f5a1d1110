/*
 * A node of the FuBen menu tree holding its titles, the user level it needs, a FuBenInfoModel and
 * its child nodes in sons. The children are requested as FuBenMenuModel too, so the nesting
 * follows the JSON.
 */
using System;
using System.Collections;
using LitJson;

public class FuBenMenuModel:MyModel
{
	public String pk;
	public String title;
	public String stitle;
	/// <summary>
	/// 是否(1.是；0.否)最后一级
	/// </summary>
	public String isEnd;
	/// <summary>
	/// 开启副本需要的玩家等级
	/// </summary>
	public int needUserLevel;
	public FuBenInfoModel info;
	/// <summary>
	/// FuBenMenuModel
	/// </summary>
	public ArrayList sons;
	
	public FuBenMenuModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("pk", jData);
		setFieldFromJsonData<string>("title", jData);
		setFieldFromJsonData<string>("stitle", jData);
		// isEnd stays a string, so test it against "1" or "0" rather than as a bool.
		setFieldFromJsonData<string>("isEnd", jData);
		setFieldFromJsonData<int>("needUserLevel", jData);
		setModelFieldFromJsonData<FuBenInfoModel>("info", jData);
		setArrayModelFromJsonData<FuBenMenuModel>("sons", jData);
	}
}
