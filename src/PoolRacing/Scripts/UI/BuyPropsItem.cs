/*
 * Fills one prop cell in the shop from either a shop listing or an owned prop. A shop listing
 * shows a count of 0 and a gray icon. An owned prop shows its count and is gray only when that
 * count is 0 or less. The icon's sprite name is the item's pk in both cases.
 */
using UnityEngine;

// BuyPropsModule 里面的一个道具
public class BuyPropsItem : MonoBehaviour
{
	public UISprite		Pic;
	public UILabel		number;
	public UILabel		price;
	[HideInInspector]
	public string		ItemID;
	[HideInInspector]
	public string		ItemPK;

	// 商店的道具
	public void InitBuyPropsItem(ShopItemListModel model)
	{
		this.ItemID = model.id;
		this.ItemPK = model.pk;
		this.Pic.spriteName = model.pk;
		this.number.text = "0";
		this.SetPicGray();
	}

	// 用户拥有的道具
	public void InitBuyPropsItem(UserPropListItemModel model)
	{
		this.ItemID = model.id;
		this.ItemPK = model.pk;
		this.number.text = model.num.ToString();
		this.SetPic(model);
	}

	public void SetPic(UserPropListItemModel model)
	{
		this.Pic.spriteName = model.pk;
		this.Pic.color = model.num > 0 ? Color.white : Color.gray;
	}

	// 没有这个道具时显示灰色
	public void SetPicGray()
	{
		this.Pic.color = Color.gray;
	}

	// 买了以后数量增加
	public void ReSetPicForAddingCount(int nCount)
	{
		// Uses the same rule as SetPic: a count of 1 or more gives white, and 0 or less gives
		// gray.
		this.Pic.color = nCount > 0 ? Color.white : Color.gray;
	}
}
