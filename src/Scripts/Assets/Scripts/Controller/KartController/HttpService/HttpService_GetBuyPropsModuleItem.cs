/*
 * Fetches the rally item list from the server and hands it by Unity SendMessage to a receiver set
 * in the inspector. loadBuyPropsItemList first requires SendMessageObject. If isLoadRallyItemList
 * is set, it sends the list held by AppUserDataManager without a request. Otherwise it runs a
 * GetRallyItemList action and shows the checking UI while waiting. The success and fail callbacks
 * both hide that UI and clear isLock. On failure, retry and exit handlers are wired into the
 * UIController dialog, and retry calls loadBuyPropsItemList again.
 */
using UnityEngine;
using System.Collections;


public class HttpService_GetBuyPropsModuleItem : MonoBehaviour 
{
    private bool isLoadRallyItemList = false;
    public UIController uiController = null;

    public GameObject SendMessageObject = null;
    public string SendMessageFunction;

    private bool isLock = false;


    public void loadBuyPropsItemList()
    {
        if (SendMessageObject == null)
        {
            Debug.LogError("[HttpService_GetBuyPropsModuleItem][loadRallyItemList] SendMessageObject is NUll");
            return;
        }

        if (isLoadRallyItemList == true)
        {
            //若已經載入過商品列表，就直接發送給資料
            ArrayList tempList = AppUserDataManager.curUserRallyItemList().getList();
            _SendItemListMessageToCreate(tempList);
            return;
        }

        // While a request is pending, further calls return silently, so repeated taps start no
        // second request.
        if (isLock == true)
        {
            return;
        }
        else
        {
            uiController.showCheckingUI();

            //向Server取得房租賽的商品列表
            AppServiceGetRallyItemListRequest requestObj = new AppServiceGetRallyItemListRequest();
            AppActions.GetRallyItemList action = new AppActions.GetRallyItemList(this);
            action.request = requestObj;
            action.successCallBackFunc = getRallyItemListActionSuccess;
            action.failCallBackFunc = getRallyItemListActionFail;
            action.run();

            // The lock stays set until one of the two callbacks clears it.
            isLock = true;

        }
    }



    #region Response Function

    private void getRallyItemListActionSuccess(MyControllerAction action)
    {
        Debug.Log("getRallyItemListActionSuccess");
        uiController.hideCheckingUI();

        AppServiceGetRallyItemListRespone responseObj =
            action.resultObj as AppServiceGetRallyItemListRespone;

        ArrayList tempList = responseObj.list;

        // A null list sends nothing to the receiver, but the lock is still released below so a
        // later call can ask again.
        if (tempList != null)
        {
            _SendItemListMessageToCreate(tempList);
        }
        else
        {
            Debug.Log("RallyItemList is null!!!");
        }

        isLock = false;
    }

    private void getRallyItemListActionFail(MyControllerAction action)
    {
        Debug.Log("getRallyItemListActionFail");
        uiController.hideCheckingUI();
        // The lock is cleared before the error dialog opens so that the retry handler can issue a
        // fresh request.
        isLock = false;

        AppServiceGetRallyItemListRespone responseObj =
            action.resultObj as AppServiceGetRallyItemListRespone;

        uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
        uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
        uiController.showCheckingUI(responseObj._msg, 3, 1, new string[] { "Ok" }, string.Empty);
    }

    private void onRetryActionWhenLoadRallyItemListError()
    {
        uiController.hideCheckingUI();
        // Retry closes the dialog and re-enters the normal load path; the lock is already false
        // here, so a new request is sent.
        loadBuyPropsItemList();
    }

    private void onExitActionWhenLoadRallyItemListError()
    {
        uiController.hideCheckingUI();
    }

    #endregion Response Function



    //發送訊息
    private void _SendItemListMessageToCreate(ArrayList vList)
    {
        // The list is cast to object to fit SendMessage's single value parameter.
        object obj = (object)vList;

        uiController.hideCheckingUI();
        // SendMessage calls the method named SendMessageFunction on the MonoBehaviours of
        // SendMessageObject, passing the list as its one argument.
        SendMessageObject.SendMessage(SendMessageFunction, obj);
    }





}
