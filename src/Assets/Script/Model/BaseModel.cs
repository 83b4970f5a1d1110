/*
 * Copilot data models. CopilotEffectModel holds two effect entries, and each is a
 * CopilotEffectDetailModel with a list of target car pks, a CopilotEffectCarPropertyModel of
 * property values and a note. The other classes describe a copilot shop item, a player's copilot
 * entries and their list, and the result of changing a copilot. Each fillWithJsonData requests its
 * fields by key, and it passes the model type as the type argument for nested objects and list
 * elements.
 */
using System;
using System.Collections;
using LitJson;

/// <summary>
/// 大富豪玩法：副驾驶效果相关数据定义
/// </summary>
public class CopilotEffectModel : MyModel
{
	/// <summary>
	/// 副驾驶效果
	/// </summary>
	public CopilotEffectDetailModel e1 = null;

	/// <summary>
	/// 副驾驶吸收金币效果概率：60:40(抢车位回血:消耗)
	/// </summary>
	public CopilotEffectDetailModel e2 = null;

	public CopilotEffectModel ()
	{

	}

	public override void fillWithJsonData (JsonData jData)
	{
		// Both effects are requested as CopilotEffectDetailModel, so e1 and e2 have the same
		// shape.
		setModelFieldFromJsonData <CopilotEffectDetailModel > ("e1", jData);
		setModelFieldFromJsonData <CopilotEffectDetailModel > ("e2", jData);
	}
}

/// <summary>
/// 大富豪玩法：CopilotEffectModel中子数据
/// </summary>
public class CopilotEffectDetailModel : MyModel
{
	/// <summary>
	/// 目标车辆pk列表
	/// </summary>
	public ArrayList carPkList = null;

	/// <summary>
	/// 效果车辆属性值
	/// </summary>
	public CopilotEffectCarPropertyModel carProperty = null;

	public String note = null;

	public CopilotEffectDetailModel ()
	{

	}
	
	public override void fillWithJsonData (JsonData jData)
	{
		// carPkList is read as plain strings, not as model objects.
		setStringArrayFromJsonData ("carPkList", jData);
		setModelFieldFromJsonData <CopilotEffectCarPropertyModel > ("carProperty", jData);
		setFieldFromJsonData <string > ("note", jData);
	}
}

/// <summary>
/// 大富豪玩法：CopilotEffectDetailModel中子数据
/// </summary>
public class CopilotEffectCarPropertyModel : MyModel
{
	/// <summary>
	/// Every property here is kept as a string, including ones that look numeric, so callers must
	/// parse hp, maxSpeed and the rest before doing arithmetic.
	/// </summary>
	public String hp = null;

	public String attack = null;

	public String defense = null;

	public String maxSpeed = null;

	public String acceleration = null;

	public String agility = null;

	public String fenshu = null;

	public CopilotEffectCarPropertyModel ()
	{

	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData <string > ("hp", jData);
		setFieldFromJsonData <string > ("attack", jData);
		setFieldFromJsonData <string > ("defense", jData);
		setFieldFromJsonData <string > ("maxSpeed", jData);
		setFieldFromJsonData <string > ("acceleration", jData);
		setFieldFromJsonData <string > ("agility", jData);
		setFieldFromJsonData <string > ("fenshu", jData);
	}
}

/// <summary>
/// 副驾驶商店领域层模型
/// </summary>
public class ShopCopilotItemListModel : ShopItemListModel
{
	public CopilotInfoModel copilotInfo = null;

	public ShopCopilotItemListModel ()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		// The base call first requests the shared ShopItemListModel fields (id, pk, name, gem,
		// price, money, num, type, toyInfo and the rest), and copilotInfo is read after them.
		base.fillWithJsonData (jData);
		setModelFieldFromJsonData <CopilotInfoModel > ("copilotInfo", jData);
	}
}

/// <summary>
/// 用户副驾驶列表项领域层模型
/// </summary>
public class MyCopilotItemListModel : MyModel
{
	public String id = null;
	/// <summary>
	/// 副驾驶孵化机类型pk
	/// </summary>
	public String pk = null;
	/// <summary>
	/// 副驾驶孵化机名称
	/// </summary>
	public String name = null;

	public string carId = null;

	public string carPk = null;

	/// <summary>
	/// copilotInfo uses the same CopilotInfoModel type as the shop entry does.
	/// </summary>
	public CopilotInfoModel copilotInfo = null;

	public MyCopilotItemListModel ()
	{
	}
	
	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData <string > ("id", jData);
		setFieldFromJsonData <string > ("pk", jData);
		setFieldFromJsonData <string > ("name", jData);
		setFieldFromJsonData <string > ("carId", jData);
		setFieldFromJsonData <string > ("carPk", jData);
		setModelFieldFromJsonData <CopilotInfoModel > ("copilotInfo", jData);
	}
}

/// <summary>
/// 用户副驾驶列表领域层模型
/// </summary>
public class UserCopilotListModel : MyModel
{
	/// <summary>
	/// After fillWithJsonData this holds MyCopilotItemListModel objects; ArrayList is untyped, so
	/// each element must be cast when read.
	/// </summary>
	public ArrayList list = null;

	public UserCopilotListModel ()
	{

	}
	
	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setArrayModelFromJsonData <MyCopilotItemListModel > ("list", jData);
	}
}

/// <summary>
/// 更换副驾驶的可见结果
/// </summary>
public class MyChangeCopilot : MyModel
{
	public string id = null;

	public string carId = null;

	public string carPk = null;

	public MyChangeCopilot ()
	{
		
	}
	
	public override void fillWithJsonData (JsonData jData)
	{
		// Only the three identifiers id, carId and carPk are requested, as strings, after the base
		// call.
		base.fillWithJsonData (jData);
		setFieldFromJsonData <string > ("id", jData);
		setFieldFromJsonData <string > ("carId", jData);
		setFieldFromJsonData <string > ("carPk", jData);
	}
}
