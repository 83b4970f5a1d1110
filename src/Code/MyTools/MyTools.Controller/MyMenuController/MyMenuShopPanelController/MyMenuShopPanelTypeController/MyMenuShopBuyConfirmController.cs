/*
 * Runs the real-money gem purchase dialog. fixView fills and shows the panel. buyBtnOnClick
 * records a start time and asks the server for an order number, and the success handler passes
 * that order to Billing.Pay. Only a non-null pay code leads to the buy-gem request, which carries
 * both times and the pay code. Server action codes, failures and an unpaid order all close the
 * panel and show a one-button message box, with its retry event set to the matching handler. The
 * no_gold and no_gem codes also fire the caller's events.
 */
using System;
using UnityEngine;

// 购买宝石(人民币)的确认面板：先拿订单号，再到支付平台付钱，付了钱才向服务器买宝石
public class MyMenuShopBuyConfirmController : MonoBehaviour
{
	public UIController UIController;

	public MainController mainController;

	public GameObject body;

	public ShopItemListModel vModel;

	public UILabel buyTit;

	public UILabel buyNote;

	public UISprite buyItemPerIcon;

	public UILabel buyItemPerPrice;

	public MyTools.MyDelegateVoidVoid onBuyShopProductSuccessEvent;

	public MyTools.MyDelegateVoidVoid onBuyShopProductNoGoldEvent;

	public MyTools.MyDelegateVoidVoid onBuyShopProductNoGemEvent;

	/// <summary>
	/// Set in buyBtnOnClick and sent with the buy-gem request as startTime, alongside the later
	/// sendTime.
	/// </summary>
	private string startTime;

	private void buyBtnOnClick(GameObject obj)
	{
		Debug.Log("buy gem id :" + vModel.id);
		startTime = DateTime.Now.ToString("yyyyMMddHHmmss");
		getPayOrderNumberAction(vModel.id, vModel.pk, vModel.num.ToString(), vModel.money.ToString());
	}

	private void cancelBtnOnClick(GameObject obj)
	{
		close();
	}

	private void close()
	{
		// The stack close is called only while the body is visible, so closing a panel that is
		// already closed does not call it again.
		if (body.activeSelf)
		{
			BaseStackSequences_Controller.DoCloseObjectStatic(false);
		}
		body.SetActive(value: false);
		base.gameObject.SetActive(value: false);
	}

	public void fixView()
	{
		// Without a model nothing is shown, and the panel stays as it was.
		if (vModel == null)
		{
			Debug.LogWarning("vModel is null");
			return;
		}
		base.gameObject.SetActive(value: true);
		BaseStackSequences_Controller.DoShowObjectStatic(base.gameObject);
		body.SetActive(value: true);
		buyTit.text = string.Format(XMLTools.ReadItemText("MenuSceneStr/ShopBuyTipsStr"), vModel.name);
		buyNote.text = vModel.note;
		buyItemPerIcon.spriteName = "shop_rmb";
		buyItemPerIcon.MakePixelPerfect();
		buyItemPerPrice.text = vModel.money.ToString();
	}

	public void getPayOrderNumberAction(string curBuyId, string curBuyPk, string curBuyNum, string curBuyMoney)
	{
		if ((bool)UIController)
		{
			// Shows the checking UI in loading style while the order-number request runs (1 and 2
			// match the loading constants). Both the success and the fail handler hide it again.
			UIController.showCheckingUI(string.Empty, 1, 2, null, string.Empty);
		}
		AppServiceGetPayOrderNumberRequest appServiceGetPayOrderNumberRequest = new AppServiceGetPayOrderNumberRequest();
		appServiceGetPayOrderNumberRequest.id = curBuyId;
		appServiceGetPayOrderNumberRequest.pk = curBuyPk;
		appServiceGetPayOrderNumberRequest.num = curBuyNum;
		appServiceGetPayOrderNumberRequest.money = curBuyMoney;
		new AppActions.GetPayOrderNumber(this)
		{
			reques = appServiceGetPayOrderNumberRequest,
			successCallBackFunc = getPayOrderNumberActionSuccess,
			failCallBackFunc = buyShopGemActionFail
		}.run();
	}

	private void getPayOrderNumberActionSuccess(MyControllerAction action)
	{
		Debug.Log("getPayOrderNumberActionSuccess");
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		AppServiceGetPayOrderNumberRespone appServiceGetPayOrderNumberRespone = action.resultObj as AppServiceGetPayOrderNumberRespone;
		// A non-empty action means the server refused, so no payment is attempted.
		if (!string.IsNullOrEmpty(appServiceGetPayOrderNumberRespone.action))
		{
			showActionMsg(appServiceGetPayOrderNumberRespone.action, appServiceGetPayOrderNumberRespone.msg);
			return;
		}
		// 支付平台：没有付钱就停在这里
		string sendTime = DateTime.Now.ToString("yyyyMMddHHmmss");
		// sendTime is taken before Pay, so it marks when the payment began. The returned code goes
		// to the server as payMcode.
		string payMcode = Billing.Pay(appServiceGetPayOrderNumberRespone.orderNumber, vModel.cMMInfo, vModel.money);
		if (payMcode == null)
		{
			close();
			UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopGemError;
			// Style 3 with count 1 matches the one-button dialog constants.
			UIController.showCheckingUI(XMLTools.ReadItemText("MenuSceneStr/BuyGemNotPaidTip"), 3, 1, new string[1] { "Ok" }, string.Empty);
			return;
		}
		buyShopGemAction(appServiceGetPayOrderNumberRespone.orderNumber, payMcode, sendTime);
	}

	/// <summary>
	/// Builds the buy-gem request from vModel and the stored startTime, so vModel must still be the
	/// item that was paid for. mcode is sent empty.
	/// </summary>
	public void buyShopGemAction(string orderNumber, string payMcode, string sendTime)
	{
		Debug.Log("buyShopGemAction");
		if ((bool)UIController)
		{
			UIController.showCheckingUI(string.Empty, 1, 2, null, string.Empty);
		}
		AppServiceBuyShopGemRequest appServiceBuyShopGemRequest = new AppServiceBuyShopGemRequest();
		appServiceBuyShopGemRequest.orderNumber = orderNumber;
		appServiceBuyShopGemRequest.id = vModel.id;
		appServiceBuyShopGemRequest.pk = vModel.pk;
		appServiceBuyShopGemRequest.num = vModel.num.ToString();
		appServiceBuyShopGemRequest.money = vModel.money.ToString();
		appServiceBuyShopGemRequest.channel = AppConst.api_channel;
		appServiceBuyShopGemRequest.payinfo = vModel.cMMInfo;
		appServiceBuyShopGemRequest.payMcode = payMcode;
		appServiceBuyShopGemRequest.startTime = startTime;
		appServiceBuyShopGemRequest.sendTime = sendTime;
		appServiceBuyShopGemRequest.mcode = string.Empty;
		new AppActions.BuyShopGem(this)
		{
			reques = appServiceBuyShopGemRequest,
			successCallBackFunc = buyShopGemActionSuccess,
			failCallBackFunc = buyShopGemActionFail
		}.run();
	}

	private void buyShopGemActionSuccess(MyControllerAction action)
	{
		Debug.Log("buyShopGemActionSuccess");
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		AppServiceBuyShopGemRespone appServiceBuyShopGemRespone = action.resultObj as AppServiceBuyShopGemRespone;
		if (!string.IsNullOrEmpty(appServiceBuyShopGemRespone.action))
		{
			showActionMsg(appServiceBuyShopGemRespone.action, appServiceBuyShopGemRespone.msg);
			return;
		}
		MySound.mySound.playActionMusic(1);
		if (onBuyShopProductSuccessEvent != null)
		{
			onBuyShopProductSuccessEvent();
		}
		close();
	}

	/// <summary>
	/// Both requests fail into this handler: the order-number call and the buy-gem call.
	/// </summary>
	private void buyShopGemActionFail(MyControllerAction action)
	{
		Debug.Log("buyShopGemActionFail");
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		close();
		// Reads _msg from the base response type. When there is no message, a generic error text
		// is shown instead.
		AppServiceRespone appServiceRespone = action.resultObj as AppServiceRespone;
		UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopGemError;
		string text;
		if (!string.IsNullOrEmpty(appServiceRespone._msg))
		{
			text = appServiceRespone._msg;
		}
		else
		{
			Debug.LogWarning("Buy gem Fail msg!!!");
			text = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
		}
		UIController.showCheckingUI(text, 3, 1, new string[1] { "Ok" }, string.Empty);
	}

	/// <summary>
	/// Maps server action codes to message boxes. no_gold and no_gem get their own retry handlers
	/// and pass the code as the last argument. Any other code falls back to a generic error text
	/// when msg is empty.
	/// </summary>
	private void showActionMsg(string actionStr, string msg)
	{
		close();
		if (actionStr == "no_gold")
		{
			UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopGemNoGoldError;
			UIController.showCheckingUI(msg, 3, 1, new string[1] { "Ok" }, "no_gold");
		}
		else if (actionStr == "no_gem")
		{
			UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopGemNoGemError;
			UIController.showCheckingUI(msg, 3, 1, new string[1] { "Ok" }, "no_gem");
		}
		else
		{
			UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopGemError;
			string text = string.IsNullOrEmpty(msg) ? XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr") : msg;
			UIController.showCheckingUI(text, 3, 1, new string[1] { "Ok" }, string.Empty);
		}
	}

	/// <summary>
	/// Only hides the message box; the panel is already closed and nothing is resent.
	/// </summary>
	private void onRetryActionWhenBuyShopGemError()
	{
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
	}

	/// <summary>
	/// Hides the box, then hands off to the caller's no-gold event if one is set.
	/// </summary>
	private void onRetryActionWhenBuyShopGemNoGoldError()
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

	private void onRetryActionWhenBuyShopGemNoGemError()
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
