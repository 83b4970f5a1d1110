/*
 * Drives a confirm dialog for buying tili from a single shop entry, with no quantity choice.
 * fixView hides the price row and activates the object. If the player's tili is zero, it buys at
 * once without showing the body; otherwise it registers the object with
 * BaseStackSequences_Controller, shows the body, and fills the texts, currency icon and price
 * layout. The buy button sends vModel's fields through buyShopTiliAction. On success the dialog
 * raises its event and closes; otherwise it closes itself and the shop panel and shows a message
 * whose Ok may raise the no-gold or no-gem event.
 */
using UnityEngine;

public class MyMenuShopBuyTiliConfirmController : MonoBehaviour
{
	public UIController UIController;

	public MainController mainController;

	/// <summary>
	/// The visible part of the dialog. It stays hidden during an immediate purchase, and close
	/// checks its state to decide whether to call the stack controller.
	/// </summary>
	public GameObject body;

	public ShopItemListModel vModel;

	public UILabel buyTit;

	public UILabel buyNote;

	public UILabel buyInfo;

	public UISprite buyItemPerIcon;

	public GameObject buyItemPerIconPoivt;

	public UILabel buyItemPerPrice;

	public UILabel buyItemPerTit;

	public MyTools.MyDelegateVoidVoid onBuyShopProductSuccessEvent;

	public MyTools.MyDelegateVoidVoid onBuyShopProductNoGoldEvent;

	public MyTools.MyDelegateVoidVoid onBuyShopProductNoGemEvent;

	/// <summary>
	/// The GameObject argument isn't read, which lets fixView call this with null.
	/// </summary>
	private void buyBtnOnClick(GameObject obj)
	{
		Debug.Log("buy tili id :" + vModel.id);
		string id = vModel.id;
		string pk = vModel.pk;
		string num = vModel.num.ToString();
		string price = vModel.price.ToString();
		string gem = vModel.gem.ToString();
		buyShopTiliAction(id, pk, num, price, gem);
	}

	private void cancelBtnOnClick(GameObject obj)
	{
		close();
	}

	/// <summary>
	/// Calls DoCloseObjectStatic only when body is active, pairing it with the DoShowObjectStatic
	/// that fixView calls only on the path that activates body; the immediate-buy path closes
	/// without touching the stack.
	/// </summary>
	private void close()
	{
		if (body.activeSelf)
		{
			BaseStackSequences_Controller.DoCloseObjectStatic(false);
		}
		body.SetActive(value: false);
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Returns early, leaving the price row hidden, when vModel is null. As in the item dialog,
	/// gem, price and money are checked in turn, and a later positive field overwrites the icon and
	/// price text.
	/// </summary>
	private void fixViewOnGetTiliListFinish()
	{
		if (vModel == null)
		{
			Debug.LogWarning("vModel is null");
			return;
		}
		string text = XMLTools.ReadItemText("MenuSceneStr/ShopBuyTipsStr3");
		buyTit.text = text;
		buyNote.text = vModel.note;
		UserInfoModel userInfoModel = AppUserDataManager.curUserDataInfo().userModel;
		text = XMLTools.ReadItemText("MenuSceneStr/ShopShowCanBuyTiliTip");
		// The format text gets canBuyTiliMaxNum and buyTiliNum as its two arguments, or two zeros
		// when the user model is missing.
		if (userInfoModel != null)
		{
			buyInfo.text = string.Format(text, userInfoModel.canBuyTiliMaxNum.ToString(), userInfoModel.buyTiliNum.ToString());
		}
		else
		{
			buyInfo.text = string.Format(text, "0", "0");
		}
		if (vModel.gem > 0)
		{
			buyItemPerIcon.spriteName = "icon_diamond";
			buyItemPerPrice.text = vModel.gem.ToString();
		}
		if (vModel.price > 0)
		{
			buyItemPerIcon.spriteName = "shop_coin";
			buyItemPerPrice.text = vModel.price.ToString();
		}
		if (vModel.money > 0)
		{
			buyItemPerIcon.spriteName = "shop_rmb";
			buyItemPerPrice.text = vModel.money.ToString();
		}
		buyItemPerIcon.MakePixelPerfect();
		// Lays the row out left to right: the price starts 10 units past the title's width
		// (scale.x times relativeSize.x), and the icon pivot starts 10 units past the price.
		// Example: title scale 20 and relative width 3 put the price at 70; price scale 20 and
		// width 2 put the icon at 70 + 40 + 10 = 120. The row is shown only after it is
		// positioned.
		float num = buyItemPerTit.transform.localScale.x * buyItemPerTit.relativeSize.x + 10f;
		buyItemPerPrice.transform.localPosition = new Vector3(num, buyItemPerPrice.transform.localPosition.y, buyItemPerPrice.transform.localPosition.z);
		num += buyItemPerPrice.transform.localScale.x * buyItemPerPrice.relativeSize.x + 10f;
		buyItemPerIconPoivt.transform.localPosition = new Vector3(num, buyItemPerIconPoivt.transform.localPosition.y, buyItemPerIconPoivt.transform.localPosition.z);
		buyItemPerTit.gameObject.SetActive(value: true);
		buyItemPerPrice.gameObject.SetActive(value: true);
		buyItemPerIconPoivt.SetActive(value: true);
	}

	/// <summary>
	/// Hides the price row so it appears only after fixViewOnGetTiliListFinish has positioned it.
	/// </summary>
	public void fixView()
	{
		buyItemPerTit.gameObject.SetActive(value: false);
		buyItemPerPrice.gameObject.SetActive(value: false);
		buyItemPerIconPoivt.SetActive(value: false);
		base.gameObject.SetActive(value: true);
		UserInfoModel userInfoModel = AppUserDataManager.curUserDataInfo().userModel;
		// With no tili left, the purchase is sent straight away and the confirmation body is never
		// shown.
		if (userInfoModel.tili == 0)
		{
			buyBtnOnClick(null);
			return;
		}
		BaseStackSequences_Controller.DoShowObjectStatic(base.gameObject);
		body.SetActive(value: true);
		fixViewOnGetTiliListFinish();
	}

	/// <summary>
	/// Unlike the item dialog, no chosen quantity is sent; curBuyNum carries the entry's num.
	/// </summary>
	public void buyShopTiliAction(string curBuyId, string curBuyPk, string curBuyNum, string curBuyGold, string curBuyGem)
	{
		Debug.Log("buyShopTiliAction");
		if ((bool)UIController)
		{
			UIController.showCheckingUI(string.Empty, 1, 2, null, string.Empty);
		}
		AppServiceBuyShopTiliRequest appServiceBuyShopTiliRequest = new AppServiceBuyShopTiliRequest();
		appServiceBuyShopTiliRequest.id = curBuyId;
		appServiceBuyShopTiliRequest.pk = curBuyPk;
		appServiceBuyShopTiliRequest.num = curBuyNum;
		appServiceBuyShopTiliRequest.gold = curBuyGold;
		appServiceBuyShopTiliRequest.gem = curBuyGem;
		new AppActions.BuyShopTili(this)
		{
			reques = appServiceBuyShopTiliRequest,
			successCallBackFunc = buyShopTiliActionSuccess,
			failCallBackFunc = buyShopTiliActionFail
		}.run();
	}

	private void buyShopTiliActionSuccess(MyControllerAction action)
	{
		Debug.Log("buyShopTiliActionSuccess");
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		AppServiceBuyShopTiliRespone appServiceBuyShopTiliRespone = action.resultObj as AppServiceBuyShopTiliRespone;
		// Any non-empty action is a refusal: this dialog and the shop panel close before the
		// message is shown. no_gold and no_gem get their own Ok handlers.
		if (appServiceBuyShopTiliRespone.action != null && appServiceBuyShopTiliRespone.action != string.Empty)
		{
			close();
			UIController.closeShopPanel();
			if (appServiceBuyShopTiliRespone.action == "no_gold")
			{
				if ((bool)UIController)
				{
					UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopTiliNoGoldError;
					UIController.showCheckingUI(appServiceBuyShopTiliRespone.msg, 3, 1, new string[1] { "Ok" }, "no_gold");
				}
			}
			else if (appServiceBuyShopTiliRespone.action == "no_gem")
			{
				if ((bool)UIController)
				{
					UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopTiliNoGemError;
					UIController.showCheckingUI(appServiceBuyShopTiliRespone.msg, 3, 1, new string[1] { "Ok" }, "no_gem");
				}
			}
			else
			{
				UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopTiliError;
				if ((bool)UIController)
				{
					string text;
					if (appServiceBuyShopTiliRespone.msg != null && appServiceBuyShopTiliRespone.msg != string.Empty)
					{
						text = appServiceBuyShopTiliRespone.msg;
					}
					else
					{
						Debug.LogWarning("Buy tili other action msg!!!");
						text = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
					}
					UIController.showCheckingUI(text, 3, 1, new string[1] { "Ok" }, string.Empty);
				}
			}
		}
		else
		{
			// On success, reports the entry's name to StatisticalManager, plays the sound, raises
			// the success event, then closes.
			StatisticalManager.SendBuyTiliEvent(vModel.name);
			MySound.mySound.playActionMusic(1);
			if (onBuyShopProductSuccessEvent != null)
			{
				onBuyShopProductSuccessEvent();
			}
			close();
		}
	}

	/// <summary>
	/// Also closes this dialog and the shop panel, then shows the server's _msg or the generic
	/// localized error.
	/// </summary>
	private void buyShopTiliActionFail(MyControllerAction action)
	{
		Debug.Log("buyShopTiliActionFail");
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		close();
		UIController.closeShopPanel();
		AppServiceBuyShopTiliRespone appServiceBuyShopTiliRespone = action.resultObj as AppServiceBuyShopTiliRespone;
		UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopTiliError;
		if ((bool)UIController)
		{
			string text;
			if (appServiceBuyShopTiliRespone._msg != string.Empty && appServiceBuyShopTiliRespone._msg != null)
			{
				text = appServiceBuyShopTiliRespone._msg;
			}
			else
			{
				Debug.LogWarning("Buy tili Fail msg!!!");
				text = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			UIController.showCheckingUI(text, 3, 1, new string[1] { "Ok" }, string.Empty);
		}
	}

	private void onRetryActionWhenBuyShopTiliError()
	{
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
	}

	/// <summary>
	/// Ok handler for the no_gold message: hides it, then raises onBuyShopProductNoGoldEvent when a
	/// listener is set.
	/// </summary>
	private void onRetryActionWhenBuyShopTiliNoGoldError()
	{
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		if (onBuyShopProductNoGoldEvent != null)
		{
			onBuyShopProductNoGoldEvent();
		}
	}

	private void onRetryActionWhenBuyShopTiliNoGemError()
	{
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		if (onBuyShopProductNoGemEvent != null)
		{
			onBuyShopProductNoGemEvent();
		}
	}
}
