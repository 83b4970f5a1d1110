/*
 * Holds the data of one shop item purchase: buyer info, item key, quantity, the balance after
 * buying and an optional action string.
 */
using UnityEngine;
using LitJson;

public class BuyShopCopilotItem
{
	public UserInfoModel        userInfo;

	/************** 获得道具的PK ***************/
	public string			itemPk;

	/************** 要购买道具的数量 ***************/
	public int					buyNum;
		
	/************** 购买后剩余的金币 ***************/
	public int					newNum;
	/************** 动作 （可以不填写）***************/
	public string				action;
}
