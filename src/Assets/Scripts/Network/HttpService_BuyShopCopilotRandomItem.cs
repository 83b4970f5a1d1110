/*
 * Buys a random draw identified by a key and hands the outcome, packed as a CUserBugRandomItem, to
 * SendMessageFunction on SendMessageObject; InitHttpService_BuyShopCopilotRandomItem can rebind
 * both. Only one request runs at a time: isLock is set when a request starts and cleared by either
 * callback. An empty action means success and carries the prize counts and lists. no_gold and
 * no_gem open a warning whose retry shows the shop's gold or gem info, and any other action
 * becomes an item with bWrongData set. The key is copied into each item so the receiver can ask
 * for the same draw again.
 */
using UnityEngine;
using MiniJSON;
using System;
using LitJson;

public class HttpService_BuyShopCopilotRandomItem : MonoBehaviour
{
    public HttpRandomType HttpType = HttpRandomType.Copilot;
	private bool isLoadRallyItemList = false;

    bool isLock = false;

    public UIController uiController;

	public GameObject	SendMessageObject;
	public string		SendMessageFunction;

    public MainController MainController;
	
    string mToyInfo_Pk = null;

    public void InitHttpService_BuyShopCopilotRandomItem(GameObject vSendMessageObject, string vSendMessageFunctionName)
    {
        SendMessageObject      = vSendMessageObject;
		SendMessageFunction    = vSendMessageFunctionName;
		
	}


	/*
	 * 发送购买神秘副驾验证
	 * 
	 */
	public void loadBuyShopRandomCopilotItemList (string strToyInfo_Pk)
	{
        // A call made while a request is pending is dropped without any message.
        if (isLock) { return; }

        // The reply target is checked before the loading dialog opens, so a missing target leaves
        // no dialog up.
        if ( SendMessageObject == null)
        {
            Debug.LogError("[HttpService_BuyShopCopilot][loadMyCopilotItemList] SendMessageObject is NUll");
            return;
        }
        uiController.showCheckingUI(string.Empty, UIController.kShowCheckingType_Loading, UIController.kShowCheckingButtonType_None, null, string.Empty);


        AppServiceBuyShopCopilotRandomRequest r = new AppServiceBuyShopCopilotRandomRequest();
        r.userId = AppUserDataManager.curUserId;
        r.choujiang_pk = strToyInfo_Pk;

        // Stored so the reply can carry the key. Because isLock keeps one request in flight, the
        // stored key matches the response that arrives.
        mToyInfo_Pk = strToyInfo_Pk;

        AppActions.BuyShopRandomCopilot a = new AppActions.BuyShopRandomCopilot(this);
        a.reques = r;
        a.successCallBackFunc = NetworkRequestsSuccess;
        a.failCallBackFunc = NetworkRequestsFail;
        a.run();
        isLock = true;
	}
	
	void NetworkRequestsSuccess (MyControllerAction action)
	{
        uiController.hideCheckingUI();

        AppServiceBuyShopCopilotRandomRespone respone = action.resultObj as AppServiceBuyShopCopilotRandomRespone;

        string ss = string.Empty;
        // A non-empty action marks a refused or unusable purchase; only a null or empty action
        // reaches the prize branch.
        if (respone.action != null && respone.action != string.Empty)
        {
            switch (respone.action)
            {
                // The retry handler closes the warning and then opens the shop's gold info.
                case "no_gold":
                    /*金币不足*/
                    uiController.retryCheckingBtnActionEvent = onRetryActionNoGold;
                    uiController.showCheckingUI(string.Empty,
                                    UIController.kShowCheckingType_Warning,
                                    UIController.kShowCheckingButtonType_Ok,
                                    new string[] { "Ok" },
                                    "no_gold");
                    break;
                case "no_gem":
                    /*钻石不足*/
                    uiController.retryCheckingBtnActionEvent = onRetryActionNoGem;
                    uiController.showCheckingUI(string.Empty,
                                    UIController.kShowCheckingType_Warning,
                                    UIController.kShowCheckingButtonType_Ok,
                                    new string[] { "Ok" },
                                    "no_gem");
                    break;
                // Unknown actions still reach the receiver, as a failure item with no prizes.
                default:
                    CUserBugRandomItem vBuyShopRandomCopilotItem = new CUserBugRandomItem();
                    vBuyShopRandomCopilotItem.bWrongData = true;
                    vBuyShopRandomCopilotItem.mToyInfo_Pk = mToyInfo_Pk;
                    object vData = vBuyShopRandomCopilotItem;
                    _SendItemListMessageToCreate(vData);
                    break;
            }

        }
        else
        {
            CUserBugRandomItem vBuyShopRandomCopilotItem = new CUserBugRandomItem();
            vBuyShopRandomCopilotItem.prizeCarNum = respone.prizeCarNum;
            vBuyShopRandomCopilotItem.prizeCarpartsNum = respone.prizeCarpartsNum;
            vBuyShopRandomCopilotItem.prizeCopilotNum = respone.prizeCopilotNum;
            vBuyShopRandomCopilotItem.prizeGoldNum = respone.prizeGoldNum;

            vBuyShopRandomCopilotItem.userCarList = respone.prizeCarList;
            vBuyShopRandomCopilotItem.userCopilotList = respone.prizeCopilotList;
            vBuyShopRandomCopilotItem.userInfo = respone.userInfo;
            vBuyShopRandomCopilotItem.mToyInfo_Pk = mToyInfo_Pk;
            // Type takes HttpType, which is Copilot unless it is set otherwise.
            vBuyShopRandomCopilotItem.Type = HttpType;
            object vData = vBuyShopRandomCopilotItem;
            vBuyShopRandomCopilotItem.prizeCarpartsList = respone.prizeCarpartsList;

            _SendItemListMessageToCreate(vData);
        }

        // User info is refreshed after every successful reply, the shortage cases included.
        MainController.setUserInfo();

        isLock = false;
	}
	
	void NetworkRequestsFail (MyControllerAction action)
	{
        Debug.Log("[HttpService_BuyShopCopilotRandomItem][NetworkRequestsFail]");

        uiController.hideCheckingUI();

        AppServiceBuyShopCopilotRandomRespone respone = action.resultObj as AppServiceBuyShopCopilotRandomRespone;
        
		uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
		
        

        // The warning shows the result's _msg when the result has the expected type, and no text
        // otherwise.
        uiController.showCheckingUI(respone != null ? respone._msg : string.Empty,
                                        UIController.kShowCheckingType_Warning,
                                        UIController.kShowCheckingButtonType_Ok,
                                        new string[] { "Ok" },
                                        string.Empty);

        isLock = false;
	}

    void onRetryActionWhenLoadRallyItemListError()
    {
        uiController.hideCheckingUI();
    }

    void onExitActionWhenLoadRallyItemListError()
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
	
	void _SendItemListMessageToCreate (object objectValue)
	{
        // Closes any checking dialog before the result is handed on.
        uiController.hideCheckingUI();
        // The receiver is activated first if it is inactive, so it is active when the message is
        // sent.
        if (SendMessageObject.activeSelf != true)
        {
            SendMessageObject.SetActive(true);
        }
		SendMessageObject.SendMessage(SendMessageFunction, objectValue);
	}

}
