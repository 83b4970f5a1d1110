/*
 * Offers the player a way to continue a race: spending an owned fuel item, or buying fuel or
 * healing with gems, all under a countdown bar. checkIsCanShowUserUseContinueItem tells whether an
 * offer is affordable, and show fills the panel and stores the click and timeout callbacks. A tap
 * on an item offer uses it at once. A tap on a gem offer stops the countdown and sends a purchase
 * request for the current game mode, and the click callback runs only if the reply carries a code
 * matching an md5 of local values. A timeout, or Exit after an error, runs the finish callback and
 * hides the panel.
 */
using UnityEngine;

public class MyUIGameUserContinueItemController : MonoBehaviour
{

    public MyUI mUI;

    public UISprite topTitle;
    public UISprite bg;
    public UISlider timeProgress;
    public UISprite icon;
    public UISprite ownGemOrItemIcon;
    public UILabel ownGemOrItemCount;
    public GameObject needGemOrItemIconPoivt;
    public UISprite needGemOrItemIcon;
    public UILabel needGemOrItemCount;

    public MyTools.btnActionDelegate onItemOnClickEvent;
    public MyTools.MyDelegateVoidVoid onTimeProgressFinish2DoEvent;

    private GameInfo.GoodsType itemTpye = GameInfo.GoodsType.None;
    private MyGameUserContinueItemTpye cItemType = MyGameUserContinueItemTpye.None;
    /// <summary>
    /// The kinds of offer: an owned fuel item, or a gem purchase of healing or of fuel.
    /// </summary>
    public enum MyGameUserContinueItemTpye
    {
        None,
        GemHeal,
        PropAddgasoline,
        GemAddgasoline,
    }
    /// <summary>
    /// Records which of the four purchase requests was sent last;
    /// getFillByGemActionSuccessToCheckCode picks its check-string prefix from it.
    /// </summary>
    private GetContinueActionMode gMode;
    private enum GetContinueActionMode
    {
        PkOill,
        PkHp,
        RallyOill,
        RallyHp,
    }

    private float fCountDownTime = 0;
    private bool bCountDown = false;
    private float fShowTime=3;
    /// <summary>
    /// The gem cost of the current offer. show takes it from the cost table, and it is sent with
    /// the request and used in the check string.
    /// </summary>
    private int needGem;

    /// <summary>
    /// Set while a purchase request is pending, so repeated taps or retries send no second request.
    /// </summary>
    private bool isOnGet = false;
    /// <summary>
    /// One-based count of continues, sent as buyNum and used to index the cost tables.
    /// </summary>
    private int userUsedTime = 1;

    /// <summary>
    /// The cost tables are indexed by useTime - 1, and a useTime past a table's length is refused.
    /// With a three-entry fuel table, useTime 2 reads entry 1 and useTime 4 returns false. An empty
    /// table refuses every positive useTime before the modulo is reached, and unknown types return
    /// false.
    /// </summary>
    public bool checkIsCanShowUserUseContinueItem(MyGameUserContinueItemTpye type,int useTime=1)
    {
        int gemOillLen = GameInfo.userUseContinueAddOilItemNeedGemNo.Length;
        int hpLen = GameInfo.userUseContinueHealItemNeedGemNo.Length;
        int userGemNum = AppUserDataManager.curUserDataInfo().userModel.gem;
        // A negative count is treated as the first use.
        if (useTime<0)
        {
            useTime = 1;
        }

        if (type == MyGameUserContinueItemTpye.PropAddgasoline)
        {
            // The fuel item offer needs only the item to be in the rally item list; gems are not
            // checked.
            if (AppUserDataManager.curUserRallyItemList().checkItemInList(GameInfo.GoodsType.ItemAddgasoline))
            {
                return true;
            }
            return false;
        }
        else if (type == MyGameUserContinueItemTpye.GemAddgasoline)
        {
            if (useTime > gemOillLen)
            {
                return false;
            }
            else if (userGemNum < GameInfo.userUseContinueAddOilItemNeedGemNo[(useTime-1)%gemOillLen])
            {
                return false;
            }
            return true;
        }
        else if(type == MyGameUserContinueItemTpye.GemHeal)
        {
            if (useTime > hpLen)
            {
                return false;
            }
            else if (userGemNum < GameInfo.userUseContinueHealItemNeedGemNo[(useTime - 1) % hpLen])
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Lays out the panel for the offer type, starts the countdown from a full bar over sTime
    /// seconds and activates the panel. A None type leaves the panel as it was but still stores
    /// both callbacks.
    /// </summary>
    public void show(MyGameUserContinueItemTpye type,float sTime, MyTools.btnActionDelegate clickFunc, MyTools.MyDelegateVoidVoid finishFunc,int useTime=1)
    {
        // Reset to None so that gem offers leave it None; onLeftItemOnClick uses it to tell an
        // item offer from a gem offer.
        itemTpye = GameInfo.GoodsType.None;
        cItemType = type;
        int gemOillLen = GameInfo.userUseContinueAddOilItemNeedGemNo.Length;
        int hpLen = GameInfo.userUseContinueHealItemNeedGemNo.Length;
        int userGemNum = AppUserDataManager.curUserDataInfo().userModel.gem;
        if (useTime<0)
        {
            useTime = 1;
        }
        userUsedTime = useTime;
        if (type == MyGameUserContinueItemTpye.PropAddgasoline)
        {
            itemTpye = GameInfo.GoodsType.ItemAddgasoline;

            topTitle.spriteName = "OT_CN_keepgo";
            topTitle.MakePixelPerfect();

            ownGemOrItemIcon.spriteName = getIconSpriteNameByType(GameInfo.GoodsType.ItemAddgasoline);
            icon.spriteName = getIconSpriteNameByType(GameInfo.GoodsType.ItemAddgasoline);
            ownGemOrItemIcon.MakePixelPerfect();
            ownGemOrItemIcon.transform.localScale = new Vector3(50, 50, 1);
            icon.MakePixelPerfect();

            int num = 0;
            // Items are looked up by the same string used as the sprite name, and a missing entry
            // shows a count of 0.
            UserPropListItemModel komModel = AppUserDataManager.curUserRallyItemList().getItemByPk(getIconSpriteNameByType(GameInfo.GoodsType.ItemAddgasoline));
            if (komModel != null)
            {
                num = komModel.num;
            }
            ownGemOrItemCount.text = num.ToString();

            // The item offer has no cost row, so its background is shorter (184) and its bar sits
            // higher (-83) than for gem offers (216 and -116).
            bg.transform.localScale = new Vector3(bg.transform.localScale.x, 184, bg.transform.localScale.z);
            timeProgress.transform.localPosition = new Vector3(timeProgress.transform.localPosition.x, -83, timeProgress.transform.localPosition.z);
            needGemOrItemIconPoivt.gameObject.SetActive(false);
            needGemOrItemCount.gameObject.SetActive(false);
            
            setCountDownParam(true, sTime, 0, 1);
            this.gameObject.SetActive(true);
        }
        else if (type == MyGameUserContinueItemTpye.GemAddgasoline)
        {
            // Unlike the check, this does not refuse a count past the table length but wraps it,
            // so with three entries useTime 5 reads entry 1.
            needGem = GameInfo.userUseContinueAddOilItemNeedGemNo[(useTime - 1) % gemOillLen];

            topTitle.spriteName = "OT_CN_keepgo";
            topTitle.MakePixelPerfect();

            ownGemOrItemIcon.spriteName = "icon_diamond";
            icon.spriteName = "fuel_diamond";
            ownGemOrItemIcon.MakePixelPerfect();
            icon.MakePixelPerfect();

            ownGemOrItemCount.text = userGemNum.ToString();

            bg.transform.localScale = new Vector3(bg.transform.localScale.x, 216, bg.transform.localScale.z);
            timeProgress.transform.localPosition = new Vector3(timeProgress.transform.localPosition.x, -116, timeProgress.transform.localPosition.z);
            needGemOrItemIconPoivt.gameObject.SetActive(true);
            needGemOrItemCount.text = needGem.ToString();
            needGemOrItemCount.gameObject.SetActive(true);
            setCountDownParam(true, sTime, 0, 1);
            this.gameObject.SetActive(true);
        }
        else if (type == MyGameUserContinueItemTpye.GemHeal)
        {
            needGem = GameInfo.userUseContinueHealItemNeedGemNo[(useTime - 1) % hpLen];

            topTitle.spriteName = "OT_CN_heal";
            topTitle.MakePixelPerfect();

            ownGemOrItemIcon.spriteName = "icon_diamond";
            icon.spriteName = "healbox";
            ownGemOrItemIcon.MakePixelPerfect();
            icon.MakePixelPerfect();

            ownGemOrItemCount.text = userGemNum.ToString();

            bg.transform.localScale = new Vector3(bg.transform.localScale.x, 216, bg.transform.localScale.z);
            timeProgress.transform.localPosition = new Vector3(timeProgress.transform.localPosition.x, -116, timeProgress.transform.localPosition.z);
            needGemOrItemIconPoivt.gameObject.SetActive(true);
            needGemOrItemCount.text = needGem.ToString();
            needGemOrItemCount.gameObject.SetActive(true);
            setCountDownParam(true, sTime, 0, 1);
            this.gameObject.SetActive(true);
        }
        // Stored after the branches, so they replace any callbacks left from an earlier offer.
        onItemOnClickEvent = clickFunc;
        onTimeProgressFinish2DoEvent = finishFunc;
    }

    void LateUpdate()
    {
        // Frames with no elapsed time, such as when the time scale is 0, leave the countdown
        // untouched.
        if (Time.deltaTime == 0) { return; }
        countDownToSetTimeProgress();
    }

    /// <summary>
    /// Sets the countdown state and puts the bar directly at tpValue, where 1 is full and 0 is
    /// empty.
    /// </summary>
    private void setCountDownParam(bool isCountDown, float showTime, float countDownTime, float tpValue)
    {
        bCountDown = isCountDown;
        fCountDownTime = countDownTime;
        fShowTime = showTime;
        timeProgress.sliderValue = tpValue;
    }

    private void countDownToSetTimeProgress()
    {
        if (!bCountDown)
        {
            return;
        }
        fCountDownTime += Time.deltaTime;
        // The bar loses deltaTime / fShowTime each frame, so it empties over fShowTime seconds;
        // with 3 seconds at 60 frames a second that is about 0.0056 per frame. With a show time of
        // 0, the finish runs on the first counted frame.
        float sh = 1 / (fShowTime / Time.deltaTime);
        timeProgress.sliderValue -= sh;
        if (fCountDownTime >= fShowTime)
        {
            onTimeProgressFinish2Do();
        }
    }

    /// <summary>
    /// Unknown types map to an empty string. The name also serves as the item key in show.
    /// </summary>
    private string getIconSpriteNameByType(GameInfo.GoodsType t)
    {
        string s = string.Empty;
        switch (t)
        {
            case GameInfo.GoodsType.ProtectShield:
                s = "itemShiled";
                break;
            case GameInfo.GoodsType.ItemStartboots:
                s = "itemStartboots";
                break;
            case GameInfo.GoodsType.ItemAddgasoline:
                s = "itemAddgasoline";
                break;
            default:
                s = string.Empty;
                break;
        }
        return s;
    }

    /// <summary>
    /// Clears the finish callback so that it fires only once. The click callback is left for the
    /// click and success handlers to clear.
    /// </summary>
    public void hide()
    {
        this.gameObject.SetActive(false);
        setCountDownParam(false, 0, 0, 0);
        onTimeProgressFinish2DoEvent = null;
    }

    private void onTimeProgressFinish2Do()
    {
        // The callback is called before hide, because hide clears it.
        if (onTimeProgressFinish2DoEvent != null)
        {
            onTimeProgressFinish2DoEvent();
        }
        hide();
    }

    /// <summary>
    /// An item offer is used without a server call: setItemNumByType is called with its type and 1,
    /// the panel hides and the click callback runs once. A gem offer stops the countdown so it
    /// cannot expire while the purchase is pending, then sends the request for the current mode;
    /// other modes send nothing.
    /// </summary>
    private void onLeftItemOnClick(GameObject obj)
    {
        if (itemTpye != GameInfo.GoodsType.None)
        {
            AppUserDataManager.curUserRallyItemList().setItemNumByType(itemTpye, 1);
            hide();
            if (onItemOnClickEvent != null)
            {
                onItemOnClickEvent();
                onItemOnClickEvent = null;
            }
            return;
        }
        bCountDown = false;
        switch (GameInfo.curGameModeType)
        {
            case GameInfo.GameModeType.Race:
                rallyGet();
                break;
            case GameInfo.GameModeType.Compitition:
                pkGet();
                break;
        }

    }

    private void pkGet()
    {
        // The fuel item offer matches neither case, so nothing is sent. gMode is set even when the
        // request method returns early because another request is pending.
        switch (cItemType)
        {
            case MyGameUserContinueItemTpye.GemAddgasoline:
                getPkFillOillByGemAction(userUsedTime.ToString(), needGem.ToString());
                gMode = GetContinueActionMode.PkOill;
                break;
            case MyGameUserContinueItemTpye.GemHeal:
                getPkFillHPByGemAction(userUsedTime.ToString(), needGem.ToString());
                gMode = GetContinueActionMode.PkHp;
                break;
        }
    }

    private void getPkFillHPByGemAction(string mBuyNum, string mGem)
    {
        if (isOnGet)
        {
            return;
        }
        isOnGet = true;
        // The Buy alert box, with empty text, stays up until the success or fail handler hides it.
        mUI.showAlertBox(string.Empty, MyUIAlertController.MyUIAlertBoxType.Buy);

        AppServiceGetPkFillHPByGemRequest req = new AppServiceGetPkFillHPByGemRequest();
        // Competition requests name the match, while the rally requests below name the rally
        // group.
        req.matchId = AppGameDataManager.getGameDataModel().curCompititionModeMatchId.ToString();
        req.buyNum = mBuyNum;
        req.gem = mGem;

        AppActions.GetPkFillHPByGem ac = new AppActions.GetPkFillHPByGem(this);
        ac.request = req;
        // All four requests share the success and fail handlers, and gMode tells the success
        // handler which request answered.
        ac.successCallBackFunc = getFillByGemActionSuccess;
        ac.failCallBackFunc = getFillByGemActionFail;
        ac.run();
    }

    private void getPkFillOillByGemAction(string mBuyNum, string mGem)
    {
        if (isOnGet)
        {
            return;
        }
        isOnGet = true;
        mUI.showAlertBox(string.Empty, MyUIAlertController.MyUIAlertBoxType.Buy);

        AppServiceGetPkFillOillByGemRequest req = new AppServiceGetPkFillOillByGemRequest();
        req.matchId = AppGameDataManager.getGameDataModel().curCompititionModeMatchId.ToString();
        req.buyNum = mBuyNum;
        req.gem = mGem;

        AppActions.GetPkFillOillByGem ac = new AppActions.GetPkFillOillByGem(this);
        ac.request = req;
        ac.successCallBackFunc = getFillByGemActionSuccess;
        ac.failCallBackFunc = getFillByGemActionFail;
        ac.run();
    }

    private void getRallyFillHPByGemAction(string mBuyNum,string mGem)
    {
        if (isOnGet)
        {
            return;
        }
        isOnGet = true;
        mUI.showAlertBox(string.Empty, MyUIAlertController.MyUIAlertBoxType.Buy);

        AppServiceGetRallyFillHPByGemRequest req = new AppServiceGetRallyFillHPByGemRequest();
        req.groupId = AppGameDataManager.getGameDataModel().curRallyModeRallyGroupId;
        req.buyNum = mBuyNum;
        req.gem = mGem;

        AppActions.GetRallyFillHPByGem ac = new AppActions.GetRallyFillHPByGem(this);
        ac.request = req;
        ac.successCallBackFunc = getFillByGemActionSuccess;
        ac.failCallBackFunc = getFillByGemActionFail;
        ac.run();
    }

    private void getRallyFillOillByGemAction(string mBuyNum, string mGem)
    {
        if (isOnGet)
        {
            return;
        }
        isOnGet = true;
        mUI.showAlertBox(string.Empty, MyUIAlertController.MyUIAlertBoxType.Buy);

        AppServiceGetRallyFillOillByGemRequest req = new AppServiceGetRallyFillOillByGemRequest();
        req.groupId = AppGameDataManager.getGameDataModel().curRallyModeRallyGroupId;
        req.buyNum = mBuyNum;
        req.gem = mGem;

        AppActions.GetRallyFillOillByGem ac = new AppActions.GetRallyFillOillByGem(this);
        ac.request = req;
        ac.successCallBackFunc = getFillByGemActionSuccess;
        ac.failCallBackFunc = getFillByGemActionFail;
        ac.run();
    }

    /// <summary>
    /// The reply is accepted only when its mcode matches the local check; the panel then hides and
    /// the click callback runs once. A mismatch shows a warning with Retry and Exit wired to the
    /// handlers below, and the countdown stays stopped.
    /// </summary>
    private void getFillByGemActionSuccess(MyControllerAction aciton)
    {
        isOnGet = false;
        mUI.hideAlertBox();

        AppServiceGetGameFillEnergyByGemRespone res = aciton.resultObj as AppServiceGetGameFillEnergyByGemRespone;
        if (getFillByGemActionSuccessToCheckCode(res.mcode))
        {
            hide();
            if (onItemOnClickEvent != null)
            {
                onItemOnClickEvent();
                onItemOnClickEvent = null;
            }
        }
        else
        {
            mUI.alertBoxRetryBtnActionEvent = onRetryActionWhenGetFillByGemActionError;
            mUI.alertBoxExitBtnActionEvent = onExitActionWhenGetFillByGemActionError;
            mUI.showAlertBox("mcode error!!!" + res.buyNum + "___" + userUsedTime + res.gem + "___" + needGem, MyUIAlertController.MyUIAlertBoxType.Warn, MyUIAlertController.MyUIAlertBoxBtnType.RetryAndExit, new string[] { "Retry", "Exit" });
        }
    }

    /// <summary>
    /// Builds a string from a mode prefix, the user id, the rally group or match id, the use count
    /// and the gem cost, joined with no separators, and compares its md5 with the code. For
    /// RallyOill with userUsedTime 2 and needGem 30, the string is rally_oill_ + userId + rid + 2 +
    /// 30. A null or empty code never matches.
    /// </summary>
    private bool getFillByGemActionSuccessToCheckCode(string checkCode)
    {
        string userId = AppUserDataManager.curUserDataInfo().userId;
        string rid = AppGameDataManager.getGameDataModel().curRallyModeRallyGroupId;
        string pkroomId = AppGameDataManager.getGameDataModel().curCompititionModeMatchId.ToString();

        //userId+rid+buyoilnum+oilneedgem

        string localCheckId = string.Empty;
        switch (gMode)
        {
            case GetContinueActionMode.RallyOill:
                localCheckId = ("rally_oill_" + userId + rid + userUsedTime.ToString() + needGem.ToString());
                break;
            case GetContinueActionMode.RallyHp:
                localCheckId = "rally_hp_" + userId + rid + userUsedTime.ToString() + needGem.ToString();
                break;
            case GetContinueActionMode.PkOill:
                localCheckId = "pkmatch_oill_" + userId + pkroomId + userUsedTime.ToString() + needGem.ToString();
                break;
            case GetContinueActionMode.PkHp:
                localCheckId = "pkmatch_hp_" + userId + pkroomId + userUsedTime.ToString() + needGem.ToString();
                break;
        }

        if (checkCode != null && checkCode != string.Empty && checkCode == AppService.md5(localCheckId))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Any failed request offers the same Retry and Exit choice, showing the server's message.
    /// </summary>
    private void getFillByGemActionFail(MyControllerAction aciton)
    {
        isOnGet = false;
        mUI.hideAlertBox();
        AppServiceGetGameFillEnergyByGemRespone res = aciton.resultObj as AppServiceGetGameFillEnergyByGemRespone;
        mUI.alertBoxRetryBtnActionEvent = onRetryActionWhenGetFillByGemActionError;
        mUI.alertBoxExitBtnActionEvent = onExitActionWhenGetFillByGemActionError;
        mUI.showAlertBox(res._msg, MyUIAlertController.MyUIAlertBoxType.Warn, MyUIAlertController.MyUIAlertBoxBtnType.RetryAndExit, new string[] { "Retry", "Exit" });
    }

    /// <summary>
    /// Retry resends the request for the same offer, mode, count and cost.
    /// </summary>
    private void onRetryActionWhenGetFillByGemActionError()
    {
        mUI.hideAlertBox();
        switch (GameInfo.curGameModeType)
        {
            case GameInfo.GameModeType.Race:
                rallyGet();
                break;
            case GameInfo.GameModeType.Compitition:
                pkGet();
                break;
        }
        
    }

    private void rallyGet()
    {

        switch (cItemType)
        {
            case MyGameUserContinueItemTpye.GemAddgasoline:
                getRallyFillOillByGemAction(userUsedTime.ToString(), needGem.ToString());
                gMode = GetContinueActionMode.RallyOill;
                break;
            case MyGameUserContinueItemTpye.GemHeal:
                getRallyFillHPByGemAction(userUsedTime.ToString(), needGem.ToString());
                gMode = GetContinueActionMode.RallyHp;
                break;
        }
    }

    /// <summary>
    /// Exit treats the error like a timeout: the finish callback runs and the panel hides.
    /// </summary>
    private void onExitActionWhenGetFillByGemActionError()
    {
        mUI.hideAlertBox();
        onTimeProgressFinish2Do();
    }
}
