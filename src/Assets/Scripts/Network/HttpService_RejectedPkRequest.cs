/*
 * Sends the server a rejection for the PK match whose id is passed to OnRunHttpService, with a
 * loading dialog shown while the request runs. The callback target can be set from code through
 * InitHttpRejectedPkRequest, and it must be non-null before a request is allowed. Success only
 * hides the dialog and releases the lock; failure shows a warning whose buttons just close it. The
 * callbacks wired here do not forward anything to SendMessageObject.
 */
using UnityEngine;
using MiniJSON;

/// <summary>
/// 拒绝赛车
/// </summary>
public class HttpService_RejectedPkRequest : MonoBehaviour
{
    public UIController uiController;

    public GameObject SendMessageObject;
    public string SendMessageFunction;

    bool isLock = false;	

    /// <summary>
    /// Only reads the passed reference and stores it. If the target is not assigned in the
    /// inspector, this must be called before OnRunHttpService, or the null check there aborts the
    /// request.
    /// </summary>
    public void InitHttpRejectedPkRequest (ref GameObject vCallBackObject, string vCallBackFunctionName)
	{
		SendMessageObject      = vCallBackObject;
		SendMessageFunction     = vCallBackFunctionName;
	}

    public void OnRunHttpService(string strMatchID)
    {
        // A second call while a rejection is pending is ignored, so each match id is sent at most
        // once at a time.
        if (isLock) { return; }
		
        if (SendMessageObject == null)
        {
            Debug.LogError("[HttpService_RejectedPkRequest][OnRunHttpService] SendMessageObject is NUll");
            return;
        }

        uiController.showCheckingUI(string.Empty,
                        UIController.kShowCheckingType_Loading,
                        UIController.kShowCheckingButtonType_None, null, string.Empty);

        AppServiceRejectedPkRequest r = new AppServiceRejectedPkRequest();
        // The match id string is sent as given, with no check for null or empty.
        r.match_id = strMatchID;

        AppActions.RejectedPkRequest a = new AppActions.RejectedPkRequest(this);
        a.request = r;
        a.successCallBackFunc = NetworkRequestsSuccess;
        a.failCallBackFunc = NetworkRequestsFail;
        a.run();
        // Taken after the action has started; both callbacks release it.
        isLock = true;
    }
	
	void NetworkRequestsSuccess (MyControllerAction action)
	{
        Debug.Log("[HttpService_RejectedPkRequest][NetworkRequestsSuccess]");

        // The response is cast below but none of its fields are read, so a successful rejection
        // only closes the loading dialog.
        uiController.hideCheckingUI();

        AppServiceRejectedPkRespone respone = action.resultObj as AppServiceRejectedPkRespone;

        string ss = string.Empty;
        isLock = false;
	}
	
	void NetworkRequestsFail (MyControllerAction action)
	{
        Debug.Log("[HttpService_RejectedPkRequest][NetworkRequestsFail]");

        uiController.hideCheckingUI();

        AppServiceRejectedPkRespone respone = action.resultObj as AppServiceRejectedPkRespone;


        // Retry and exit both just close the warning; the rejection is not resent automatically,
        // though the cleared lock lets the caller run it again.
        uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
        uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;



        // A null response shows an empty message instead of throwing.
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
        
    }

    void onRetryActionNoGem()
    {
        uiController.hideCheckingUI();

        uiController.initShopPanelGemInfo();
    }
	
	/// <summary>
	/// Activates the target before sending because Unity's SendMessage does not reach inactive
	/// GameObjects.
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
