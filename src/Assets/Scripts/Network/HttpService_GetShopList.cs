/*
 * Supplies the shop's item list to the view on SendMessageObject. loadShopPropItemList either
 * reads AppUserDataManager's rally item list, when isLoadRallyItemList is true, or shows a loading
 * dialog and runs AppActions.GetShopPropList. A non-null list from the server is passed on through
 * SendMessage; on failure a warning shows the server message and its retry handler starts the load
 * again.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;

/// <summary>
/// 商店 道具列表
/// </summary>
public class HttpService_GetShopList : MonoBehaviour
{
    private bool isLoadRallyItemList = false;

	public UIController uiController;
	
	public GameObject SendMessageObject;
	public string SendMessageFunction;
	
	public void loadShopPropItemList ()
	{
        if (SendMessageObject == null)
		{
            Debug.LogError("[HttpService_GetShopList][loadShopPropItemList] SendMessageObject is NUll");
			return ;
		}

        // The memory path sends the user's rally item list instead of a server response, and shows
        // no loading dialog.
        if (isLoadRallyItemList)
        {
			ArrayList vItemList = AppUserDataManager.curUserRallyItemList().getList();
			
			_SendItemListMessageToCreate(vItemList);
        }
        else
        {
            uiController.showCheckingUI(string.Empty,
                            UIController.kShowCheckingType_Loading,
                            UIController.kShowCheckingButtonType_None,
                            null,
                            string.Empty);

          
            AppActions.GetShopPropList a = new AppActions.GetShopPropList(this);
            a.successCallBackFunc = NetWorkActionSuccess;
            a.failCallBackFunc = NetWorkActionFail;
            a.run();
        }
	}
	
	void NetWorkActionSuccess (MyControllerAction action)
	{
        Debug.Log("[HttpService_GetShopList][NetWorkActionSuccess]");
		uiController.hideCheckingUI();

        AppServiceGetShopPropListRespone respone = action.resultObj as AppServiceGetShopPropListRespone;


        ArrayList vItemList = respone.list;

        // When the response list is null only an error is logged, so the view receives nothing,
        // while the loading dialog has already been closed.
        if (vItemList != null)
        {
            _SendItemListMessageToCreate(vItemList);
        }
        else
        {
            Debug.LogError("ItemList is null!!!");
        }
	}
	
	void NetWorkActionFail (MyControllerAction action)
	{
		Debug.Log("[HttpService_GetShopList][NetWorkActionFail]");

        uiController.hideCheckingUI();
        AppServiceGetShopPropListRespone respone = action.resultObj as AppServiceGetShopPropListRespone;
		
		// Retry reruns the whole load, including the flag check; exit only closes the dialog.
		uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
		
        uiController.showCheckingUI(respone._msg,
						UIController.kShowCheckingType_Warning,
						UIController.kShowCheckingButtonType_Ok,
                        new string[] { "Ok" },
                        string.Empty);
	}
	
	void onRetryActionWhenLoadRallyItemListError ()
	{
		uiController.hideCheckingUI();
		loadShopPropItemList();
	}
	
	void onExitActionWhenLoadRallyItemListError ()
	{
		uiController.hideCheckingUI();
	}	
	
    void _SendItemListMessageToCreate(ArrayList vList)
	{
		// Hides any open dialog before delivery, which also covers the memory path that never
		// passes through a callback.
		uiController.hideCheckingUI();

		// The ArrayList goes as the single SendMessage argument, with no wrapper or count, unlike
		// the copilot list.
		object GM = vList;
		SendMessageObject.SendMessage(SendMessageFunction, GM);
	}
	
}
