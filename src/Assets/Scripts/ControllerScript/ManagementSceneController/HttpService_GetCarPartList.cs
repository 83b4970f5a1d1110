/*
 * Loads the signed-in user's car-part list once and notifies a receiver by method name.
 * loadCarPartItemList sends a GetMyCarPartsList request while the checking dialog is shown; after
 * an earlier success it skips the network and only posts the callback. Success sets the loaded
 * flag and, when IsNeedCallBack is set, calls SendMessageFunction on SendMessageObject with no
 * argument. Failure clears the flag and shows the server message with a retry button that runs the
 * load again. Callers such as BaseManagementPanel fill SendMessageObject and SendMessageFunction
 * before calling.
 */
using UnityEngine;
using static AppActions;

/********************************************************************************
* Data:03.09.2015                                                               *
* Description:帐户设置界面的列表控制按钮，刚进入管理界面的时候需要通过数据库来   *
*读取存储在列表中并通过网络服务检测连接后刷新界面				                     *
/*******************************************************************************/
public class HttpService_GetCarPartList : MonoBehaviour
{

    public UIController uiController;
    public GameObject SendMessageObject;
    public string SendMessageFunction;
    /// <summary>
    /// Set on the first successful request and cleared on failure; while it is true, loads make no
    /// network call.
    /// </summary>
    private bool isLoadRallyItemList;
    private bool isLock;
    public bool IsNeedCallBack;
    /********************************************************************************
    * Method:loadCarPartItemList                                                    *
    * Date:03.04.2015                                                                 *
    * Description:获取配件列表                                                         *
    /*******************************************************************************/
    public void loadCarPartItemList()
    {
        // A receiver is only required when a callback will be sent. With IsNeedCallBack false, the
        // request still runs and only the loaded flag changes.
        if(IsNeedCallBack && SendMessageObject == null)
        {
            Debug.LogError("[HttpService_BuyShopCopilot][loadMyCopilotItemList] SendMessageObject is NUll");
            return;
        }
        if (isLoadRallyItemList)
        {
            if(IsNeedCallBack)
            {
                _SendItemListMessageToCreate();
            }
        }
        else
        {
            // The checking dialog stays up until one of the network callbacks hides it.
            uiController.showCheckingUI(string.Empty,1,2);
            AppServiceGetMyCarPartsListRequest Tempreq = new AppServiceGetMyCarPartsListRequest();  // 代入请求內容
            // The request is scoped to the current user id held by AppUserDataManager.
            Tempreq.userId = AppUserDataManager.curUserId;
            GetMyCarPartsList mSendRallyItemListAction = new GetMyCarPartsList(this);  // 发送请求
            mSendRallyItemListAction.request = Tempreq;
            mSendRallyItemListAction.successCallBackFunc = NetworkRequestsSuccess;
            mSendRallyItemListAction.failCallBackFunc = NetworkRequestsFail;
            mSendRallyItemListAction.run();
        }
    }
    #region NetWork Message
    private void NetworkRequestsSuccess(MyControllerAction action)
    {
        Debug.Log("[HttpService_GetCarPartList][NetworkRequestsSuccess]");
        uiController.hideCheckingUI();
        isLoadRallyItemList = true;
        if (IsNeedCallBack)
        {
            AppServiceGetMyCarPartsListRespone HttpResultInfo = action.resultObj as AppServiceGetMyCarPartsListRespone;
            _SendItemListMessageToCreate();
        }
    }

    private void NetworkRequestsFail(MyControllerAction action)
    {
        Debug.Log("[HttpService_GetCarPartList][NetworkRequestsFail]");
        uiController.hideCheckingUI();
        AppServiceGetMyCarPartsListRespone json = action.resultObj as AppServiceGetMyCarPartsListRespone;
        isLoadRallyItemList = false;
        // Retry hides the dialog and calls loadCarPartItemList again. Because the flag is now
        // false, that sends a new request, so the user can keep retrying until one succeeds.
        uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
        uiController.showCheckingUI(json._msg, 3, 1, new string[] { "Ok" });
    }

    private void onRetryActionWhenLoadRallyItemListError()
    {
        uiController.hideCheckingUI();
        loadCarPartItemList();
    }
    private void onExitActionWhenLoadRallyItemListError()
    {
        uiController.hideCheckingUI();
        loadCarPartItemList();
    }
    private void onRetryActionNoGold()
    {
        uiController.hideCheckingUI();
    }
    #endregion


    /// <summary>
    /// 向个人管理中心的其他脚本发起消息，if 不再发起此次循环重复获取Sprite的时候
    /// </summary>
    private void _SendItemListMessageToCreate(object objectValue)
    {
        // Same as the parameterless form below, but objectValue is passed to the receiver method
        // as its argument.
        uiController.hideCheckingUI();
        SendMessageObject.SendMessage(SendMessageFunction, objectValue);
    }
    /// <summary>
    /// 向个人管理中心的其他脚本发起消息，if 不再发起此次循环重复获取Sprite的时候
    /// </summary>
    private void _SendItemListMessageToCreate()
    {
        // No payload is passed; the receiver only gets the call by name.
        uiController.hideCheckingUI();
        SendMessageObject.SendMessage(SendMessageFunction);
    }
}
