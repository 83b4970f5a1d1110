/*
 * Player profile covering identity, jifen, gold, gem, level and jingyan values, the current car,
 * tili values, tili purchase counts, VIP level, FuBen progress and hasNewPkMatch, which is kept as
 * a string. fillWithJsonData reads each field with its declared type after the base call.
 * cloneModel refreshes an existing instance in place, so any code holding that instance sees the
 * new values.
 */
using System;
using LitJson;

public class UserInfoModel : MyModel
{
	public String id = null;
	public String name = null;
	/// <summary>
	/// 职业名称
	/// </summary>
	public String proName = null;
	public int jifen = 0;
	public int gold = 0;
	public int gem = 0;
	public int level = 0;
	public int jingyan = 0;
	/// <summary>
	/// 当前可用经验(当前等级可用的经验)
	/// </summary>
	public int curLevelJingyan = 0;
	/// <summary>
	/// 下一等级可用经验
	/// </summary>
	public int nextLevelJingyan = 0;
	public String curCarId = null;
	public int tili = 0;
	public int maxTili = 0;
	/// <summary>
	/// 原体力离开时长（精确到秒）
	/// </summary>
	public int tiliLeaveTime = 0;
	/// <summary>
	/// 体力恢复时长（配置值）
	/// </summary>
	public int tiliGrowTime = 0;
	/// <summary>
	/// VIP等级
	/// </summary>
	public int vipLevel = 0;
	/// <summary>
	/// 每日购买体力最大次数
	/// </summary>
	public int canBuyTiliMaxNum = 0;
	/// <summary>
	/// 已购买体力次数
	/// </summary>
	public int buyTiliNum = 0;
	/// <summary>
	/// 玩家当前所处的副本pk
	/// </summary>
	public string curFubenPk = null;
	/// <summary>
	/// 玩家已经开启的、最远的副本pk
	/// </summary>
	public string topFubenPk = null;
	/// <summary>
	/// 是否有新的PK匹配，有的话，则证明另外一个玩家完成了匹配操作
	/// </summary>
	public String hasNewPkMatch = null;

	public UserInfoModel()
		: base()
	{
	}

	/// <summary>
	/// 复制源对象中的key-value，保留本对象中源对象不包含的key-value
	/// </summary>
	public void cloneModel(UserInfoModel newModel) {
		// Copies all 21 fields declared in this class without conditions, so a null string or a 0
		// in newModel replaces this object's value. Subclass fields such as User2DataModel.type,
		// and anything kept by MyModel, are not copied, and a null newModel throws
		// NullReferenceException here.
		this.id = newModel.id;
		this.name = newModel.name;
		this.proName = newModel.proName;
		this.jifen = newModel.jifen;
		this.gold = newModel.gold;
		this.gem = newModel.gem;
		this.level = newModel.level;
		this.jingyan = newModel.jingyan;
		this.curLevelJingyan = newModel.curLevelJingyan;
		this.nextLevelJingyan = newModel.nextLevelJingyan;
		this.curCarId = newModel.curCarId;
		this.tili = newModel.tili;
		this.maxTili = newModel.maxTili;
		this.tiliLeaveTime = newModel.tiliLeaveTime;
		this.tiliGrowTime = newModel.tiliGrowTime;
		this.vipLevel = newModel.vipLevel;
		this.canBuyTiliMaxNum = newModel.canBuyTiliMaxNum;
		this.buyTiliNum = newModel.buyTiliNum;
		this.curFubenPk = newModel.curFubenPk;
		this.topFubenPk = newModel.topFubenPk;
		this.hasNewPkMatch = newModel.hasNewPkMatch;
	}

	public override void fillWithJsonData(JsonData jData)
	{		
		base.fillWithJsonData (jData);
		// After the base call, all 21 fields are requested by their own names with the same types
		// they are declared with.
		setFieldFromJsonData<string>("id", jData);
		setFieldFromJsonData<string>("name", jData);
		setFieldFromJsonData<string>("proName", jData);
		setFieldFromJsonData<int>("jifen", jData);
		setFieldFromJsonData<int>("gold", jData);
		setFieldFromJsonData<int>("gem", jData);
		setFieldFromJsonData<int>("jingyan", jData);
		setFieldFromJsonData<int>("curLevelJingyan", jData);
		setFieldFromJsonData<int>("nextLevelJingyan", jData);
		setFieldFromJsonData<int>("level", jData);
		setFieldFromJsonData<string>("curCarId", jData);
		setFieldFromJsonData<int>("tili", jData);
		setFieldFromJsonData<int>("maxTili", jData);
		setFieldFromJsonData<int>("tiliLeaveTime", jData);
		setFieldFromJsonData<int>("tiliGrowTime", jData);
		setFieldFromJsonData<int>("vipLevel", jData);
		setFieldFromJsonData<int>("canBuyTiliMaxNum", jData);
		setFieldFromJsonData<int>("buyTiliNum", jData);
		setFieldFromJsonData<string>("curFubenPk", jData);
		setFieldFromJsonData<string>("topFubenPk", jData);
		setFieldFromJsonData<string>("hasNewPkMatch", jData);
	}
}
