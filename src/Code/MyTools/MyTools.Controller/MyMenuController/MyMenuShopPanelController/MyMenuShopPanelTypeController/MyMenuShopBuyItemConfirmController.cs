/*
 * Drives a confirm dialog for buying a shop item in a chosen quantity. fixView resets the quantity
 * widgets and, when vModel is set, calls fixViewOnGetUserPropListFinish. That method reads the
 * player's gold, gem and owned count, picks the currency and works out how many can be bought,
 * then either opens the dialog or closes it and shows a message. The slider maps its position to a
 * quantity from one to that maximum, and the buy button sends the chosen count to the server
 * through buyShopItemAction. A server reply ends in a success event that closes the dialog, or in
 * a message whose Ok button may raise the no-gold or no-gem event.
 */
using System.Collections;
using UnityEngine;

public class MyMenuShopBuyItemConfirmController : MonoBehaviour
{
	public UIController UIController;

	public MainController mainController;

	/// <summary>
	/// Shop entry being bought; its gem, price and money fields choose the currency and unit cost,
	/// and its id, pk, num, price and gem are sent with the purchase.
	/// </summary>
	public ShopItemListModel vModel;

	/// <summary>
	/// The player's holding of this item; when null, the owned count is taken as zero.
	/// </summary>
	public UserPropListItemModel uModel;

	public UISprite itemPic;

	public UISprite itemUserOwnCountTag;

	public UILabel itemUserOwnCount;

	public UISprite buyItemPerIcon;

	public UILabel buyItemPerPrice;

	public UISprite buyItemTotalIcon;

	public UILabel buyItemTotalPrice;

	public UILabel buyCount;

	public UISlider buySlider;

	public UILabel canBuyTotalCount;

	/// <summary>
	/// Unit cost in the chosen currency, multiplied by the slider count to show the total.
	/// </summary>
	private int _perPrice;

	private int userGold;

	private int userGem;

	/// <summary>
	/// Result of calcCanBuyNum: the largest buyable quantity when positive, 0 when the 99 holding
	/// cap is reached, and -1 or -2 when the player can't afford one with gold or gem.
	/// </summary>
	private int totalCanBuyNum;

	/// <summary>
	/// Raised after the server accepts a purchase, before the dialog closes.
	/// </summary>
	public MyTools.MyDelegateVoidVoid onBuyShopProductSuccessEvent;

	/// <summary>
	/// Raised when Ok is pressed on a not-enough-gold message, whether it came from the local check
	/// or a server no_gold reply; the gem event works the same way.
	/// </summary>
	public MyTools.MyDelegateVoidVoid onBuyShopProductNoGoldEvent;

	public MyTools.MyDelegateVoidVoid onBuyShopProductNoGemEvent;

	/// <summary>
	/// Sends the quantity text that fixView or the slider last wrote into buyCount, so the count
	/// sent is the one on screen.
	/// </summary>
	private void buyBtnOnClick(GameObject obj)
	{
		Debug.Log("buy item action");
		Debug.Log("buy item id :" + vModel.id);
		string id = vModel.id;
		string pk = vModel.pk;
		string num = vModel.num.ToString();
		string price = vModel.price.ToString();
		string gem = vModel.gem.ToString();
		buyShopItemAction(id, pk, num, price, gem, buyCount.text);
	}

	private void cancelBtnOnClick(GameObject obj)
	{
		close();
	}

	/// <summary>
	/// Calls BaseStackSequences_Controller.DoCloseObjectStatic before hiding the dialog; open makes
	/// no matching call.
	/// </summary>
	private void close()
	{
		BaseStackSequences_Controller.DoCloseObjectStatic(false);
		base.gameObject.SetActive(value: false);
	}

	private void open()
	{
		base.gameObject.SetActive(value: true);
	}

	/// <summary>
	/// Sets the slider to its 0.01 minimum and the count to 1, which is what OnBuySliderChange
	/// yields at the lowest position, zeroes both prices, then fills the view only if vModel is
	/// set.
	/// </summary>
	public void fixView()
	{
		if (buySlider != null)
		{
			buySlider.sliderValue = 0.01f;
		}
		buyCount.text = "1";
		buyItemPerPrice.text = "0";
		buyItemTotalPrice.text = "0";
		if (vModel == null)
		{
			Debug.LogWarning("vModel is null");
		}
		else
		{
			fixViewOnGetUserPropListFinish();
		}
	}

	/// <summary>
	/// Limits purchases so the player holds at most 99 of the item; needGold must be positive, and
	/// both callers check that first. Example: 500 gold at 20 each gives 25, and owning 80 leaves
	/// room for 99 - 80 = 19, so 19 is returned. With 50 gold at 100 each the quotient is 0 and
	/// -GoldType is returned, here -1. Owning 99 or more returns 0.
	/// </summary>
	private int calcCanBuyNum(int ownGold, int needGold, int GoldType, int ownNum)
	{
		int result = 0;
		if (ownNum < 99)
		{
			result = ownGold / needGold;
			if (result > 99)
			{
				result = 99 - ownNum;
			}
			else if (result == 0)
			{
				if (GoldType == 1)
				{
					result = -1;
				}
				else if (GoldType == 2)
				{
					result = -2;
				}
				else if (GoldType == 3)
				{
					result = -3;
				}
			}
			else if (result >= 99 - ownNum)
			{
				result = 99 - ownNum;
			}
		}
		return result;
	}

	/// <summary>
	/// Gem, price and money are checked in that order, so a later positive field overwrites the
	/// icons, price texts and _perPrice set by an earlier one.
	/// </summary>
	private void fixViewOnGetUserPropListFinish()
	{
		userGold = AppUserDataManager.curUserDataInfo().userModel.gold;
		userGem = AppUserDataManager.curUserDataInfo().userModel.gem;
		int num = 0;
		if (uModel != null)
		{
			num = uModel.num;
			if (uModel.num == 0)
			{
				itemUserOwnCountTag.spriteName = "UI_NO_Frame01_15_17";
			}
			else
			{
				itemUserOwnCountTag.spriteName = "UI_NO_Frame_15_17";
			}
		}
		else
		{
			itemUserOwnCountTag.spriteName = "UI_NO_Frame01_15_17";
		}
		itemUserOwnCountTag.MakePixelPerfect();
		itemUserOwnCount.text = num.ToString();
		itemPic.spriteName = vModel.pk;
		// Falls back to a default sprite when the atlas has no sprite named after the item's pk.
		if (itemPic.GetAtlasSprite() == null)
		{
			itemPic.spriteName = "itemAddgasoline";
		}
		itemPic.MakePixelPerfect();
		if (vModel.gem > 0)
		{
			_perPrice = vModel.gem;
			buyItemPerIcon.spriteName = "icon_diamond";
			buyItemTotalIcon.spriteName = "icon_diamond";
			buyItemPerPrice.text = vModel.gem.ToString();
			buyItemTotalPrice.text = vModel.gem.ToString();
			totalCanBuyNum = calcCanBuyNum(userGem, vModel.gem, 2, num);
			canBuyTotalCount.text = totalCanBuyNum.ToString();
		}
		if (vModel.price > 0)
		{
			_perPrice = vModel.price;
			buyItemPerIcon.spriteName = "shop_coin";
			buyItemTotalIcon.spriteName = "shop_coin";
			buyItemPerPrice.text = vModel.price.ToString();
			buyItemTotalPrice.text = vModel.price.ToString();
			totalCanBuyNum = calcCanBuyNum(userGold, vModel.price, 1, num);
			canBuyTotalCount.text = totalCanBuyNum.ToString();
		}
		if (vModel.money > 0)
		{
			_perPrice = vModel.money;
			buyItemPerIcon.spriteName = "shop_rmb";
			buyItemTotalIcon.spriteName = "shop_rmb";
			buyItemPerPrice.text = vModel.money.ToString();
			buyItemTotalPrice.text = vModel.money.ToString();
		}
		buyItemPerIcon.MakePixelPerfect();
		buyItemTotalIcon.MakePixelPerfect();
		// Nothing can be bought, so the dialog closes and a message says why. -1 and -2 route the
		// Ok button to the no-gold and no-gem events, and 0 reports the holding limit.
		if (totalCanBuyNum <= 0)
		{
			close();
			if (totalCanBuyNum == -1)
			{
				string text = XMLTools.ReadItemText("MenuSceneStr/BuyWhenNoGoldTipsStr");
				UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopItemNoGoldError;
				UIController.showCheckingUI(text, 3, 1, new string[1] { "Ok" }, string.Empty);
			}
			else if (totalCanBuyNum == -2)
			{
				string text2 = XMLTools.ReadItemText("MenuSceneStr/BuyWhenNoGemTipsStr");
				UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopItemNoGemError;
				UIController.showCheckingUI(text2, 3, 1, new string[1] { "Ok" }, string.Empty);
			}
			else if (totalCanBuyNum == 0)
			{
				string text3 = XMLTools.ReadItemText("MenuSceneStr/batchBuyPropOverTopCount");
				UIController.retryCheckingBtnActionEvent = onExitActionWhenBuyShopItemError;
				UIController.showCheckingUI(text3, 3, 1, new string[1] { "Ok" }, string.Empty);
			}
		}
		else
		{
			// With only one to buy, the slider and thumb colliders are turned off so it can't be
			// dragged; the count stays at the 1 set by fixView.
			if (totalCanBuyNum == 1)
			{
				buySlider.GetComponent<BoxCollider>().enabled = false;
				buySlider.thumb.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				buySlider.GetComponent<BoxCollider>().enabled = true;
				buySlider.thumb.GetComponent<BoxCollider>().enabled = true;
			}
			open();
		}
	}

	/// <summary>
	/// Clamps the slider to [0.01, 0.99] and rounds up, giving a count from 1 to totalCanBuyNum.
	/// Example with totalCanBuyNum 19: 0.01 gives ceil(0.19) = 1, 0.5 gives ceil(9.5) = 10, and
	/// 0.99 gives ceil(18.81) = 19. At a count of 10 and a unit price of 30, the total shows 300.
	/// </summary>
	private void OnBuySliderChange(float val)
	{
		if (val <= 0.01f)
		{
			val = 0.01f;
			buySlider.sliderValue = 0.01f;
		}
		if (val >= 0.99f)
		{
			val = 0.99f;
			buySlider.sliderValue = 0.99f;
		}
		buyCount.text = Mathf.CeilToInt(val * (float)totalCanBuyNum).ToString();
		buyItemTotalPrice.text = (Mathf.CeilToInt(val * (float)totalCanBuyNum) * _perPrice).ToString();
	}

	/// <summary>
	/// When the rally item list is already held, the view refreshes at once with no request.
	/// Otherwise the waiting dialog shows, the list is fetched, and the view refreshes from the
	/// success callback.
	/// </summary>
	private void loadUserPropList()
	{
		if (AppUserDataManager.curUserRallyItemList().getList() != null)
		{
			fixViewOnGetUserPropListFinish();
			Debug.LogWarning("user prop list is already load!!!");
			return;
		}
		if ((bool)UIController)
		{
			UIController.showCheckingUI(string.Empty, 1, 2, null, string.Empty);
		}
		AppServiceGetRallyItemListRequest request = new AppServiceGetRallyItemListRequest();
		new AppActions.GetRallyItemList(this)
		{
			request = request,
			successCallBackFunc = getRallyItemListActionSuccess,
			failCallBackFunc = getRallyItemListActionFail
		}.run();
	}

	/// <summary>
	/// Refreshes even when the reply carries no list; a null list only logs a warning.
	/// </summary>
	private void getRallyItemListActionSuccess(MyControllerAction action)
	{
		Debug.Log("getRallyItemListActionSuccess");
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		AppServiceGetRallyItemListRespone appServiceGetRallyItemListRespone = action.resultObj as AppServiceGetRallyItemListRespone;
		ArrayList listData = appServiceGetRallyItemListRespone.list;
		if (listData == null)
		{
			Debug.LogWarning("RallyItemList is null!!!");
		}
		fixViewOnGetUserPropListFinish();
	}

	/// <summary>
	/// Uses the server's _msg when present and falls back to a localized generic error text; Ok
	/// just hides the message.
	/// </summary>
	private void getRallyItemListActionFail(MyControllerAction action)
	{
		Debug.Log("getRallyItemListActionFail");
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		AppServiceGetRallyItemListRespone appServiceGetRallyItemListRespone = action.resultObj as AppServiceGetRallyItemListRespone;
		UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		if ((bool)UIController)
		{
			string text;
			if (appServiceGetRallyItemListRespone._msg != string.Empty && appServiceGetRallyItemListRespone._msg != null)
			{
				text = appServiceGetRallyItemListRespone._msg;
			}
			else
			{
				Debug.LogWarning("load user prop List Fail msg!!!");
				text = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			UIController.showCheckingUI(text, 3, 1, new string[1] { "Ok" }, string.Empty);
		}
	}

	private void onRetryActionWhenLoadRallyItemListError()
	{
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
	}

	/// <summary>
	/// Every value goes to the server as a string: curBuyNum is the chosen quantity and curItemNum
	/// is the entry's own num. The reply arrives in buyShopItemActionSuccess or
	/// buyShopItemActionFail.
	/// </summary>
	public void buyShopItemAction(string curBuyId, string curBuyPk, string curItemNum, string curBuyGold, string curBuyGem, string curBuyNum)
	{
		Debug.Log("buyShopItemAction");
		if ((bool)UIController)
		{
			UIController.showCheckingUI(string.Empty, 1, 2, null, string.Empty);
		}
		AppServiceBuyShopItemRequest appServiceBuyShopItemRequest = new AppServiceBuyShopItemRequest();
		appServiceBuyShopItemRequest.id = curBuyId;
		appServiceBuyShopItemRequest.pk = curBuyPk;
		appServiceBuyShopItemRequest.num = curItemNum;
		appServiceBuyShopItemRequest.gold = curBuyGold;
		appServiceBuyShopItemRequest.gem = curBuyGem;
		appServiceBuyShopItemRequest.buyNum = curBuyNum;
		new AppActions.BuyShopItem(this)
		{
			reques = appServiceBuyShopItemRequest,
			successCallBackFunc = buyShopItemActionSuccess,
			failCallBackFunc = buyShopItemActionFail
		}.run();
	}

	private void buyShopItemActionSuccess(MyControllerAction action)
	{
		Debug.Log("buyShopItemActionSuccess");
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		// A non-empty action field means the server refused the purchase. no_gold and no_gem get
		// their own Ok handlers, and any other action shows its message or the generic text. The
		// dialog stays open in all these cases.
		AppServiceBuyShopItemRespone appServiceBuyShopItemRespone = action.resultObj as AppServiceBuyShopItemRespone;
		if (appServiceBuyShopItemRespone.action != null && appServiceBuyShopItemRespone.action != string.Empty)
		{
			if (appServiceBuyShopItemRespone.action == "no_gold")
			{
				if ((bool)UIController)
				{
					UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopItemNoGoldError;
					UIController.showCheckingUI(appServiceBuyShopItemRespone.msg, 3, 1, new string[1] { "Ok" }, "no_gold");
				}
			}
			else if (appServiceBuyShopItemRespone.action == "no_gem")
			{
				if ((bool)UIController)
				{
					UIController.retryCheckingBtnActionEvent = onRetryActionWhenBuyShopItemNoGemError;
					UIController.showCheckingUI(appServiceBuyShopItemRespone.msg, 3, 1, new string[1] { "Ok" }, "no_gem");
				}
			}
			else
			{
				UIController.retryCheckingBtnActionEvent = onExitActionWhenBuyShopItemError;
				if ((bool)UIController)
				{
					string text;
					if (appServiceBuyShopItemRespone.msg != null && appServiceBuyShopItemRespone.msg != string.Empty)
					{
						text = appServiceBuyShopItemRespone.msg;
					}
					else
					{
						Debug.LogWarning("Buy DaoJu other action msg!!!");
						text = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
					}
					UIController.showCheckingUI(text, 3, 1, new string[1] { "Ok" }, string.Empty);
				}
			}
		}
		else
		{
			// An empty or null action counts as success: it plays the sound, raises the success
			// event, then closes.
			MySound.mySound.playActionMusic(1);
			if (onBuyShopProductSuccessEvent != null)
			{
				onBuyShopProductSuccessEvent();
			}
			close();
		}
	}

	/// <summary>
	/// Reads _msg rather than msg, like the list failure path, and leaves the dialog open behind
	/// the message.
	/// </summary>
	private void buyShopItemActionFail(MyControllerAction action)
	{
		Debug.Log("buyShopItemActionFail");
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
		AppServiceBuyShopItemRespone appServiceBuyShopItemRespone = action.resultObj as AppServiceBuyShopItemRespone;
		UIController.retryCheckingBtnActionEvent = onExitActionWhenBuyShopItemError;
		if ((bool)UIController)
		{
			string text;
			if (appServiceBuyShopItemRespone._msg != string.Empty && appServiceBuyShopItemRespone._msg != null)
			{
				text = appServiceBuyShopItemRespone._msg;
			}
			else
			{
				Debug.LogWarning("Buy daoju Fail msg!!!");
				text = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			UIController.showCheckingUI(text, 3, 1, new string[1] { "Ok" }, string.Empty);
		}
	}

	/// <summary>
	/// Ok handler for the no-gem message: hides it, then raises onBuyShopProductNoGemEvent if a
	/// listener is set.
	/// </summary>
	private void onRetryActionWhenBuyShopItemNoGemError()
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

	private void onRetryActionWhenBuyShopItemNoGoldError()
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

	private void onExitActionWhenBuyShopItemError()
	{
		if ((bool)UIController)
		{
			UIController.hideCheckingUI();
		}
	}
}
