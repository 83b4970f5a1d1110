/*
 * Fills a confirm dialog for one shop car and performs its purchase. fixView copies vModel's
 * stats, icon, price, note and star rank into the view, then asks onGetCheckCarListItemByPkEvent
 * whether the car is owned and rewires the main button to match. buyBtnOnClick sends the car id
 * through AppActions.BuyShopCar. The success callback branches on the response's action string:
 * no_gold and no_gem show a message whose button raises the matching delegate, any other non-empty
 * value shows an error, and an empty one completes the purchase. vModel must be set before fixView
 * or buyBtnOnClick runs.
 */
using UnityEngine;
using Umeng;

public class MyMenuShopBuyCarConfirmController : MonoBehaviour {
	public UIController UIController;
	public MainController mainController;
	
	public ShopCarItemListModel vModel;
	/// <summary>
	/// Car info from the latest buy response; it is set before the action check, so it changes even
	/// when the purchase is not completed.
	/// </summary>
	public CarModel vCurBuyedModel;
	public UILabel name;
	public UILabel level;
	public UILabel spe;
	public UILabel att;
	public UILabel hp;
	public UILabel youliang;
	public UISprite carIcon;
	//price
	public UILabel buyNote;
	public UISprite buyCarPerIcon;
	public GameObject buyCarPerIconPoivt;
	public UILabel buyCarPerPrice;
	//buyedTag
	public GameObject buyedTag;
	//car star
	public UISprite carStar1;
	public UISprite carStar2;
	public UISprite carStar3;
	public UISprite carStar4;
	public UISprite carStar5;
	//btn
	public GameObject buyBtn;
	public UISprite buyBtnGg;
	public UISprite buyBtnTit;
	public GameObject cancelBtn;
	//delegate
	public MyTools.GetItemDelegate onGetCheckCarListItemByPkEvent = null;
	public MyTools.MyDelegateVoidVoid onBuyShopProductSuccessEvent = null;
	
	public MyTools.MyDelegateVoidVoid onBuyShopProductNoGoldEvent = null;
	public MyTools.MyDelegateVoidVoid onBuyShopProductNoGemEvent = null;
	
	//--btnAction start
	private void buyBtnOnClick(GameObject obj){
		Debug.Log("buy car action");
		Debug.Log("buy car id :"+ vModel.id );
		string tCurBuyCarId = vModel.id;

		buyShopCarAction(tCurBuyCarId);
	}
	private void cancelBtnOnClick(GameObject obj){
		close ();
	}
	//--btnAction end
	private void close(){
		BaseStackSequences_Controller.DoCloseObjectStatic(false);
		gameObject.SetActive(false);
	}
	public void fixView(){
		if(vModel == null){
			Debug.LogWarning("vModel is null");
			return;
		}
		name.text = vModel.name;
		level.text = vModel.carInfo.level.ToString();
		spe.text = vModel.carInfo.property.maxSpeed.ToString();
		att.text = vModel.carInfo.property.attack.ToString();
		hp.text = vModel.carInfo.property.hp.ToString();
		youliang.text = vModel.carInfo.property.defense.ToString();
		carIcon.spriteName = vModel.pk;
		// Falls back to the vehicle_mini sprite when the atlas has no sprite named after the car's
		// pk.
		if(carIcon.GetAtlasSprite() == null){
			carIcon.spriteName = "vehicle_mini";
		}
		carIcon.MakePixelPerfect();
		//buyNote
		string tPriceUnitStr = XMLTools.ReadItemText("MenuSceneStr/Selling2Price");
		// The gem price is applied first and the coin price second, so a car with both shows the
		// coin price. With neither, the icon and label keep what an earlier call set.
		if(vModel.gem > 0){
			buyCarPerIcon.spriteName = "icon_diamond";
			buyCarPerIcon.MakePixelPerfect();
			buyCarPerPrice.text = tPriceUnitStr +": " +vModel.gem.ToString();
		}
		if(vModel.price > 0){
			buyCarPerIcon.spriteName = "shop_coin";
			buyCarPerIcon.MakePixelPerfect();
			buyCarPerPrice.text = tPriceUnitStr  +": " +vModel.price.ToString();
		}
		
		buyNote.text = vModel.note;
		
		//设置星级---

		switch(vModel.carInfo.rank){
		case  CarRankType.RANK_1:
			carStar1.spriteName = "icon_star";
			carStar2.spriteName = "icon_star_01";
			carStar3.spriteName = "icon_star_01";
			carStar4.spriteName = "icon_star_01";
			carStar5.spriteName = "icon_star_01";
			break;
		case CarRankType.RANK_2:
			carStar1.spriteName = "icon_star";
			carStar2.spriteName = "icon_star";
			carStar3.spriteName = "icon_star_01";
			carStar4.spriteName = "icon_star_01";
			carStar5.spriteName = "icon_star_01";
			break;
		case CarRankType.RANK_3:
			carStar1.spriteName = "icon_star";
			carStar2.spriteName = "icon_star";
			carStar3.spriteName = "icon_star";
			carStar4.spriteName = "icon_star_01";
			carStar5.spriteName = "icon_star_01";
			break;
		case CarRankType.RANK_4:
			carStar1.spriteName = "icon_star";
			carStar2.spriteName = "icon_star";
			carStar3.spriteName = "icon_star";
			carStar4.spriteName = "icon_star";
			carStar5.spriteName = "icon_star_01";
			break;
		case CarRankType.RANK_5:
			carStar1.spriteName = "icon_star";
			carStar2.spriteName = "icon_star";
			carStar3.spriteName = "icon_star";
			carStar4.spriteName = "icon_star";
			carStar5.spriteName = "icon_star";
			break;
		default:
			carStar1.spriteName = "icon_star_01";
			carStar2.spriteName = "icon_star_01";
			carStar3.spriteName = "icon_star_01";
			carStar4.spriteName = "icon_star_01";
			carStar5.spriteName = "icon_star_01";
			break;
		}
		carStar1.MakePixelPerfect();
		carStar2.MakePixelPerfect();
		carStar3.MakePixelPerfect();
		carStar4.MakePixelPerfect();
		carStar5.MakePixelPerfect();
		//---设置星级
		//购买状态
		bool tCarIsBuyed = false;
		// Without a bound delegate the car is treated as not owned.
		if(onGetCheckCarListItemByPkEvent != null){
			tCarIsBuyed = onGetCheckCarListItemByPkEvent(vModel.pk);
		}else{
			Debug.LogWarning("onGetCheckCarListItemByPkEvent no bind");
		}
		// An owned car gets one centered confirm button, rewired to cancelBtnOnClick, so it only
		// closes the dialog.
		if(tCarIsBuyed){//如果购买了
			buyBtn.transform.localPosition = new Vector3(0,buyBtn.transform.localPosition.y,buyBtn.transform.localPosition.z);
			buyBtnTit.spriteName = "OT_CN_queren";
			buyBtnGg.spriteName = "button_yellow_26_66_17_24";
			buyBtn.GetComponent<UIButtonMessage>().functionName = "cancelBtnOnClick";
			cancelBtn.SetActive(false);
			buyedTag.SetActive(true);
		}else{
			// Otherwise the buy button sits at x = 128 beside the cancel button and is wired to
			// buyBtnOnClick.
			buyBtn.transform.localPosition = new Vector3(128,buyBtn.transform.localPosition.y,buyBtn.transform.localPosition.z);
			buyBtnTit.spriteName = "OT_CN_B_buy";
			buyBtnGg.spriteName = "button_blue_26_66_17_24";
			buyBtn.GetComponent<UIButtonMessage>().functionName = "buyBtnOnClick";
			cancelBtn.SetActive(true);
			buyedTag.SetActive(false);
		}
		
		buyBtnTit.MakePixelPerfect();
		buyBtnGg.MakePixelPerfect();
		
		// Places the currency icon 10 units past the price label's scaled width; e.g. scale 24
		// times relative width 5 puts it at x = 130.
		float tPriceTextScale = buyCarPerPrice.transform.localScale.x * buyCarPerPrice.relativeSize.x + 10;//10 gap
		buyCarPerIconPoivt.transform.localPosition = new Vector3(tPriceTextScale,buyCarPerIconPoivt.transform.localPosition.y,buyCarPerIconPoivt.transform.localPosition.z);
		buyCarPerPrice.gameObject.SetActive(true);
		buyCarPerIconPoivt.SetActive(true);
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Shows the waiting UI and sends the buy request; one of the two callbacks below hides it.
	/// </summary>
	public void buyShopCarAction(string curBuyCarId){
		Debug.Log("goBuyShopCar");
		//显示下载框
		if(this.UIController){
			this.UIController.showCheckingUI(string.Empty,1,2,null,string.Empty);
		}
		var reApp = new AppServiceBuyShopCarRequest();
		
		reApp.carId = curBuyCarId;
		new AppActions.BuyShopCar(this){
			reques  = reApp,
			successCallBackFunc = buyShopCarActionSuccess,
			failCallBackFunc = buyShopCarActionFail,
		}.run();
	}
	private void buyShopCarActionSuccess(MyControllerAction action){
		Debug.Log("buyShopCarActionSuccess");
		if(this.UIController){
			this.UIController.hideCheckingUI();
		}
		var reApp = action.resultObj as AppServiceBuyShopCarRespone;
		vCurBuyedModel = reApp.carInfo;
		// A non-empty action is handled as an error outcome; only a null or empty one completes
		// the purchase.
		if(reApp.action != null && reApp.action != string.Empty){
			if(reApp.action == "no_gold"){
				if(this.UIController){
					this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenBuyShopCarNoGoldError;
					// Passes no_gold as the last argument; the dialog's button runs
					// onRetryActionWhenBuyShopCarNoGoldError.
					this.UIController.showCheckingUI(
						reApp.msg,
						3,
						1,
						new string[]{ "Ok"},
						"no_gold");
				}
			}else if(reApp.action == "no_gem"){
				if(this.UIController){
					this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenBuyShopCarNoGemError;
					this.UIController.showCheckingUI(
						reApp.msg,
						3,
						1,
						new string[]{ "Ok"},
						"no_gem");
				}
			}else{
				this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenBuyShopCarError;
				if(this.UIController){
					string tErrorStr;
					if(reApp.msg != null && reApp.msg != string.Empty){
						tErrorStr = reApp.msg;
					}
					else{
						Debug.LogWarning("Buy car other action msg!!!");
						tErrorStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
					}
					
					this.UIController.showCheckingUI(tErrorStr,
					                                 3,
					                                 1,
					                                 new string[]{ "Ok" },
					                                 string.Empty);
				}
			}
		}else{
			// Completed purchase: sends a statistics event with the car's pk and name, calls
			// playActionMusic(1), notifies the owner and closes.
			StatisticalManager.SendBuyCarEvent(vModel.pk,vModel.name);
			MySound.mySound.playActionMusic(1);
			if(onBuyShopProductSuccessEvent != null){
				onBuyShopProductSuccessEvent();
			}
			close();//关闭页面
		}
	}
	/// <summary>
	/// Shows the response's _msg, or a localized fallback when it is null or empty, with one Ok
	/// button whose hook only hides the waiting UI.
	/// </summary>
	private void buyShopCarActionFail(MyControllerAction action){
		Debug.Log("buyShopCarActionFail");
		if(this.UIController){
			this.UIController.hideCheckingUI();
		}
		var reApp = action.resultObj as AppServiceBuyShopCarRespone;
		this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenBuyShopCarError;
		if(this.UIController){
			string tErrorStr;
			if(reApp._msg != string.Empty && reApp._msg != null){
				tErrorStr = reApp._msg;
			}
			else{
				Debug.LogWarning("Buy car Fail msg!!!");
				tErrorStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			
			this.UIController.showCheckingUI(tErrorStr,
			                                 3,
			                                 1,
			                                 new string[]{ "Ok" },
			                                 string.Empty);
		}
	}
	private void onRetryActionWhenBuyShopCarError(){
		if(this.UIController){
			this.UIController.hideCheckingUI();
		}
	}
	/// <summary>
	/// Hides the waiting UI and hands the missing-gem case to the owner through
	/// onBuyShopProductNoGemEvent; the no-gold handler below does the same with its own event.
	/// </summary>
	private void onRetryActionWhenBuyShopCarNoGemError(){
		if(this.UIController){
			this.UIController.hideCheckingUI();
		}
		if(onBuyShopProductNoGemEvent != null){
			onBuyShopProductNoGemEvent();
		}
	}
	private void onRetryActionWhenBuyShopCarNoGoldError(){
		if(this.UIController){
			this.UIController.hideCheckingUI();
		}
		if(onBuyShopProductNoGoldEvent != null){
			onBuyShopProductNoGoldEvent();
		}
	}
	
}
