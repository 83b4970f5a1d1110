/*
 * Sends a build-my-car request with the given id, the car key and the current user, showing a
 * loading dialog while it runs. isLock drops further calls until the success or failure callback
 * clears it. On failure, the dialog switches to a warning with the response message if there is
 * one, and its retry and exit buttons both only close it.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;

public class HttpService_BuildMyCar : MonoBehaviour
{
	private bool isLoadRallyItemList = false;

	public UIController uiController;
	
	public GameObject	SendMessageObject;
	public string		SendMessageFunction;

    public bool IsNeedCallBack;

    bool isLock = false;
	
	public void IBuildMyCar (string id,string CarPk) 
	{
         // With IsNeedCallBack set, a missing SendMessageObject stops the request before anything
         // is shown.
         if (IsNeedCallBack && SendMessageObject == null)
         {
             Debug.LogError("[HttpService_BuildMyCar][IBuildMyCar] SendMessageObject is NUll");
             return ;
         }

         // While a request is in flight, later calls do nothing and are not queued.
         if (!isLock)
         {
             uiController.showCheckingUI(string.Empty, UIController.kShowCheckingType_Loading, UIController.kShowCheckingButtonType_None, null, string.Empty);


             AppActions.SendBuildMyCar a = new AppActions.SendBuildMyCar(this);
             AppServiceBuildMyCarRequest r = new AppServiceBuildMyCarRequest();
             r.id = id;
             r.carPk = CarPk;
             r.userId = AppUserDataManager.curUserId;
             a.reques = r;
             a.successCallBackFunc = NetworkRequestsSuccess;
             a.failCallBackFunc = NetworkRequestsFail;
             a.run();
             isLock = true;
         }
	}
	
	void NetworkRequestsSuccess (MyControllerAction action)
	{
		Debug.Log ("[HttpService_BuildMyCar][NetworkRequestsSuccess]");

		uiController.hideCheckingUI();

         if (IsNeedCallBack)
         {
             AppServiceBuildMyCarRespone respone = action.resultObj as AppServiceBuildMyCarRespone;
         }
         isLock = false;
	}
	
	void NetworkRequestsFail (MyControllerAction action)
	{
		Debug.Log ("getRallyItemListActionFail");
		uiController.hideCheckingUI();

        AppServiceBuildMyCarRespone respone = action.resultObj as AppServiceBuildMyCarRespone;
		
		uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
		
	
		// A result that is not an AppServiceBuildMyCarRespone leaves the warning text empty.
		uiController.showCheckingUI(respone != null ? respone._msg : string.Empty, UIController.kShowCheckingType_Warning, UIController.kShowCheckingButtonType_Ok, new string[]{"Ok"}, string.Empty);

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
	
	void _SendItemListMessageToCreate (ArrayList vList)
	{
		object GM = vList;
		SendMessageObject.SendMessage(SendMessageFunction, GM);
	}
	
}
