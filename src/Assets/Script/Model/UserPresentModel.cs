/*
 * Present data. UserPresentModel holds oldGold, oldGem, an otherList of UserHolidayPresentModel
 * entries with message, gem and gold, and day, a UserDayPresentModel. That model's list holds
 * UserDayPresentListItemModel entries with a day number, type, amounts and message.
 */
using LitJson;
using System.Collections;

public class UserPresentModel:MyModel
{
	public int oldGold;
	public int oldGem;
	/// <summary>
	/// otherList elements are UserHolidayPresentModel, not UserDayPresentListItemModel, so cast
	/// them accordingly.
	/// </summary>
	public ArrayList otherList;
	public UserDayPresentModel day;
	
	public UserPresentModel ():base()
	{
	}
	
	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<int>("oldGold", jData);
		setFieldFromJsonData<int>("oldGem", jData);
		setArrayModelFromJsonData<UserHolidayPresentModel>("otherList", jData);
		setModelFieldFromJsonData<UserDayPresentModel>("day", jData);
	}
}

public class UserDayPresentModel:MyModel
{
	/// <summary>
	/// Holds UserDayPresentListItemModel elements in an untyped ArrayList; read day from each one
	/// to know which day it is for.
	/// </summary>
	public ArrayList list;
	
	public UserDayPresentModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setArrayModelFromJsonData<UserDayPresentListItemModel>("list", jData);
	}
}

public class UserDayPresentListItemModel:MyModel
{
	/// <summary>
	/// 第几天
	/// </summary>
	public int day;
	/// <summary>
	/// 奖励类型["gold","gem"]，("金币","星钻")
	/// </summary>
	public string type;
	/// <summary>
	/// 游戏币数量
	/// </summary>
	public int gem;
	/// <summary>
	/// 金币数量
	/// </summary>
	public int gold;
	/// <summary>
	/// 福利中文描述
	/// </summary>
	public string msg;

	public UserDayPresentListItemModel ():base()
	{
		
	}
	
	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<int>("day", jData);
		// Both gem and gold are requested whatever type holds, so readers pick the amount that
		// matches type.
		setFieldFromJsonData<string>("type", jData);
		setFieldFromJsonData<int>("gem", jData);
		setFieldFromJsonData<int>("gold", jData);
		setFieldFromJsonData<string>("msg", jData);
	}
}

public class UserHolidayPresentModel:MyModel
{
	public string msg;
	public int gem;
	public int gold;
	public UserHolidayPresentModel ():base()
	{
		
	}
	
	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("msg", jData);
		setFieldFromJsonData<int>("gem", jData);
		setFieldFromJsonData<int>("gold", jData);
	}
}
