/*
 * Asks the server to make a given copilot the current one for a car and reports the outcome.
 * loadUseCurrentCopilot checks that a message target exists, keeps the input in _Data, and runs
 * the request with the car, copilot and user ids. On success the target receives an empty
 * ArrayList through SendMessage and MainController.setCarInfo is called. On failure a dialog shows
 * the server message, if there is one, and either button closes it.
 */
using UnityEngine;
using System.Collections;

public class HttpService_UseCurrentCopilot : MonoBehaviour
{
    private bool isLoadRallyItemList;
    public UIController uiController;
    public GameObject SendMessageObject;
    public string SendMessageFunction;
    public MainController MainController;
    
    
    /// <summary>
    /// Keeps the last input so onRetryActionWhenLoadRallyItemListError can resend the same car,
    /// copilot and user ids.
    /// </summary>
    private CUseCopilotItem _Data;
        
    public void loadUseCurrentCopilot(CUseCopilotItem vData)
    {
        // Without a target the success path could not deliver its message, so the call stops
        // before any UI is shown.
        if (SendMessageObject == null)
        {
            Debug.LogError("[HttpService_GetBuyPropsModuleItem][loadRallyItemList] SendMessageObject is NUll");
            return;
        }
        
        // When isLoadRallyItemList is true, only the cached rally item list is read into a local
        // and no request is sent.
        if (isLoadRallyItemList)
        {
            ArrayList list = AppUserDataManager.curUserRallyItemList().getList();
        }
        else
        {
            uiController.showCheckingUI(string.Empty, 1, 2, null, string.Empty);
            
            AppServiceChangeCurCopilotRequest MyRequest = new AppServiceChangeCurCopilotRequest();
            
            _Data = vData;
            
            MyRequest.carId = vData.carId;
            MyRequest.copilotId = vData.copilotId;
            MyRequest.userId = vData.userId;

            AppActions.ChangeCurCopilot MyActionReq = new AppActions.ChangeCurCopilot(this);
            MyActionReq.request = MyRequest;
            MyActionReq.successCallBackFunc = NetWorkSuccess;
            MyActionReq.failCallBackFunc = NetWorkFail;
            MyActionReq.run();
        }
    }
    
    private void NetWorkSuccess(MyControllerAction action)
    {
        Debug.Log("getRallyItemListActionSuccess");
        uiController.hideCheckingUI();

        // The response is not read; the target always receives an empty list, and setCarInfo runs
        // after the message is sent.
        ArrayList myList = new ArrayList();
        
        _SendItemListMessageToCreate(myList);
        
        this.MainController.setCarInfo();
    }

    private void NetWorkFail(MyControllerAction action)
    {
        uiController.hideCheckingUI();
        
        AppServiceChangeCurCopilotRespone MyRespone = action.resultObj as AppServiceChangeCurCopilotRespone;
        
        // A failure without a typed response only hides the checking UI: no dialog, and the button
        // handlers are left unchanged.
        if (MyRespone==null)
        {
            return;
        }
        // Both buttons are bound to the exit handler, so either one only closes the dialog.
        uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onExitActionWhenLoadRallyItemListError);
        uiController.exitCheckingBtnActionEvent = new MyTools.btnActionDelegate(onExitActionWhenLoadRallyItemListError);
        
        // Handlers are installed even when the message is null or empty, but in that case no
        // dialog is shown.
        if (MyRespone._msg == null || MyRespone._msg == string.Empty)
        {
            return;
        }
        
        uiController.showCheckingUI(MyRespone._msg, 3, 1, new string[] { "Ok" }, string.Empty);
    }

    /// <summary>
    /// Hides the dialog and resends the request with the stored _Data.
    /// </summary>
    private void onRetryActionWhenLoadRallyItemListError()
    {
        uiController.hideCheckingUI();
        
        loadUseCurrentCopilot(_Data);
    }
    
    private void onExitActionWhenLoadRallyItemListError()
    {
        uiController.hideCheckingUI();
    }
    
    /// <summary>
    /// Sends vList as an object to SendMessageFunction; the target is not activated first.
    /// </summary>
    private void _SendItemListMessageToCreate(ArrayList vList)
    {
        object objectValue = vList;
        uiController.hideCheckingUI();
        this.SendMessageObject.SendMessage(SendMessageFunction, objectValue);
        
    }
}
