/*
 * Fills one shop prop row from an item model and the player's owned-count model, then lays out the
 * price widgets left to right on one line. fixItemView does all the drawing. itemOnClick forwards
 * a click to a configurable receiver by method name.
 */
using UnityEngine;

public class MyMenuShopPropListItem : MonoBehaviour {

	public ShopCarItemListModel carMenuModel;
	public ShopItemListModel itemListModel;
	public UserPropListItemModel userPropModel;

	public GameObject target;
	public string functionName;
	public TweenPosition tweenAction;

	public UISprite itemIcon;
	public UILabel name;
	public UISprite buyItemLogo;
	public UILabel note;
	public UILabel buyItemPrice;
	public GameObject buyItemNumPoivt;
	public UILabel buyItemNumLabel;
	public UISprite itemTag;
	public GameObject buyItemLogoPoivt;
	public UILabel buyItemPriceTit;

	/// <summary>
	/// Does nothing until itemListModel is assigned. A null userPropModel is shown as an owned
	/// count of zero.
	/// </summary>
	public void fixItemView(int type){
		if(itemListModel==null){
			return;	
		}

		buyItemNumPoivt.SetActive(true);
		if(userPropModel!=null){
			// Counts above 99 are capped: num 150 shows "99", num 7 shows "7".
			if(userPropModel.num>99){
				buyItemNumLabel.text = "99";
			}else{
				buyItemNumLabel.text = userPropModel.num.ToString();
			}
			// A zero count and a missing userPropModel both pick the same tag sprite; the other
			// sprite marks a nonzero count.
			if(userPropModel.num==0){
				itemTag.spriteName = "UI_NO_Frame01_15_17";	
			}else{
				itemTag.spriteName = "UI_NO_Frame_15_17";	
			}
			
		}else{
			buyItemNumLabel.text = "0";
			itemTag.spriteName = "UI_NO_Frame01_15_17";	
		}
		itemTag.MakePixelPerfect();
		name.text = itemListModel.name;
		// The currency checks run in the order gem, price, money, and each one overwrites the logo
		// and the text, so the last positive one wins: gem 10 with price 500 shows the coin logo
		// and 500. If all three are zero, the logo and price keep what they held before.
		if(itemListModel.gem>0){
			buyItemLogo.spriteName = "icon_diamond";
			buyItemLogo.MakePixelPerfect();
			buyItemPrice.text = itemListModel.gem.ToString();	
		}
		if(itemListModel.price > 0){
			buyItemLogo.spriteName = "shop_coin";
			buyItemLogo.MakePixelPerfect();
			buyItemPrice.text = itemListModel.price.ToString();
		}
		if(itemListModel.money > 0){
			buyItemLogo.spriteName = "shop_rmb";
		    buyItemLogo.MakePixelPerfect();
			buyItemPrice.text = itemListModel.money.ToString();	
		}
		note.text = itemListModel.note;
		itemIcon.spriteName = itemListModel.pk;
		// Falls back to the itemCoin sprite when pk names no sprite in the atlas, so the sizing
		// below has a sprite to measure.
		if(itemIcon.GetAtlasSprite() == null){
			itemIcon.spriteName = "itemCoin";
		}
		// Sizes the icon widget through localScale, using the sprite's inner rectangle in pixels.
		itemIcon.transform.localScale = new Vector3(itemIcon.GetAtlasSprite().inner.width,itemIcon.GetAtlasSprite().inner.height,1);
		// Each label's width is its scale.x times relativeSize.x, with 5 units between widgets.
		// E.g. a title 60 wide puts the price at x 65, and a price 40 wide then puts the logo
		// pivot at 60+5+40+5 = 110.
		float buyItemLogoLocalPosX = (buyItemPriceTit.transform.localScale.x*buyItemPriceTit.relativeSize.x);
		buyItemPrice.transform.localPosition = new Vector3(buyItemLogoLocalPosX+5,buyItemPrice.transform.localPosition.y,buyItemPrice.transform.localPosition.z);
		buyItemLogoLocalPosX = buyItemLogoLocalPosX + 5 + (buyItemPrice.transform.localScale.x*buyItemPrice.relativeSize.x);
		buyItemLogoPoivt.transform.localPosition = new Vector3(buyItemLogoLocalPosX+5,buyItemLogoPoivt.transform.localPosition.y,buyItemLogoPoivt.transform.localPosition.z);
	}
	/// <summary>
	/// An empty functionName does nothing. A missing target falls back to this object.
	/// DontRequireReceiver means no error is raised if no component handles the message.
	/// </summary>
	private void itemOnClick() {
		if (string.IsNullOrEmpty(functionName)){
			return;
		}
		if (target == null){ 
			target = gameObject; 
		}
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
