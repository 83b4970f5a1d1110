/*
 * Loads the shop's copilot list from the server and passes it to SendMessageFunction on
 * SendMessageObject. A loading dialog covers the request, and isLock stops a second load from
 * starting while one is pending. An empty or missing list is only logged. A failure shows a
 * warning whose retry button starts the load again.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;

/// <summary>
/// 商店 . 神秘副驾驶列表
/// </summary>
public class HttpService_GetShopCopilotList : MonoBehaviour
{
	private bool isLoadRallyItemList = false;

	public UIController uiController;
	
	public GameObject	SendMessageObject;
	public string		SendMessageFunction;

    bool isLock = false;	
	public void loadMyCopilotItemList ()
	{
        // A call made while a request is pending returns at once, without showing the dialog
        // again.
        if (isLock) { return; }
		
		if (SendMessageObject == null)
		{
            Debug.LogError("[HttpService_GetMyCopilotListItem][loadMyCopilotItemList] SendMessageObject is NUll");
			return ;
		}

		uiController.showCheckingUI(string.Empty,
						UIController.kShowCheckingType_Loading,
						UIController.kShowCheckingButtonType_None,null,string.Empty);
		
        AppActions.GetShopCopilotList a = new AppActions.GetShopCopilotList(this);
        a.successCallBackFunc = NetworkRequestsSuccess;
        a.failCallBackFunc = NetworkRequestsFail;
        a.run();
        isLock = true;
	}
	
	void NetworkRequestsSuccess (MyControllerAction action)
	{
        Debug.Log("[HttpService_GetShopCopilotList][NetworkRequestsSuccess]");

        uiController.hideCheckingUI();

        AppServiceGetShopCopilotListRespone respone = action.resultObj as AppServiceGetShopCopilotListRespone;

        // The list is read without a type check; a null or zero-length list is logged and not
        // forwarded, so the receiver is called only with at least one entry.
        ArrayList vItemList = respone.list;

        if (vItemList != null && vItemList.Count != 0)
        {
           
            _SendItemListMessageToCreate(vItemList);
            isLoadRallyItemList = true;
        }
        else
        {
            Debug.Log("RallyItemList is null!!!");
        }

        // Released on both branches so a later call can reload.
        isLock = false;
	}
	
	void NetworkRequestsFail (MyControllerAction action)
	{
		Debug.Log("getRallyItemListActionFail");
        uiController.hideCheckingUI();

        AppServiceGetShopCopilotListRespone repone = action.resultObj as AppServiceGetShopCopilotListRespone;
		
		// Retry reloads the list, while exit only closes the warning.
		uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
		
		uiController.showCheckingUI(repone != null ? repone._msg : string.Empty,
						UIController.kShowCheckingType_Warning,
						UIController.kShowCheckingButtonType_Ok,new string[] { "Ok" },string.Empty);


        // Cleared before the user can press retry, so the reload in
        // onRetryActionWhenLoadRallyItemListError passes the isLock check.
        isLock = false;
	}
	
	void onRetryActionWhenLoadRallyItemListError ()
	{
		uiController.hideCheckingUI();
		// Starts a full new request, loading dialog included, once the warning has been closed.
		loadMyCopilotItemList();
	}
	
	void onExitActionWhenLoadRallyItemListError ()
	{
		uiController.hideCheckingUI();
	}	
	
    void _SendItemListMessageToCreate(ArrayList vList)
    {
        object GM = vList;
        // The receiver gets the same ArrayList instance taken from the response, not a copy.
        SendMessageObject.SendMessage(SendMessageFunction, GM);
    }
	
}
