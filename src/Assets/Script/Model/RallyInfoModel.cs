/*
 * Rally models. RallyItemListModel is one ranked player entry with name, car pk, fenshu, paiming
 * and frequency. RallyGroupItemListModel describes a rally group with its text, beginDtime and
 * endDtime strings, user level limits and required car pks, plus a separate set of show* limits.
 */
using System;
using System.Collections;
using LitJson;

public class RallyItemListModel:MyModel
{
	public String userId;
	public String name;
	public String carPk;
	public int fenshu;
	public int paiming;
	/// <summary>
	/// 剩余挑战次数
	/// </summary>
	public int frequency;

	public RallyItemListModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("name", jData);
		setFieldFromJsonData<string>("carPk", jData);
		setFieldFromJsonData<int>("fenshu", jData);
		setFieldFromJsonData<int>("paiming", jData);
		setFieldFromJsonData<int>("frequency", jData);
	}
}

public class RallyGroupItemListModel:MyModel
{
	public String id;
	public String title;
	public String pic;
	public String note;
	/// <summary>
	/// The dates stay raw strings; nothing here parses them.
	/// </summary>
	public String beginDtime;
	public String endDtime;
	public int userLevelMin;
	public int userLevelMax;
	/// <summary>
	/// needCarPkList and showNeedCarPkList hold plain strings read with setStringArrayFromJsonData,
	/// not model objects.
	/// </summary>
	public ArrayList needCarPkList;
	public int showUserLevelMin;
	public int showUserLevelMax;
	public ArrayList showNeedCarPkList;
	/// <summary>
	/// 是否拥有车辆
	/// </summary>
	public String state;

	public RallyGroupItemListModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("id", jData);
		setFieldFromJsonData<string>("title", jData);
		setFieldFromJsonData<string>("pic", jData);
		setFieldFromJsonData<string>("note", jData);
		setFieldFromJsonData<string>("beginDtime", jData);
		setFieldFromJsonData<string>("endDtime", jData);
		setFieldFromJsonData<int>("userLevelMin", jData);
		setFieldFromJsonData<int>("userLevelMax", jData);
		setStringArrayFromJsonData("needCarPkList", jData);
		setFieldFromJsonData<int>("showUserLevelMin", jData);
		setFieldFromJsonData<int>("showUserLevelMax", jData);
		setStringArrayFromJsonData("showNeedCarPkList", jData);
		// state is a string, so compare it with the server's values rather than treating it as a
		// bool.
		setFieldFromJsonData<string>("state", jData);
	}
}
