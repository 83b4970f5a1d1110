/*
 * Marks a PK match's information as read on the server, showing the checking UI while the request
 * runs. OnRunHttpService builds the request from a match id, attaches the two network callbacks
 * and runs it, then sets isLock so further calls are dropped until a callback clears it. On
 * success it hides the UI and hands control to uiController.myChallengeBtnOnClick. On failure it
 * shows the server message in a dialog whose buttons only close it.
 * InitHttpSetPKMatchInformationRead stores the target that _SendItemListMessageToCreate sends to.
 */
using UnityEngine;

public class HttpService_SetPKMatchInformationRead : MonoBehaviour
{    
    private bool isLoadRallyItemList;
    public UIController uiController;
    public GameObject SendMessageObject;
    public string SendMessageFunction;
    /// <summary>
    /// Set once a request starts and cleared by either callback; while set, OnRunHttpService
    /// returns at once, so only one request per instance is in flight.
    /// </summary>
    private bool isLock = false;
    
    public HttpService_SetPKMatchInformationRead()
    {
    }
    
    /// <summary>
    /// Stores the object and method name that _SendItemListMessageToCreate later targets with
    /// SendMessage; the ref parameter is only read.
    /// </summary>
    public void InitHttpSetPKMatchInformationRead(ref GameObject vCallBackObject,string vCallBackFunctionName)
    {
        this.SendMessageObject = vCallBackObject;
        this.SendMessageFunction = vCallBackFunctionName;
    }
    
    public void OnRunHttpService(string strMatchID)
    {
        if (isLock)
        {
            return;
        }
        else
        {
            // The checking UI goes up before the request is sent, and both callbacks hide it
            // again.
            uiController.showCheckingUI(string.Empty, 1, 2, null, string.Empty);
            
            AppServiceSetPkMatchInformationReadRequest Request = new AppServiceSetPkMatchInformationReadRequest();
            Request.match_id = strMatchID;

            AppActions.SetPkMatchInformationRead ActionReq = new AppActions.SetPkMatchInformationRead(this);
            ActionReq.request = Request;
            ActionReq.successCallBackFunc = NetworkRequestsSuccess;
            ActionReq.failCallBackFunc = NetworkRequestsFail;

            // run() starts the request, which reports back through successCallBackFunc or
            // failCallBackFunc.
            ActionReq.run();

            isLock = true;
        }
    }
    
    private void NetworkRequestsSuccess(MyControllerAction action)
    {
        Debug.Log("[HttpService_SetPKMatchInformationRead][NetworkRequestsSuccess]");
        uiController.hideCheckingUI();

        AppServiceSetPkMatchInformationReadRespone MyRespone = action.resultObj 
                                        as AppServiceSetPkMatchInformationReadRespone;

        string enterString = string.Empty;
        
        // The response fields are not read on success; control passes straight to the challenge
        // button handler with a null argument.
        uiController.myChallengeBtnOnClick(null);

        // Clearing the lock lets the next OnRunHttpService call send a new request.
        isLock = false;
    }
    
    private void NetworkRequestsFail(MyControllerAction action)
    {
        Debug.Log("[HttpService_SetPKMatchInformationRead][NetworkRequestsFail]");
        uiController.hideCheckingUI();
        
        AppServiceSetPkMatchInformationReadRespone MyRespone = action.resultObj 
                                            as AppServiceSetPkMatchInformationReadRespone;

        // Both dialog buttons only hide the checking UI, so a failed request is not resent from
        // here.
        uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenLoadRallyItemListError);
        uiController.exitCheckingBtnActionEvent = new MyTools.btnActionDelegate(onExitActionWhenLoadRallyItemListError);
        // Shows the server message when the response cast succeeds, otherwise an empty message,
        // with a single Ok button.
        uiController.showCheckingUI(MyRespone != null ? MyRespone._msg : string.Empty, 3, 1, new string[] { "Ok" }, string.Empty);

        isLock = false;
    }
    
    private void onRetryActionWhenLoadRallyItemListError()
    {
        uiController.hideCheckingUI();
    }
    
    private void onExitActionWhenLoadRallyItemListError()
    {
        uiController.hideCheckingUI();
    }
    
    private void onRetryActionNoGold()
    {
        uiController.hideCheckingUI();
    }
    
    private void onRetryActionNoGem()
    {
        uiController.hideCheckingUI();
        uiController.initShopPanelGemInfo();
    }
    
    /// <summary>
    /// Activates the stored target if it is inactive, because SendMessage does not reach inactive
    /// objects, then passes objectValue to SendMessageFunction.
    /// </summary>
    private void _SendItemListMessageToCreate(object objectValue)
    {
        uiController.hideCheckingUI();
        if (!this.SendMessageObject.activeSelf)
        {
            this.SendMessageObject.SetActive(true);
        }
        this.SendMessageObject.SendMessage(SendMessageFunction, objectValue);
    }
}
