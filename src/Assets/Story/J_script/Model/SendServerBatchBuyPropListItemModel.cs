using UnityEngine;
using LitJson;


/// <summary>
/// 购买道具Item Model
/// </summary>
public class SendServerBatchBuyPropListItemModel
{
	/// <summary>
	/// Not a MyModel, so it has no JSON fill of its own. num and buy_num are ints while gold and
	/// gem are strings.
	/// </summary>
	public SendServerBatchBuyPropListItemModel()
	{
	}
	
    /// <summary>
    /// 道具pk
    /// </summary>
	public string pk;
	
    /// <summary>
    /// 道具数量
    /// </summary>
	public int num;
	
    /// <summary>
    /// 金币
    /// </summary>
	public string gold;
	
    /// <summary>
    /// 宝石
    /// </summary>
	public string gem;
	
    /// <summary>
    /// 购买数量
    /// </summary>
	public int buy_num;
}
