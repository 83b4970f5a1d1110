/*
 * Fetches the announcement list through a network action and passes the result to an object chosen
 * by the caller, using a Unity message. The caller first stores the target object and method name
 * with InitHttpGetAnnouncementRequest, then calls OnRunHttpService, which shows the checking UI
 * and runs the request. On success the list is wrapped and sent with SendMessage; on failure a
 * message dialog is shown. The isLock flag blocks a second request until one of the two callbacks
 * clears it.
 */
using UnityEngine;

//拉取公告
public class HttpService_GetAnnouncement : MonoBehaviour 
{
	public UIController uiController;
		
	public GameObject SendMessageObject;
	public string SendMessageFunction;

	private bool isLock = false;

	public void InitHttpGetAnnouncementRequest(ref GameObject vCallBackObject, string vCallBackFunctionName)
	{
		SendMessageObject = vCallBackObject;
		SendMessageFunction = vCallBackFunctionName;
	}
	
	public void OnRunHttpService()
	{		
		if(!isLock)
		{
			// Checked before anything is shown or sent, because the result can only be delivered
			// as a message to this object.
			if(SendMessageObject == null)
			{
				Debug.LogError("[HttpService_GetAnnouncement][OnRunHttpService] SendMessageObject is NUll");
				return;
			}

			uiController.showCheckingUI();
			
			AppServiceAnnouncementRequest req = new AppServiceAnnouncementRequest();
			
			AppActions.GetAnnouncementRequest rankAction = 
			new AppActions.GetAnnouncementRequest(this){
				request = req,
				//success dispatch
				successCallBackFunc = NetworkRequestsSuccess,
				//fail dispatch
				failCallBackFunc = NetworkRequestsFail
			};
			
			rankAction.run();
			
			isLock = true;
		}	
	}
	
	private void NetworkRequestsSuccess(MyControllerAction action)
	{
		Debug.Log("[HttpService_GetAnnouncement][NetworkRequestsSuccess]");
		
		uiController.hideCheckingUI();
		
		AppServiceAnnouncementRespone resp = action.resultObj as AppServiceAnnouncementRespone;
		
		CCAnnouncementItem announcemetList = new CCAnnouncementItem();

		// A missing list is passed on as a count of 0 with a null list, so the receiver must
		// handle null as well as an empty list.
		if(resp.list == null)
		{
			announcemetList.ListCount = 0;
			announcemetList.ListGetAnnouncementListModel = null;
		}
		else
		{
			announcemetList.ListCount = resp.list.Count;
			announcemetList.ListGetAnnouncementListModel = resp.list;
		}
		
		object vGetAnnouncementListModel = announcemetList;
		
		_SendItemListMessageToCreate(vGetAnnouncementListModel);
		
		isLock = false;
	}
	
	private void NetworkRequestsFail(MyControllerAction action)
	{
		Debug.Log("[HttpService_GetAnnouncement][NetworkRequestsFail]");
		
		uiController.hideCheckingUI();
		
		AppServiceAnnouncementRespone resp = action.resultObj as AppServiceAnnouncementRespone;
		
		// Both buttons of the error dialog only hide the checking UI, so no request is retried
		// here.
		uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		
		uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
		uiController.showCheckingUI(resp != null ? resp._msg : string.Empty,3, 1, new string[]{"Ok"});
		
		isLock = false;
	}
	
	private void onRetryActionWhenLoadRallyItemListError()
	{
		uiController.hideCheckingUI();
	}
	
	//动作，当接口访问失败的时候，退出按钮触发的动作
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
	
	private void _SendItemListMessageToCreate(object objectValue)
	{
		uiController.hideCheckingUI();
		
		// The object is activated first because Unity does not deliver SendMessage to inactive
		// objects.
		if(!SendMessageObject.activeSelf)
		{
			SendMessageObject.SetActive(true);
		}
		
		SendMessageObject.SendMessage(SendMessageFunction,objectValue);
	}
}
