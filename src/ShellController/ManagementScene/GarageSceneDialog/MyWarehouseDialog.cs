/*
 * Shows one car part from the shop in a warehouse dialog and can ask the server to build a car
 * from it. InitDialog takes the MyCarPartShopModel passed as an object and fills the name,
 * progress, stats, note and star row from lookups on its car PK, plus the build price when a price
 * sprite exists. Closing recovers the stars and closes the dialog through
 * BaseStackSequences_Controller; the combination action first forwards the model to
 * SendMessageObject. IBuildMyCar sends a SendBuildMyCar request and reports a shortage of gold or
 * gem through the checking dialog.
 */
using UnityEngine;
using AppServices;
using static AppActions;

public class MyWarehouseDialog : BaseWareHouseDialog
{
    public MainController mainController;
    public UILabel Name;
    public UILabel Number;
    public UILabel Speed;
    public UILabel Attack;
    public UILabel HP;
    public UILabel Oil;
    public UILabel Note;
    public UISprite CarPk;
    public float StarGridScale = 1f;
    public HttpService_BuildMyCar HttpService_BuildMyCar;
    public UIController uiController;
    public GameObject SendMessageObject;
    public string SendMessageFunction;
    public UILabel PriceLabel;
    public UILabel Price;
    public Vector3 PriceSpriceVector3;
    public UISprite PriceSprice;
    [HideInInspector]
    public UILabel mItemProgressLable;
    private string CarPK = string.Empty;
    private string ItemID = string.Empty;
    private MyCarPartShopModel _Model;
    public void InitDialog(object vObject)
    {
        _Model = new MyCarPartShopModel();
        _Model = null;
        // The argument must be a MyCarPartShopModel; any other type throws InvalidCastException at
        // this cast.
        _Model = (MyCarPartShopModel)vObject;
        CarPK = _Model.carPk;
        // The car sprite is set before the WareHouseMessageCenter check, so when that is missing
        // only the sprite is filled.
        this._baseFunction_SetSpriteName(ref this.CarPk, _Model.carPk, true);
        if (this.WareHouseMessageCenter == null)
        {
            Debug.LogError("WareHouseMessageCenter is Null");
            return;
        }
        this._baseFunction_SetLabelText(ref Name, this.GetCarNameByUserCarPK(_Model.carPk));
        this._baseFunction_SetLabelText(ref Number, this.GetCurrentProgressByModel(_Model, false));
        this._baseFunction_SetLabelText(ref Speed, this.GetCarSpeedByUserCarPk(_Model.carPk).ToString());
        this._baseFunction_SetLabelText(ref Attack, this.GetCarAttackByUserCarPk(_Model.carPk).ToString());
        this._baseFunction_SetLabelText(ref HP, this.GetCarHpByUserCarPk(_Model.carPk).ToString());
        this._baseFunction_SetLabelText(ref Oil, this.GetCarOilByUserCarPk(_Model.carPk).ToString());
        this._baseFunction_SetLabelText(ref Note, _Model.note);
        // The star count is the car's rank; a rank of 0 makes ShowStar log and draw no stars.
        ShowStar(this.GetCarRankByUserCarPk(_Model.carPk), StarGridScale);
        // The price block is filled only when a price sprite is assigned. The temporary BaseItem
        // is created only to call its layout method on the price label and sprite, with 10f as the
        // last argument.
        if (this.PriceSprice != null)
        {
            this._baseFunction_SetLabelText(ref this.PriceLabel, XMLTools.ReadItemText("MenuSceneStr/BuildCarSpend"));
            this.ReSetSpritePos(ref this.PriceSprice, this.PriceSpriceVector3);
            this.SetPriceSprite(ref this.Price, ref this.PriceSprice, this._Model);
            BaseItem TempBaseItem = new BaseItem();
            TempBaseItem.DynamicPosForLabelAndSprite(ref this.Price,ref this.PriceSprice, 10f);
        }
    }
    private void OnCloseDialog()
    {
        DataRecovery();
        BaseStackSequences_Controller.DoCloseObjectStatic(true);
    }
    private void OnCombinationDialog()
    {
        object TempObject = _Model;
        // The receiver is made active before the model is sent to it. The dialog then clears its
        // stars and closes the same way as OnCloseDialog.
        if(!SendMessageObject.gameObject.activeSelf)
        {
            SendMessageObject.SetActive(true);
        }
        SendMessageObject.SendMessage(SendMessageFunction,TempObject);
        DataRecovery();
        BaseStackSequences_Controller.DoCloseObjectStatic(true);
    }

    public void IBuildMyCar(string id, string CarPk)
    {
        uiController.showCheckingUI(string.Empty, 1, 2);
        SendBuildMyCar mSendAction = new SendBuildMyCar(this);
        // 代入请求內容
        AppServiceBuildMyCarRequest req = new AppServiceBuildMyCarRequest();

        // The request carries the part id, the car PK and the current user id; the checking dialog
        // stays up until a callback handles it.
        req.id = id;
        req.carPk = CarPk;
        req.userId = AppUserDataManager.curUserId;
        //代入请求內容 end
        mSendAction.reques = req;
        mSendAction.successCallBackFunc = NetworkRequestsSuccess;
        mSendAction.failCallBackFunc = NetworkRequestsFail;
        mSendAction.run();
    }

    private void NetworkRequestsSuccess(MyControllerAction action)
    {
        AppServiceBuildMyCarRespone HttpResultInfo = action.resultObj as AppServiceBuildMyCarRespone;
        var model = new BuyShopCopilotItem();
        // "no_gold" or "no_gem" is shown in the checking dialog with retry and exit buttons that
        // only close it. Any other non-empty action changes nothing here.
        if (HttpResultInfo.action != null && HttpResultInfo.action != string.Empty)
        {
            if (HttpResultInfo.action == "no_gold" || HttpResultInfo.action == "no_gem")
            {
                uiController.retryCheckingBtnActionEvent = onRetryActionNoGold;
                uiController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
                uiController.showCheckingUI(HttpResultInfo.action, 3, 2);
            }
        }
        else
        {
            // An empty or null action counts as success and closes the checking dialog.
            Debug.Log("[HttpService_BuildMyCar][NetworkRequestsSuccess]");
            uiController.hideCheckingUI();
            uiController.hideCheckingUI();
        }
    }

    private void NetworkRequestsFail(MyControllerAction action)
    {
        Debug.Log("getRallyItemListActionFail");
        uiController.hideCheckingUI();
        AppServiceBuildMyCarRespone json = action.resultObj as AppServiceBuildMyCarRespone;
        // Failure shows the server's message; retry and exit only close it and send no new
        // request.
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
}
