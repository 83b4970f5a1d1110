/*
 * Item-related models. UserPropListItemModel is one owned entry with id, pk, name and an int num,
 * UserPropListItemInfoModel gives a pk, name and note, and WeaponPropertyModel lists a weapon's
 * stats as public fields.
 */
using System;
using LitJson;

public class UserPropListItemModel:MyModel
{
	public String id;
	public String pk;
	public String name;
	public int num;
	/// <summary>
	/// usedNum is not among the keys requested below; it starts at 0.
	/// </summary>
	public int usedNum = 0;
	
	public UserPropListItemModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("id", jData);
		setFieldFromJsonData<string>("pk", jData);
		setFieldFromJsonData<string>("name", jData);
		setFieldFromJsonData<int>("num", jData);
	}
}

public class UserPropListItemInfoModel:MyModel
{
	public String pk;
	public String name;
	public String note;
	
	public UserPropListItemInfoModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("pk", jData);
		setFieldFromJsonData<string>("name", jData);
		setFieldFromJsonData<string>("note", jData);
	}
}

public class WeaponPropertyModel:MyModel
{
	/// <summary>
	/// 主键(其他可以此字段为准)
	/// </summary>
	public String pk;
	/// <summary>
	/// 武器名称
	/// </summary>
	public String name;
	/// <summary>
	/// 武器等级
	/// </summary>
	public int level;
	/// <summary>
	/// 武器的攻击力
	/// </summary>
	public int damageAmount;
	/// <summary>
	/// 武器允许携带的子弹数量
	/// </summary>
	public int maxBulletCount;
	/// <summary>
	/// 武器防御力
	/// </summary>
	public int defense;
	/// <summary>
	/// 价格?
	/// </summary>
	public int price;
	
	/// <summary>
	/// WeaponPropertyModel declares no fillWithJsonData override, so only MyModel's own version
	/// applies to it.
	/// </summary>
	public WeaponPropertyModel () : base ()
	{
	}
	
}
