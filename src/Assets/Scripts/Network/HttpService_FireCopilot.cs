/*
 * Asks the server to dismiss one of the player's copilots and refreshes local state once it is
 * done. OnRunNetService builds an AppServiceFireCopilotRequest from the passed id and pk,
 * remembers the id in _CopilotID, shows a loading dialog and runs an AppActions.FireCopilot
 * action. On success the copilot dialog on SendMessageObject is closed, the copilot with the
 * remembered id is removed from the local list, and user and car info are refreshed; on failure
 * the server message is shown in a warning dialog.
 */
using UnityEngine;
using MiniJSON;

public class HttpService_FireCopilot : MonoBehaviour
{
	private bool isLoadRallyItemList = false;

	public UIController uiController;
	
	public GameObject	SendMessageObject;
	public string		SendMessageFunction;

    public MainController MainController;
	
    bool bLock = false;

    /// <summary>
    /// Holds the id of the latest request so the success callback can remove that copilot from
    /// AppUserDataManager's list; each new request overwrites it.
    /// </summary>
    string _CopilotID = null;

	/*
	 * 
	 * 请求 FireCopilot 开
	 */
	public void OnRunNetService (CCFireCopilot vFireObject)
	{
		if (SendMessageObject == null)
		{
            Debug.LogError("[HttpService_GetMyCopilotListItem][loadMyCopilotItemList] SendMessageObject is NUll");
			return ;
		}

		
		// A request is sent only while both flags are false; otherwise the call does nothing.
		if (isLoadRallyItemList == false && bLock == false)
		{
			uiController.showCheckingUI(string.Empty, UIController.kShowCheckingType_Loading, UIController.kShowCheckingButtonType_None, null, string.Empty);

            AppServiceFireCopilotRequest r = new AppServiceFireCopilotRequest();
            r.id = vFireObject.strCopilotID;
            r.pk = vFireObject.strCopilotPk;

            _CopilotID = r.id;

            AppActions.FireCopilot a = new AppActions.FireCopilot(this);
            a.reques = r;
            a.successCallBackFunc = NetworkRequestsSuccess;
            a.failCallBackFunc = NetworkRequestsFail;
            a.run();
		}
	}
	
	void NetworkRequestsSuccess (MyControllerAction action)
	{
		uiController.hideCheckingUI();


        AppServiceFireCopilotRespone respone = action.resultObj as AppServiceFireCopilotRespone;


        MainController.setUserInfo();


         // Needs a CopilotCharacterDialogView component on SendMessageObject; the dialog is closed
         // and its list reloaded, called with false.
         SendMessageObject.GetComponent<CopilotCharacterDialogView>().OnCloseDialogAndReLoadList(false);
         bLock = false;
			AppUserDataManager.curUserCopilotList().delMyCopilotByCopilotId(_CopilotID);
        MainController.setCarInfo();
		
	}
	
	void NetworkRequestsFail (MyControllerAction action)
	{
		uiController.hideCheckingUI();
        AppServiceFireCopilotRespone respone = action.resultObj as AppServiceFireCopilotRespone;
		uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
		
		// The exit handler set above only closes this warning dialog.
		uiController.showCheckingUI(respone._msg,
						UIController.kShowCheckingType_Warning,
						UIController.kShowCheckingButtonType_Ok,
                        new string[] { "Ok" },
                        string.Empty);
                        bLock = false;
	}

	void onRetryActionWhenLoadRallyItemListError ()
	{
	
		uiController.hideCheckingUI();
	}
	
	void onExitActionWhenLoadRallyItemListError ()
	{
	
		uiController.hideCheckingUI();
	}	
	
	void _SendItemListMessageToCreate ()
	{
		object GM = null;
		SendMessageObject.SendMessage(SendMessageFunction, GM);
	}
	
}
