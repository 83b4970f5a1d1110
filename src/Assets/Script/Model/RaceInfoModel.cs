/*
 * Shop item models. ShopItemListModel holds the fields that every shop entry shares, and
 * ShopCarItemListModel and ShopCopilotItemListModel extend it with one nested model each.
 * ShopCarListModel wraps a version string and a list of car entries, and ShopToyInfoModel
 * describes the collectible attached to a toy entry. Each subclass calls the base fillWithJsonData
 * first, so the shared fields are requested before the specific ones.
 */
using System;
using LitJson;
using System.Collections;

public class ShopCarListModel : MyModel
{
    public String version = null;
    public ArrayList list = null;

    public ShopCarListModel() : base() { }

    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<string>("version", jData);
        // Elements are requested as ShopCarItemListModel, so each one also carries the shared shop
        // fields; cast them when reading the ArrayList.
        setArrayModelFromJsonData<ShopCarItemListModel>("list", jData);
    }
}

public class ShopCarItemListModel : ShopItemListModel
{
    public CarModel carInfo = null;

    public ShopCarItemListModel()
        : base()
	{
	}

    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        // carInfo is the only field added on top of the shared shop fields.
        setModelFieldFromJsonData<CarModel>("carInfo", jData);
    }
}

public class ShopItemListModel:MyModel
{
    public String id = null;
    public String pk = null;
    public String name = null;
    public int gem = 0;
    public int price = 0;
    public String cMMInfo = null;
    public int money = 0;
    public int num = 0;
    public String note = null;
    /// <summary>
    /// 已经拥有的个数
    /// </summary>
    public int ownedNum = 0;
    /// <summary>
    /// weapon(武器);toy(装饰)
    /// </summary>
    public string type = null;
    /// <summary>
    /// type为toy时此数据为收藏品信息，否则为null
    /// </summary>
    public ShopToyInfoModel toyInfo = null;

    public ShopItemListModel () : base () { }

    /// <summary>
    /// Car and copilot shop entries run this through base.fillWithJsonData, so a field added here
    /// appears on them too.
    /// </summary>
    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<string>("id", jData);
		setFieldFromJsonData<string>("pk", jData);
		setFieldFromJsonData<string>("name", jData);
		setFieldFromJsonData<int>("gem", jData);
		setFieldFromJsonData<int>("price", jData);
		setFieldFromJsonData<string>("cMMInfo", jData);
		setFieldFromJsonData<int>("money", jData);
		setFieldFromJsonData<int>("num", jData);
		setFieldFromJsonData<string>("note", jData);
		setFieldFromJsonData<int>("ownedNum", jData);
		setFieldFromJsonData<string>("type", jData);
		setModelFieldFromJsonData<ShopToyInfoModel>("toyInfo", jData);
    }
}

public class ShopToyInfoModel:MyModel
{
    public String pk = null;//收藏品模型信息Pk
	public String title = null;//	收藏品模型信息名字
	public String note = null;//	说明
    public int price = 0;//价格
    public int gem = 0;//道具售价(星钻)
    /// <summary>
    /// star is the only field in this class that starts at 1 instead of 0 or null.
    /// </summary>
    public int star = 1;//星级
    public String pic = null;//展示图片
    public String prizeType = null;//价格类型：金币(gold)/积分(gem)

    public ShopToyInfoModel() : base() { }

    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<string>("pk", jData);
		setFieldFromJsonData<string>("title", jData);
		setFieldFromJsonData<string>("note", jData);
		setFieldFromJsonData<int>("price", jData);
		setFieldFromJsonData<int>("gem", jData);
		setFieldFromJsonData<int>("star", jData);
		setFieldFromJsonData<string>("pic", jData);
		setFieldFromJsonData<string>("prizeType", jData);
    }
}
