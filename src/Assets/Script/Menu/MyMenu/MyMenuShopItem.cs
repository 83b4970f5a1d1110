/*
 * Shop list row that shows either a car or a shop item and passes its clicks on. Each fixItemView
 * variant fills the name, note, price and icon from one of the two models, and returns early if
 * that model is null. Prices are checked gem, then price, then money, so the last non-zero one
 * sets both the currency icon and the text. itemOnClick sends functionName to target, passing this
 * row's GameObject.
 */
using Defines;

using UnityEngine;

public class MyMenuShopItem : MonoBehaviour {
		public CarModel carMenuModel;
		public ShopItemListModel itemListModel;
		public GameObject target;
		public string functionName;					// 点击列表项后是接收模式消息还是对象内部自定义的动作。消息设置为空，内部动作设置为方法名
		public UISprite itemIcon;
		public UISprite buycarLogo;
		public UILabel name;
		public UILabel note;
		public UILabel price;
		public TweenPosition tweenAction;
		public UILabel count;
		public UISprite isBuyedIcon;
		
		/// <summary>
		/// Car row. Example: gem 10 and price 500 ends with the coin sprite and "500". A pk missing
		/// from the atlas falls back to vehicle_mini, and the icon is scaled to its atlas inner
		/// size. The bought icon mirrors isBuyed, which the controller checks to block a repeat
		/// purchase.
		/// </summary>
		public void fixItemView(int index,bool isBuyed){
			
			if(carMenuModel == null){
				return;
			}
			
			name.text = carMenuModel.name;
			
			if(carMenuModel.gem > 0){
				buycarLogo.spriteName = "icon_diamond";
				buycarLogo.MakePixelPerfect();
				price.text = carMenuModel.gem.ToString();
			}
			if(carMenuModel.price > 0){
				buycarLogo.spriteName = "shop_coin";
				buycarLogo.MakePixelPerfect();
				price.text = carMenuModel.price.ToString();
			}
			
			note.text = "速度 " + carMenuModel.property.maxSpeed + "  攻击 " + carMenuModel.property.attack + "  防御 " + carMenuModel.property.defense;
			
			itemIcon.spriteName = carMenuModel.pk;
			if(itemIcon.GetAtlasSprite()==null)
			{
				itemIcon.spriteName = "vehicle_mini";
			}
			itemIcon.transform.localScale = new Vector3(itemIcon.GetAtlasSprite().inner.width, itemIcon.GetAtlasSprite().inner.height, 1);
			
			
			isBuyedIcon.enabled = isBuyed;
		}
		
		/// <summary>
		/// Shop item row: money, checked last, wins over price and gem. A missing icon falls back
		/// to itemCoin, and the bought icon is always hidden.
		/// </summary>
		public void fixItemView(int type){
			
			if(itemListModel == null){
				return;
			}
			
			name.text = itemListModel.name;
			
			if(itemListModel.gem > 0){
				buycarLogo.spriteName = "icon_diamond";
				buycarLogo.MakePixelPerfect();
				price.text = itemListModel.gem.ToString();
			}
			if(itemListModel.price > 0){
				buycarLogo.spriteName = "shop_coin";
				buycarLogo.MakePixelPerfect();
				price.text = itemListModel.price.ToString();
			}
			
			if(itemListModel.money > 0){
				buycarLogo.spriteName = "shop_rmb";
				buycarLogo.MakePixelPerfect();
				price.text = itemListModel.money.ToString();
			}
			
		
			note.text = itemListModel.note;
			
			itemIcon.spriteName = itemListModel.pk;
			
			if(itemIcon.GetAtlasSprite()==null)
			{
				itemIcon.spriteName = "itemCoin";
			}
			itemIcon.transform.localScale = new Vector3(itemIcon.GetAtlasSprite().inner.width, itemIcon.GetAtlasSprite().inner.height, 1);
				
			isBuyedIcon.enabled = false;
		
		}
		
		// 当列表项被点击时
		private void itemOnClick(){
			// An empty name makes the click do nothing, and a null target falls back to this row.
			// DontRequireReceiver keeps a missing method from raising an error.
			if(string.IsNullOrEmpty(functionName)){
				return;
			}
			if(target == null){
				target = gameObject;
			}
			target.SendMessage(functionName,gameObject,SendMessageOptions.DontRequireReceiver);
		}
		
		/// <summary>
		/// Rally item variant: it also fills the count label from num, falls back to
		/// itemAddgasoline, and sizes the icon with MakePixelPerfect instead of the atlas inner
		/// size.
		/// </summary>
		public void fixItemView(){
			
			if(itemListModel == null){
				return;
			}
			
			name.text = itemListModel.name;
			
			if(itemListModel.gem > 0){
				buycarLogo.spriteName = "icon_diamond";
				buycarLogo.MakePixelPerfect();
				price.text = itemListModel.gem.ToString();
			}
			if(itemListModel.price > 0){
				buycarLogo.spriteName = "shop_coin";
				buycarLogo.MakePixelPerfect();
				price.text = itemListModel.price.ToString();
			}
			
			if(itemListModel.money > 0){
				buycarLogo.spriteName = "shop_rmb";
				buycarLogo.MakePixelPerfect();
				price.text = itemListModel.money.ToString();
			}
			
			note.text = itemListModel.note;
			
			itemIcon.spriteName = itemListModel.pk;
			count.text = itemListModel.num.ToString();
			if(itemIcon.GetAtlasSprite()==null)
			{
				itemIcon.spriteName = "itemAddgasoline";			// 默认加油图片
			}
			itemIcon.MakePixelPerfect();
			
		}
		
		/// <summary>
		/// Same as the rally variant but with no count label, falling back to itemHeart.
		/// </summary>
		public void fixTiliItemView(){
			
			if(itemListModel == null){
				return;
			}
			
			name.text = itemListModel.name;
			
			if(itemListModel.gem > 0){
				buycarLogo.spriteName = "icon_diamond";
				buycarLogo.MakePixelPerfect();
				price.text = itemListModel.gem.ToString();
			}
			if(itemListModel.price > 0){
				buycarLogo.spriteName = "shop_coin";
				buycarLogo.MakePixelPerfect();
				price.text = itemListModel.price.ToString();
			}
			
			if(itemListModel.money > 0){
				buycarLogo.spriteName = "shop_rmb";
				buycarLogo.MakePixelPerfect();
				price.text = itemListModel.money.ToString();
			}
			
			note.text = itemListModel.note;
			
			itemIcon.spriteName = itemListModel.pk;
			
			if(itemIcon.GetAtlasSprite()==null)
			{
				itemIcon.spriteName = "itemHeart";
			}
			
			itemIcon.MakePixelPerfect();
			
		}
}
