/*
 * Sends a purchase request for a shop copilot item and routes the server's answer to the UI.
 * loadBuyShopCopilotItemList copies the fields of the passed item into an
 * AppServiceBuyShopCopilotRequest, shows a loading dialog and runs an AppActions.BuyShopCopilot
 * action whose callbacks are NetworkRequestsSuccess and NetworkRequestsFail. The isLock flag is
 * set once the action has been started and cleared at the end of both callbacks, and calls made
 * while it is set return without doing anything. On success the response's action string decides
 * the outcome: an empty one means the purchase went through and a BuyShopCopilotItem is sent to
 * SendMessageObject, while a non-empty one shows a warning whose button runs a matching handler.
 */
using UnityEngine;
using MiniJSON;
using LitJson;

/// <summary>
/// 网络服务类
/// 购买神秘副驾驶请求对象
/// </summary>
public class HttpService_BuyShopCopilot : MonoBehaviour {
	private bool isLoadRallyItemList = false;

	public UIController uiController;
	
	public MainController MainController;
	
	/// <summary>
	/// Target GameObject and method name for Unity SendMessage; the purchased item is delivered
	/// there, and the object is activated first if it is inactive.
	/// </summary>
	public GameObject	SendMessageObject;
	public string		SendMessageFunction;


    bool isLock = false;

	/*
	 * 发送购买神秘副驾验证
	 * 
	 */
	public void loadBuyShopCopilotItemList (CBuyShopCopilotItem vData)
	{
        if (isLock) { return; }

        // Both reference checks run before the loading dialog appears, so a missing reference logs
        // an error and leaves the UI untouched.
        if (SendMessageObject == null)
        {
            Debug.LogError("[HttpService_BuyShopCopilot][loadMyCopilotItemList] SendMessageObject is NUll");
            return;
        }

        if (MainController == null)
        {
            Debug.LogError("[HttpService_BuyShopCopilot][loadMyCopilotItemList] MainController is NUll");
            return;
        }


        // Loading dialog with no buttons; it stays until one of the callbacks calls
        // hideCheckingUI.
        uiController.showCheckingUI(string.Empty, UIController.kShowCheckingType_Loading, UIController.kShowCheckingButtonType_None, null, string.Empty);


			// The request carries user id, copilot pk, quantity, item id and the gold and gem
			// amounts taken straight from vData; no values are checked or computed here.
			AppServiceBuyShopCopilotRequest r = new AppServiceBuyShopCopilotRequest();
			r.userId = vData.user_id;
			r.pk = vData.Copilotpk;
			r.num = vData.num;
			r.id = vData.id;
            r.gold = vData.gold;
            r.gem = vData.gem;


            AppActions.BuyShopCopilot a = new AppActions.BuyShopCopilot(this);
            a.reques = r;
            a.successCallBackFunc = NetworkRequestsSuccess;
            a.failCallBackFunc = NetworkRequestsFail;
            a.run();
            isLock = true;
	}
	
	void NetworkRequestsSuccess (MyControllerAction action)
	{
        uiController.hideCheckingUI();

        // Refreshes the player's info as soon as the response arrives, before the action string is
        // inspected, so it also happens on shortage replies.
        MainController.setUserInfo();
		

        AppServiceBuyShopCopilotRespone respone = action.resultObj as AppServiceBuyShopCopilotRespone;

        BuyShopCopilotItem vBuyShopCopilotItem = new BuyShopCopilotItem();

        string ssss = string.Empty;
            if (vBuyShopCopilotItem != null)
            {
                // A null or empty action string is treated as success; any other value is an error
                // code from the server.
                if (respone.action != null && respone.action != string.Empty)
                {
                    

                    switch (respone.action)
                    {
                        // Not enough gold: the dialog's handler is onRetryActionNoGold, which
                        // closes the dialog and refreshes the gold shown in the shop panel; the
                        // action code itself is passed as the dialog's last argument.
                        case "no_gold":
                            /*金币不足*/
                            uiController.retryCheckingBtnActionEvent = onRetryActionNoGold;
                            uiController.showCheckingUI(string.Empty,
                                            UIController.kShowCheckingType_Warning,
                                            UIController.kShowCheckingButtonType_Ok,
                                            new string[] { "Ok" },
                                            respone.action);

                            break;
                        case "no_gem":
                            /*钻石不足*/
                            uiController.retryCheckingBtnActionEvent = onRetryActionNoGem;
                            uiController.showCheckingUI(string.Empty,
                                            UIController.kShowCheckingType_Warning,
                                            UIController.kShowCheckingButtonType_Ok,
                                            new string[] { "Ok" },
                                            respone.action);

                            break;
                        // Unknown codes are shown as a message built from the code and the
                        // server's msg, e.g. action "x" with msg "y" gives "action unkown : x
                        // action msg : y".
                        default:
                            /*错误*/
                            uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
                            string ss = "action unkown : " + respone.action + " action msg : " + respone.msg;
                            uiController.showCheckingUI(ss,
                                                       UIController.kShowCheckingType_Warning,
                                                       UIController.kShowCheckingButtonType_Ok,
                                                       new string[] { "Ok" },
                                                       string.Empty);
                            break;
                    }
                }
                else
                {
                    // Purchase succeeded: report the copilot's name to statistics, then pack the
                    // updated user info and the bought copilot's pk into the item sent to the
                    // view.
                    StatisticalManager.SendBuyCopilotEvent(respone.userCopilotInfo.name);
                    vBuyShopCopilotItem.userInfo = respone.userInfo;
                    vBuyShopCopilotItem.itemPk = respone.userCopilotInfo.pk;
                    vBuyShopCopilotItem.action = respone.action;

                    object vData = vBuyShopCopilotItem;
                    _SendItemListMessageToCreate(vData);

                    isLoadRallyItemList = true;
                }
            }

        // Released on every success path, including the error codes, so the player can send
        // another purchase.
        isLock = false;
	}
	
	void NetworkRequestsFail (MyControllerAction action)
	{
        uiController.hideCheckingUI();

        AppServiceBuyShopCopilotRespone respone = action.resultObj as AppServiceBuyShopCopilotRespone;
        
		
		// Both dialog handlers only close the dialog; nothing is retried automatically.
		uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;

        // With no response object no warning is shown, and only the loading dialog is removed.
        if (respone != null)
        {
            if ( respone._msg != null && respone._msg != string.Empty)
            {
                uiController.showCheckingUI(respone._msg, UIController.kShowCheckingType_Warning, UIController.kShowCheckingButtonType_Ok, new string[] { "Ok" }, string.Empty);
            }
            else
            {
                // Without a server message, a localized text read through XMLTools under
                // LaunchSceneErrorStr/GetGameInfoErrorStr is shown instead.
                string err_str = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
                uiController.showCheckingUI(err_str, UIController.kShowCheckingType_Warning, UIController.kShowCheckingButtonType_Ok, new string[] { "Ok" }, string.Empty);
            }
        }

        isLock = false;
	}
	
	void onRetryActionWhenLoadRallyItemListError ()
	{
		uiController.hideCheckingUI();
	}
	
	void onExitActionWhenLoadRallyItemListError ()
	{
		uiController.hideCheckingUI();
	}	

    void onRetryActionNoGold()
    {
        uiController.hideCheckingUI();
        uiController.initShopPanelGoldInfo();
    }

    void onRetryActionNoGem()
    {
        uiController.hideCheckingUI();
        uiController.initShopPanelGemInfo();
    }

	/*向副驾驶页面发送数据*/

	void _SendItemListMessageToCreate (object objectValue)
	{
        uiController.hideCheckingUI();

        if (SendMessageObject.activeSelf != true)
        {
            SendMessageObject.SetActive(true);
        }
		// DontRequireReceiver means no error is raised if the target has no method named
		// SendMessageFunction.
		SendMessageObject.SendMessage(SendMessageFunction, objectValue, SendMessageOptions.DontRequireReceiver);
	}
	
}
