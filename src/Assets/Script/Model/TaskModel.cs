/*
 * One task entry in which every field, counts included, is stored as a string and requested by its
 * own name after the base MyModel call.
 */
using System;
using LitJson;

public class TaskModel:MyModel
{
	public String id;
	public String taskTitle;
	public String taskNote;
	/// <summary>
	/// 任务完成需要次数
	/// </summary>
	public String taskNum;
	/// <summary>
	/// 任务重置周期（day：每日；other：非每日）
	/// </summary>
	public String taskCycle;
	/// <summary>
	/// 任务已完成次数
	/// </summary>
	public String finishNum;
	/// <summary>
	/// -1代表未开启，1代表开启未完成，99代表开启完成
	/// </summary>
	public String isFinish;
	/// <summary>
	/// 任务奖励声明
	/// </summary>
	public String reward;
	public String prizeType;
	public String prizePk;
	public String prizeNum;
	
	public TaskModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("id", jData);
		setFieldFromJsonData<string>("taskTitle", jData);
		setFieldFromJsonData<string>("taskNote", jData);
		// Because taskNum and finishNum are strings, both need int.Parse before a progress check;
		// for example, "3" and "5" mean three of five done.
		setFieldFromJsonData<string>("taskNum", jData);
		setFieldFromJsonData<string>("taskCycle", jData);
		setFieldFromJsonData<string>("finishNum", jData);
		// Compare isFinish with the strings "-1", "1" or "99", not with ints.
		setFieldFromJsonData<string>("isFinish", jData);
		setFieldFromJsonData<string>("reward", jData);
		setFieldFromJsonData<string>("prizeType", jData);
		setFieldFromJsonData<string>("prizePk", jData);
		setFieldFromJsonData<string>("prizeNum", jData);
	}
}
