/*
 * Buys one rally prop, identified by the id and pk passed in, through a server request and shows a
 * loading dialog while it runs. On success the response either names a refusal ("no_gold" or
 * "no_gem"), which shows a warning, or carries the bought prop's pk and count. In that case the
 * code refreshes user info, updates the locally held prop count, plays a sound and sends a
 * CClickBuyItem to SendMessageFunction on SendMessageObject. On failure it shows a warning with
 * the server's message. isLock blocks a second purchase until one of the two callbacks clears it.
 */
using UnityEngine;
using MiniJSON;

public class HttpService_ClickToBuyProps : MonoBehaviour
{
	private bool isLoadRallyItemList = false;

	public UIController uiController;
	
	public MainController MainController;
	
	public GameObject	SendMessageObject;
	public string		SendMessageFunction;

    /// <summary>
    /// Set once the request has been started and cleared at the end of both callbacks; while it is
    /// set, OnClickToBuyItemList returns without doing anything.
    /// </summary>
    bool isLock = false;

	public void OnClickToBuyItemList (string id, string pk)
	{
         // The lock check comes first, so a click during a pending purchase is dropped silently,
         // without the error logs below.
         if (isLock) { return; }
         if (SendMessageObject == null)
         {
             Debug.LogError("[HttpService_ClickToBuyProps][OnClickToBuyItemList] SendMessageObject is NUll");
             return;
         }

         if (MainController == null)
         {
             Debug.LogError("[HttpService_ClickToBuyProps][OnClickToBuyItemList] MainController is NUll");
             return;
         }

		
		uiController.showCheckingUI(string.Empty,
						UIController.kShowCheckingType_Loading,
						UIController.kShowCheckingButtonType_None,
                        null,
                        string.Empty);


        // The request carries only the pk and id arguments as given; they are not validated here.
        AppServiceBuyRallyDaoJuRequest r = new AppServiceBuyRallyDaoJuRequest();
        r.pk = pk;
        r.id = id;

        AppActions.BuyRallyDaoJu a = new AppActions.BuyRallyDaoJu(this);
        a.request            = r;
        a.successCallBackFunc = NetworkRequestsSuccess;
        a.failCallBackFunc = NetworkRequestsFail;
        a.run();
        // The lock is taken only after the action has been started, so the early returns above
        // leave it unset.
        isLock = true;
	}
	
	void NetworkRequestsSuccess (MyControllerAction action)
	{
         Debug.Log("[HttpService_ClickToBuyProps][NetworkRequestsSuccess]");
        // The loading dialog is hidden before the response is inspected, so every branch below
        // starts with no dialog showing.
        uiController.hideCheckingUI();

         AppServiceBuyRallyDaoJuRespone respone = action.resultObj as AppServiceBuyRallyDaoJuRespone;


         string ss = string.Empty;
         // A non-empty action string means the purchase was refused and takes precedence over any
         // prop data. Values other than "no_gold" and "no_gem" match no case, so nothing is shown
         // and no message is sent.
         if (respone.action != null && respone.action != string.Empty)
         {
             switch (respone.action)
             {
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

             }

         }
         else if (respone.propPk != null)
         {
             MainController.setUserInfo();

             CClickBuyItem vBuyShopRandomCopilotItem = new CClickBuyItem();

             vBuyShopRandomCopilotItem.Pk = respone.propPk;
             vBuyShopRandomCopilotItem.Num = respone.propNum; 

             // The count is written straight from the response into the local rally item list, so
             // what the server returned replaces the locally held count for that pk.
             AppUserDataManager.curUserRallyItemList().updateItemNumByPk(respone.propPk, respone.propNum);
              MySound.mySound.playActionMusic(1);

             object vData = vBuyShopRandomCopilotItem;
             _SendItemListMessageToCreate(vData);
         }


        // Reached on every success path, including unknown actions, so the user can buy again
        // afterwards.
        isLock = false;
	}
	
	void NetworkRequestsFail (MyControllerAction action)
	{
        Debug.Log("[HttpService_BuyShopCopilotRandomItem][NetworkRequestsFail]");

        uiController.hideCheckingUI();

        AppServiceBuyRallyDaoJuRespone respone = action.resultObj as AppServiceBuyRallyDaoJuRespone;


        // Both buttons only close the warning; the purchase is not resent.
        uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
        uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;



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
	
	/// <summary>
	/// Hides any dialog and makes sure the target object is active first. Unity does not deliver
	/// SendMessage to an inactive GameObject, so without SetActive the new item would be lost.
	/// </summary>
	void _SendItemListMessageToCreate (object objectValue)
	{
        uiController.hideCheckingUI();
        if (SendMessageObject.activeSelf != true)
        {
            SendMessageObject.SetActive(true);
        }
		SendMessageObject.SendMessage(SendMessageFunction, objectValue);
	}
	
}
