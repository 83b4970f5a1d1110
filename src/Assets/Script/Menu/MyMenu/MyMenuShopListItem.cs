/*
 * Shop row variant whose car view is aware of toys and whose price line is laid out by measured
 * widths. fixItemView(int, bool) reads the name, price and picture from toyInfo when the car is a
 * toy or carries toyInfo, and from the car itself otherwise. fixItemView(int) fills an item row,
 * shows a purchase-limit message only for type 1, and then lines up the price and currency logo
 * after the title label. Clicks are passed on as in MyMenuShopItem.
 */
using Defines;

using UnityEngine;


public class MyMenuShopListItem : MonoBehaviour {
	public ShopCarItemListModel carMenuModel;
	public ShopItemListModel itemListModel;
	public GameObject target;
	public string functionName;					// 点击列表项后是接收模式消息还是对象内部自定义的动作。消息设置为空，内部动作设置为方法名
	public TweenPosition tweenAction;
	public UISprite itemIcon;
	public UILabel name;
	
	public GameObject buyItemLogoPoivt;			// 道具logo的基调
	public UISprite buyItemLogo;
	public UILabel note;
	public UILabel buyItemPriceTit;
	public UILabel buyItemPrice;
	
	public UILabel msg;
	
	public void fixItemView(int index, bool isBuyed){
			
		if(carMenuModel == null){
			return;
		}
		
		// Either condition routes to toyInfo, so a non-toy car that has toyInfo set is shown as
		// its toy.
		if(carMenuModel.type == "toy" || carMenuModel.toyInfo!=null){
			name.text = carMenuModel.toyInfo.title;
		}else{
			name.text = carMenuModel.name;
		}

		if( carMenuModel.type == "toy" || carMenuModel.toyInfo != null)
		{
			if(carMenuModel.toyInfo.gem > 0){
				buyItemLogo.spriteName = "icon_diamond";
				buyItemLogo.MakePixelPerfect();
				buyItemPrice.text = carMenuModel.toyInfo.gem.ToString();
			}
			if(carMenuModel.toyInfo.price > 0){
				buyItemLogo.spriteName = "shop_coin";
				buyItemLogo.MakePixelPerfect();
				buyItemPrice.text = carMenuModel.toyInfo.price.ToString();
			}
		}
		else
		{
			if(carMenuModel.gem > 0){
				buyItemLogo.spriteName = "icon_diamond";
				buyItemLogo.MakePixelPerfect();
				buyItemPrice.text = carMenuModel.gem.ToString();
			}
			if(carMenuModel.price > 0){
				buyItemLogo.spriteName = "shop_coin";
				buyItemLogo.MakePixelPerfect();
				buyItemPrice.text = carMenuModel.price.ToString();
			}
		}
		if( carMenuModel.type == "toy" || carMenuModel.toyInfo != null){
			itemIcon.spriteName = carMenuModel.toyInfo.pic;
		}else{
			itemIcon.spriteName = carMenuModel.pk;
		}

			
		// Both the toy picture and the car pk fall back to vehicle_mini when the atlas lacks them.
		if(itemIcon.GetAtlasSprite()==null){
			itemIcon.spriteName = "vehicle_mini";
		}
		
		itemIcon.MakePixelPerfect();
	}
	
	public void fixItemView(int type){
			
		if(itemListModel == null){
			return;
		}
		name.text = itemListModel.name;
		if(type == 1){
			msg.gameObject.SetActive(true);
			UserInfoModel pUserInfo = AppUserDataManager.curUserDataInfo().userModel;
			// The format string read from XML gets canBuyTiliMaxNum as its first argument and
			// buyTiliNum as its second; without a user model both show 0.
			string format = XMLTools.ReadItemText("MenuSceneStr/ShopShowCanBuyTiliTip");
			if(pUserInfo!=null){
				msg.text = string.Format(format,pUserInfo.canBuyTiliMaxNum.ToString(),pUserInfo.buyTiliNum.ToString());
			}else{
				msg.text = string.Format(format,"0","0");
			}
		}else{
			msg.gameObject.SetActive(false);
		}
		// As in MyMenuShopItem, money is checked last and wins over price and gem.
		if(itemListModel.gem > 0){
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
		
		if(itemIcon.GetAtlasSprite()==null){
			itemIcon.spriteName = "itemCoin";
		}
		
		itemIcon.transform.localScale = new Vector3(itemIcon.GetAtlasSprite().inner.width, itemIcon.GetAtlasSprite().inner.height, 1);
		
		// 价格重新布局
		float oldItemPriceLocalX = buyItemPriceTit.transform.localScale.x * buyItemPriceTit.relativeSize.x;
		buyItemPrice.transform.localPosition = new Vector3(oldItemPriceLocalX + 5.0f, buyItemPrice.transform.localPosition.y, buyItemPrice.transform.localPosition.z);
		oldItemPriceLocalX = oldItemPriceLocalX + 5.0f + buyItemPrice.transform.localScale.x * buyItemPrice.relativeSize.x;
		// logo的基调
		buyItemLogoPoivt.transform.localPosition = new Vector3(oldItemPriceLocalX + 5.0f, buyItemLogoPoivt.transform.localPosition.y, buyItemLogoPoivt.transform.localPosition.z);
	}
	
	// 当列表项被点击时
	private void itemOnClick(){
		// Same dispatch as MyMenuShopItem: an empty name does nothing, and a null target means
		// this row.
		if(string.IsNullOrEmpty(functionName)){
			return;
		}
		if(target == null){
			target = gameObject;
		}
		target.SendMessage(functionName,gameObject,SendMessageOptions.DontRequireReceiver);
	}
}
