/*
 * Supplies the player's own copilot list to the view on SendMessageObject, either from client
 * memory or from the server. loadMyCopilotItemList reads AppUserDataManager's list when an earlier
 * server load has succeeded and the caller allows memory reads; otherwise it shows a loading
 * dialog and runs AppActions.GetMyCopilotList. Either way the list is wrapped in a
 * CPackingArraryList with its count and delivered through SendMessage. bLock blocks new server
 * requests while one is outstanding, and the failure dialog's retry handler calls the load again.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;

/// <summary>
/// 我的副驾驶列表
/// </summary>
public class HttpService_GetMyCopilotListItem : MonoBehaviour
{
	/// <summary>
	/// Becomes true only after the server returned a non-null list; until then every call goes to
	/// the server.
	/// </summary>
	private bool isLoadRallyItemList = false;

	public UIController uiController;
	
	public GameObject	SendMessageObject;
	public string		SendMessageFunction;

    bool bLock = false;


	/// <summary>
	/// 服务器请求我的副驾驶列表
	/// </summary>
	/// <param name="isNeedToReadMemory">发送请求时，是否从客户端内存读取数据，若为false则必从服务器读取数据</param>
	public void loadMyCopilotItemList (bool isNeedToReadMemory = true)
	{
        if (SendMessageObject == null)
        {
            Debug.LogError("[HttpService_GetMyCopilotListItem][loadMyCopilotItemList] SendMessageObject is NUll");
            return;
        }

		// Example: after one successful load, loadMyCopilotItemList() reads memory, while
		// loadMyCopilotItemList(false) still requests the server.
		if (isLoadRallyItemList == true && isNeedToReadMemory == true)
		{
			/*客户端内存读取*/

			ArrayList	CopilotList = AppUserDataManager.curUserCopilotList().getList();
			
			_SendItemListMessageToCreate(CopilotList);
		}
		else
		{
            // The lock applies only to the server path; memory reads go through even while a
            // request is pending.
            if (bLock) { return; }

			/*服务器读取*/
               uiController.showCheckingUI(string.Empty,
                                UIController.kShowCheckingType_Loading,
                                UIController.kShowCheckingButtonType_None,
                                null,
                                string.Empty);

               AppActions.GetMyCopilotList a = new AppActions.GetMyCopilotList(this);
               a.successCallBackFunc = NetworkRequestsSuccess;
               a.failCallBackFunc = NetworkRequestsFail;
               a.run();
               bLock = true;

		}
	}
	
	void NetworkRequestsSuccess (MyControllerAction action)
	{
        Debug.Log("[HttpService_GetMyCopilotListItem][NetworkRequestsSuccess]");

        uiController.hideCheckingUI();


        AppServiceGetMyCopilotListRespone respone = action.resultObj as AppServiceGetMyCopilotListRespone;

        ArrayList vItemList = respone.list;

        // A null list is still forwarded, with count 0, so the view learns the load finished; the
        // memory flag stays unset, so the next call asks the server again.
        if (vItemList != null)
        {
            _SendItemListMessageToCreate(vItemList);
            isLoadRallyItemList = true;
        }
        else
        {
            Debug.Log("MyCopilotList is null!!!");
            _SendItemListMessageToCreate(vItemList);
        }
		
        bLock = false;
	}
	
	void NetworkRequestsFail (MyControllerAction action)
	{
        Debug.Log("NetworkRequestsFail");

        uiController.hideCheckingUI();

        AppServiceGetMyCopilotListRespone respone = action.resultObj as AppServiceGetMyCopilotListRespone;

		uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
		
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
		// Retry uses the default argument, so it reads memory if an earlier load had succeeded and
		// otherwise requests the server again.
		loadMyCopilotItemList();
	}
	
	void onExitActionWhenLoadRallyItemListError ()
	{
		uiController.hideCheckingUI();
	}	
	


    /// <summary>
    /// Wraps the list and its count in one object because SendMessage passes a single argument; a
    /// null list gets count 0.
    /// </summary>
    void _SendItemListMessageToCreate(ArrayList vList)
    {
        object GM = null; 
        CPackingArraryList	PackingArraryList = new CPackingArraryList();
        PackingArraryList.AryList = vList;

        if (vList != null)
        {
            PackingArraryList.ListsCount = vList.Count;
        }
        else
        {
            PackingArraryList.ListsCount = 0;
        }

        GM = PackingArraryList;
        SendMessageObject.SendMessage(SendMessageFunction, GM);
    }
	
}
