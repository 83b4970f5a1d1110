/*
 * Fetches the full car-part shop list once per component and caches it in mCarPartShopList.
 * loadCarPartShopItemList refuses to run while the cache holds entries, so callers check
 * IsCarPartShopListNull and read the cache once it is filled. On success the response list is
 * wrapped in a new CCarPartShopList and stored only if the cache is still empty. When
 * IsNeedCallBack is set, that list is also sent as the argument of SendMessageFunction on
 * SendMessageObject. On failure the server message is shown with retry and exit buttons, and both
 * only close the dialog.
 */
using UnityEngine;
using static AppActions;
using AppServices;

public class HttpService_GetCarPartShopList : MonoBehaviour
{

    #region RallyItemlist
    public UIController uiController;
    public GameObject SendMessageObject;
    public string SendMessageFunction;
    [HideInInspector]
    public CCarPartShopList mCarPartShopList = new CCarPartShopList();
    public bool IsNeedCallBack;
    private bool isLoadRallyItemList;
    #endregion
    #region RallyItemList
    /// <summary>
    /// 获取配件商店全部的列表
    /// </summary>
    public void loadCarPartShopItemList()
    {
        // A filled cache short-circuits the call, so there is no request and no callback. For
        // example, after a response with 12 items ListCount is 12, and every later call just logs
        // and returns.
        if (mCarPartShopList.ListCount != 0)
        {
            Debug.LogError("[HttpService_GetCarPartShopList][loadCarPartShopItemList] mCarPartShopList not null,U can read mCarPartShopList"); 
            return;
        }
        if (IsNeedCallBack && SendMessageObject == null)
        {
            Debug.LogError("[HttpService_GetCarPartShopList][loadMyCopilotItemList] SendMessageObject is NUll");
            return;
        }
        uiController.showCheckingUI(string.Empty, 1, 2);
        AppServiceGetAllCarPartsShopListRequest Tempreq = new AppServiceGetAllCarPartsShopListRequest(); // 代入请求內容
        Tempreq.userId = AppUserDataManager.curUserId;
        GetMyCarPartsShopList mSendRallyItemListAction = new GetMyCarPartsShopList(this); // 发送请求
        mSendRallyItemListAction.request = Tempreq;
        mSendRallyItemListAction.successCallBackFunc = NetworkRequestsSuccess;
        mSendRallyItemListAction.failCallBackFunc = NetworkRequestsFail;
        mSendRallyItemListAction.run();
    }
    public bool IsCarPartShopListNull()
    {
        // Empty means ListCount is 0, which also holds when the server returned an empty list;
        // such a result is fetched again on the next load.
        return mCarPartShopList.ListCount == 0 ? true : false;
    }
    #region NetWork Message
    private void NetworkRequestsSuccess(MyControllerAction action)
    {
        Debug.Log("[HttpService_GetCarPartShopList][NetworkRequestsSuccess]");
        uiController.hideCheckingUI();
        AppServiceGetMyCarPartsShopListRespone HttpResultInfo = action.resultObj as AppServiceGetMyCarPartsShopListRespone;
        CCarPartShopList TempCarPartShopList = new CCarPartShopList();
        TempCarPartShopList.ListCount = HttpResultInfo.list.Count;
        TempCarPartShopList.ListMyCarPartShopModel = HttpResultInfo.list;
        // Only an empty cache is replaced. The receiver below always gets the list built from this
        // response, whether or not it was cached.
        if (mCarPartShopList.ListCount == 0)
        {
            mCarPartShopList = TempCarPartShopList;
        }
        object MessageObject = TempCarPartShopList;

       
        if(IsNeedCallBack)
        {

            _SendItemListMessageToCreate(MessageObject);
        }
    }

    private void NetworkRequestsFail(MyControllerAction action)
    {
        Debug.Log("[HttpService_GetCarPartShopList][NetworkRequestsFail]");
        uiController.hideCheckingUI();
        AppServiceGetMyCarPartsShopListRespone json = action.resultObj as AppServiceGetMyCarPartsShopListRespone;
        // Unlike the part-list service, retry here does not resend the request; both buttons only
        // hide the dialog.
        uiController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
        uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
        uiController.showCheckingUI(json._msg, 3, 2);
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
    #endregion
    #endregion
    /// <summary>
    /// 向个人管理中心的其他脚本发起消息，if 不再发起此次循环重复获取Sprite的时候
    /// </summary>
    private void _SendItemListMessageToCreate(object objectValue)
    {
        uiController.hideCheckingUI();
        SendMessageObject.SendMessage(SendMessageFunction, objectValue);
    }
}
