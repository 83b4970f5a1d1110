/*
 * Shop item purchase response. After the base result handling, it reads userInfo, itemPk as a
 * string, buyNum and newNum as ints, then action and msg.
 */
using UnityEngine;
using LitJson;

using DataCenter;
using common;

/// <summary>
/// 购买商城道具返回
/// </summary>
public class AppServiceBuyShopItemRespone : AppServiceRespone
{
	/// <summary>
	/// 用户信息返回model
	/// </summary>
	public UserInfoModel userInfo = null;
	
	/// <summary>
	/// 道具pk
	/// </summary>
	public string itemPk;
	
	/// <summary>
	/// 购买的数量
	/// </summary>
	public int buyNum = 0;

    /// <summary>
    /// 道具新数量（不是购买数量）
    /// </summary>
    public int newNum = 0;

    public string action = "";
    
    public string msg = "";

	public AppServiceBuyShopItemRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		
		setFieldFromJsonData<string>("itemPk", jData);
		
		setFieldFromJsonData<int>("buyNum", jData);

        // Per the field notes, newNum is the item's resulting total and not the amount bought. For
        // example, holding 3 and buying 2 would give buyNum 2 and newNum 5.
        setFieldFromJsonData<int>("newNum", jData);
        
        setFieldFromJsonData<string>("action", jData);

		setFieldFromJsonData<string>("msg", jData);
	}
}
