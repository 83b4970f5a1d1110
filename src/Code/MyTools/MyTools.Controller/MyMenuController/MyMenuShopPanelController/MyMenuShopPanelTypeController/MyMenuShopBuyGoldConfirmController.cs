/*
 * Runs the dialog for buying gold with in-game currency. fixView fills and shows the panel from
 * vModel. buyBtnOnClick sends one buy-gold request with the item's id, pk, count, price and gem
 * values. On success, the response plays a sound, fires the success event and closes the panel;
 * otherwise it shows a one-button message box. A no_gem action wires the retry handler to the
 * caller's no-gem event. Any other action, or a failed request, shows the server message or a
 * generic error.
 */
using UnityEngine;

// 用宝石购买金币的确认面板
public class MyMenuShopBuyGoldConfirmController : MonoBehaviour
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

	public MyTools.MyDelegateVoidVoid onBuyShopProductNoGemEvent;

	private void buyBtnOnClick(GameObject obj)
	{
		Debug.Log("buy gold id :" + vModel.id);
		buyShopGoldAction(vModel.id, vModel.pk, vModel.num.ToString(), vModel.price.ToString(), vModel.gem.ToString());
	}

	private void cancelBtnOnClick(GameObject obj)
	{
		close();
	}

	private void close()
	{
		if (body.activeSelf)
		{
			// The stack close is called only while the body is visible, so closing twice calls it
			// only once.
			BaseStackSequences_Controller.DoCloseObjectStatic(false);
		}
		body.SetActive(value: false);
		base.gameObject.SetActive(value: false);
	}

	public void fixView()
	{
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
		// Gem is checked first and price second, so an item with both values shows the coin icon
		// and the price.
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
		buyItemPerIcon.MakePixelPerfect();
	}

	public void buyShopGoldAction(string curBuyId, string curBuyPk, string curBuyNum, string curBuyGold, string curBuyGem)
	{
		Debug.Log("buyShopGoldAction");
		if ((bool)UIController)
		{
			// A loading-style box (1 and 2 match the loading constants) stays up until one of the
			// callbacks hides it.
			UIController.showCheckingUI(string.Empty, 1, 2, null, string.Empty);
		}
		AppServiceBuyShopGoldRequest appServiceBuyShopGoldRequest = new AppServiceBuyShopGoldRequest();
		appServiceBuyShopGoldRequest.id = curBuyId;
		appServiceBuyShopGoldRequest.pk = curBuyPk;
		appServiceBuyShopGoldRequest.num = curBuyNum;
		// The item's price is sent in the gold field.
		appServiceBuyShopGoldRequest.gold = curBuyGold;
		appServiceBuyShopGoldRequest.gem = curBuyGem;
		new AppActions.BuyShopGold(this)
		{
			reques = appServiceBuyShopGoldRequest,
			successCallBackFunc = buyShopGoldActionSuccess,
			failCallBackFunc = buyShopGoldActionFail
		}.run();
	}

	private void buyShopGoldActionSuccess(MyControllerAction action)
	{
		Debug.Log("buyShopGoldActionSuccess");
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		AppServiceBuyShopGoldRespone appServiceBuyShopGoldRespone = action.resultObj as AppServiceBuyShopGoldRespone;
		// A null or empty action means success; a non-empty one means the server refused the
		// purchase.
		if (appServiceBuyShopGoldRespone.action != null && appServiceBuyShopGoldRespone.action != string.Empty)
		{
			close();
			if (appServiceBuyShopGoldRespone.action == "no_gem")
			{
				UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopGoldNoGemError;
				UIController.showCheckingUI(appServiceBuyShopGoldRespone.msg, 3, 1, new string[1] { "Ok" }, "no_gem");
			}
			else
			{
				UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopGoldError;
				string text;
				if (appServiceBuyShopGoldRespone.msg != null && appServiceBuyShopGoldRespone.msg != string.Empty)
				{
					text = appServiceBuyShopGoldRespone.msg;
				}
				else
				{
					Debug.LogWarning("Buy gold other action msg!!!");
					text = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
				}
				UIController.showCheckingUI(text, 3, 1, new string[1] { "Ok" }, string.Empty);
			}
		}
		else
		{
			MySound.mySound.playActionMusic(1);
			if (onBuyShopProductSuccessEvent != null)
			{
				onBuyShopProductSuccessEvent();
			}
			close();
		}
	}

	private void buyShopGoldActionFail(MyControllerAction action)
	{
		Debug.Log("buyShopGoldActionFail");
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		close();
		// Casts to the buy-gold response type and reads _msg. A null or empty message falls back
		// to the generic error text.
		AppServiceBuyShopGoldRespone appServiceBuyShopGoldRespone = action.resultObj as AppServiceBuyShopGoldRespone;
		UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopGoldError;
		string text;
		if (appServiceBuyShopGoldRespone._msg != string.Empty && appServiceBuyShopGoldRespone._msg != null)
		{
			text = appServiceBuyShopGoldRespone._msg;
		}
		else
		{
			Debug.LogWarning("Buy gold Fail msg!!!");
			text = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
		}
		UIController.showCheckingUI(text, 3, 1, new string[1] { "Ok" }, string.Empty);
	}

	/// <summary>
	/// Only hides the box; no request is resent.
	/// </summary>
	private void onRetryActionWhenBuyShopGoldError()
	{
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
	}

	/// <summary>
	/// Hides the box, then fires the caller's no-gem event if one is set.
	/// </summary>
	private void onRetryActionWhenBuyShopGoldNoGemError()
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
