/*
 * Drives the menu scene of a car game: it runs the startup sequence, keeps the user's session
 * checked and synced with the server, sends car upgrade and PK match requests, and routes each
 * reply to the UI. Startup runs as a chain of callbacks: UI and 3D init, daily presentation,
 * unclaimed prizes, a pending match result, then the task, teach or play panels. The flag
 * isCheckUserActionFinishToDoing marks the chain as running. Every server call uses one pattern:
 * build an AppActions object with this controller, attach a success and a fail callback, and run
 * it. The alert box stays open while the call is pending, and a request field or flag stays set
 * until a callback clears it. Leaving the scene, either to the game or back to launch, first
 * cancels the GameDelegate registrations made here.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// Several methods are reached only through name strings: Invoke, InvokeRepeating,
/// DynamicPathCtrl's callback name and continuePKMatchPanel's SendMessageFunctionName. Renaming
/// afterInitUserData, checkIsTimeToCheckUserInfo, animaFinishToStartGame or
/// joinAcceptChallengeContinue therefore breaks those calls without any compiler error.
/// </summary>
public class MainController : MonoBehaviour
{
    /// <summary>
    /// Every alert, panel refresh and button handler in this class goes through this UI controller,
    /// so it must be assigned before Start runs.
    /// </summary>
    public UIController uiController;
    /// <summary>
    /// A GameObject, not the component. Each method that needs the DThreeController component looks
    /// it up here with GetComponent at the moment it is used, instead of caching it.
    /// </summary>
    public GameObject DThreeController;
    
	/// <summary>
	/// These panels show a match state from checkPKMatchInfo and its helpers. AcceptChallengePanel,
	/// ViewChallengeResultsPanel, autoFinishPanel and continuePKMatchPanel are null-checked before
	/// use; waitPKMatchPanel is checked in only one branch, so it must be assigned.
	/// </summary>
	public AcceptChallengePanel AcceptChallengePanel;
	public ViewChallengeResultsPanel ViewChallengeResultsPanel;
    public CreateChallengeMatchPanel CreateChallengeMatchPanel;
    /// <summary>
    /// ShowMatchJoinInfo sets this panel's SendMessage target to this GameObject, so the panel can
    /// call joinAcceptChallengeContinue by name.
    /// </summary>
    public MCCDialogManagement continuePKMatchPanel;
    public MCCDialogManagement waitPKMatchPanel;
    public CreatePkMatchToWeChatPanelController CreatePkMatchToWeChatPanelCtrl;
	public MCCDialogManagement_AutoFinish autoFinishPanel;
    
	/// <summary>
	/// Passed by ref to BaseStackSequences_Controller.InitBackGround in Start, so that call can
	/// replace the object this field refers to.
	/// </summary>
	public GameObject BackGroundObject;
	/// <summary>
	/// Optional. When it is set, startGame waits for its path animation before loading the game;
	/// when it is null, the game scene loads at once.
	/// </summary>
	public DynamicPathController DynamicPathCtrl;
	
	public GetRewardPanelController GetRewardPanelController;

    /// <summary>
    /// Pending marker for the user check. Both checkUserInfo and SyncUserInfo refuse to start while
    /// this flag or isSyncUserInfoIng is true, so at most one of the two requests is in flight.
    /// </summary>
    private bool isCheckUserInfoIng = false;
    /// <summary>
    /// True while the startup chain runs, from onCheckUserActionFinishToDo to
    /// onCheckUserActionFinishToDoFinish. OnUITaskModuleClose and OnUICompititionClose finish the
    /// chain only while this flag is set.
    /// </summary>
    private bool isCheckUserActionFinishToDoing = false;
    /// <summary>
    /// Pending marker for SyncUserInfo. It is cleared in both sync callbacks.
    /// </summary>
    private bool isSyncUserInfoIng = false;

    //game isShow ExitGameAlert
    private bool isShowExitGameAlert = false;

	//For GetPkGroupList
	private GameObject receivePKGroupListObj = null;
	
	//For CreatePkMatch
	private AppServiceCreatePKMatchRequest createPKMatchReq;
	
	//For JoinPkMatch
	private AppServiceJoinPKMatchRequest joinPKMatchReq;
	
	//For GetPKMatchDetail 
	private AppServiceGetPKMatchDetailRequest getPKMatchDetailReq;
    //For GetPKMatchReward
    private AppServiceGetPKMatchRewardRequest getPKMatchRewardReq;

    //For GetOnePKMatchInfo 
    private AppServiceGetOnePKMatchInfoRequest loadOnePKMatchReq;

    /// <summary>
    /// Holds a match between ShowMatchJoinInfo, which stores it, and joinAcceptChallengeContinue,
    /// which continues it and resets the field to null.
    /// </summary>
    CompititionMatchItemModel _tMatchInfo = null;


    // check isTime to check userInfo
    bool checkIsTimeToCheckUserInfo()
    {
        // The wall clock drives the day comparison. Time.time, the seconds since the app started,
        // drives the hourly interval.
        System.DateTime curDate = System.DateTime.Now;
        
        // A DateTime whose Year is 1 is the default value. This seeds the stored date on the first
        // call, so that call is not treated as a day change.
        if (GameInfo.curOnGameCheckUserDateTime.Year == 1)
        {
            GameInfo.curOnGameCheckUserDateTime = curDate;
        }

        // A stamp of 0 means the interval has not started yet. The first call starts it at the
        // current Time.time.
        if (GameInfo.curOnGameDoCheckUserTimeStamp == 0)
        {
            GameInfo.curOnGameDoCheckUserTimeStamp = Time.time;
        }
        
        // The day change is tested before the hourly rule. When the stored date is an earlier day,
        // the check runs at once and the method returns. The hourly stamp is left unchanged, so
        // that window keeps counting from its last reset.
        if (GameInfo.curOnGameCheckUserDateTime.Date != curDate.Date)
        {
            GameInfo.curOnGameCheckUserDateTime = curDate;

            Debug.LogWarning("Is Date To CheckUser");

            checkUserInfo();

            return true;
        }

        // Worked example: with the stamp set at Time.time 100, a call at 3710 gives 3610 >= 3600,
        // so a check runs and the stamp moves to 3710. A call at 3800 gives 90, and nothing
        // happens.
        if (Time.time - GameInfo.curOnGameDoCheckUserTimeStamp >= 3600)
        {
            GameInfo.curOnGameDoCheckUserTimeStamp = Time.time;

            Debug.LogWarning("Is Time To CheckUser");

            checkUserInfo();

            return true;
        }

        // False tells OnAppActiveFunc that no timed check began, so it syncs user info instead.
        // True is returned even when checkUserInfo exits early because a check or a sync is
        // already pending.
        return false;
    }
    #region CheckUser

    private string _vUrl = string.Empty;

    /// <summary>
    /// Starts a server check of the user unless a check or a sync is pending. The flag set here is
    /// cleared at the end of both callbacks, so a retry from the alert button can start a new
    /// check.
    /// </summary>
    void checkUserInfo()
    {
        if (isCheckUserInfoIng || isSyncUserInfoIng)
        {
            return;
        }
        isCheckUserInfoIng = true;

        AppActions.CheckUser ranAction = new AppActions.CheckUser(this);
        ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(checkUserActionSuccess);
        ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(checkUserActionFail);

        ranAction.run();
    }

    /// <summary>
    /// A success reply can still carry an action. Any non-empty action appears in a debug alert
    /// whose button only closes it, and the startup chain is not entered.
    /// </summary>
    void checkUserActionSuccess(MyControllerAction action)
    {
        Debug.Log("checkUserActionSuccess");

        AppServiceCheckUserRespone resp = action.resultObj as AppServiceCheckUserRespone;

        //check user is success , but the action is not finish to do
        string vAction = resp.action;
        if (vAction != null && vAction != string.Empty)
        {
            uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideAlertBox);
            showAlertBox("Debug : check user has action : " + vAction + ", no success!", 3, 1, new string[]{"Ok"}, string.Empty);
        }
        else
        {
            // With no action, the startup chain is entered. onCheckUserActionFinishToDo does
            // nothing if the chain is already under way.
            onCheckUserActionFinishToDo();
        }
        
        isCheckUserInfoIng = false;
    }

    void checkUserActionFail(MyControllerAction action)
    {
        // The message starts as the localized text from the XML file. resp.msg replaces it when
        // both action and msg are set; otherwise resp._msg replaces it when that is set. Example:
        // action "update", empty msg and _msg "x" shows "x".
        AppServiceCheckUserRespone resp = action.resultObj as AppServiceCheckUserRespone;
        string vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/UserInfoErrorStr");

        if (resp != null)
        {
            if (resp.action != null && resp.action != string.Empty
                && resp.msg != null && resp.msg != string.Empty)
            {
                vActionMsg = resp.msg;
            }
            else if (resp._msg != null && resp._msg != string.Empty)
            {
                vActionMsg = resp._msg;
            }

            // The action chooses the button handler. loginExpired returns to launch; mustUpgrade
            // and update store resp.url and open it; any other case offers Retry, which closes the
            // alert and checks again.
            if (resp.action != null && resp.action != string.Empty && resp.action == "loginExpired")
            {
                //has action, exit game
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(backToLaunchToCheckUser);
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
            }
            else if (resp.action != null && resp.action != string.Empty && resp.action == "mustUpgrade")
            {
                // _vUrl carries the link to onOpenUrlToUpdateGame, which runs later from the alert
                // button.
                _vUrl = resp.url;
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onOpenUrlToUpdateGame);
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
            }
            else if (resp.action != null && resp.action != string.Empty && resp.action == "update")
            {
                _vUrl = resp.url;
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onOpenUrlToUpdateGame);
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
            }
            else
            {
                //no action , fail. check user info error.
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenError);
                showAlertBox(vActionMsg, 3, 1, new string[]{"Retry"}, string.Empty);
            }
        }
        else
        {
            // With no response object, a fixed debug text is shown, and its Ok button still
            // retries the check.
            vActionMsg = "checkUserActionFail resp = null";
            uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenError);
            showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
        }

        isCheckUserInfoIng = false;
    }

    /// <summary>
    /// Closes the alert, then starts a new check. checkUserInfo itself drops the call if a check or
    /// sync is still pending.
    /// </summary>
    void onRetryActionWhenError()
    {
        hideAlertBox();
        checkUserInfo();
    }

    /// <summary>
    /// Opens the stored update link and does not close the alert. Nothing happens while _vUrl is
    /// empty.
    /// </summary>
    void onOpenUrlToUpdateGame()
    {
        if (_vUrl != string.Empty)
        {
            Application.OpenURL(_vUrl);
        }
    }

    #endregion

    // Use this for initialization
	void Start ()
	{
        // The alert box opens with empty text before initialization and closes again in
        // afterInitUserData.
        showAlertBox(string.Empty, 1, 2);
        
        // Setup is deferred by one second through Invoke, which finds afterInitUserData by its
        // name string.
        Invoke("afterInitUserData", 1);
        // The periodic check first runs 300 seconds after Start and then every 300 seconds. Each
        // run contacts the server only when the day has changed or an hour has passed.
        InvokeRepeating("checkIsTimeToCheckUserInfo", 300f, 300f);

		BaseStackSequences_Controller.InitBackGround(ref BackGroundObject);
    }

    //for init after info
    void afterInitUserData()
    {
        // Order matters here. The UI and the DThree component are initialized before user info is
        // written to the UI and before the startup chain begins.
        uiController.initUI();

        DThreeController dThreeCtrl = DThreeController.GetComponent<DThreeController>();
        dThreeCtrl.init();

        uiController.setChangeCarBtnPoivtActive(true);

        hideAlertBox();

        // Startup enters the same chain that a successful user check enters, and the chain flag
        // guards it against running twice at once.
        onCheckUserActionFinishToDo();
    }

    /// <summary>
    /// Entry of the startup chain. The flag set here is cleared only in
    /// onCheckUserActionFinishToDoFinish, so later calls, such as from a user check, return without
    /// doing anything while the chain is in progress.
    /// </summary>
    void onCheckUserActionFinishToDo()
    {
        if (!isCheckUserActionFinishToDoing)
        {
            isCheckUserActionFinishToDoing = true;
            
            //setUI with userInfo
            setUserInfo();

            showUIDayJiangliAnima();
        }
    }

    /// <summary>
    /// The day presentation list is shown only when both curUserPresentation and its day field are
    /// set. The next step is either passed to that list as its finish callback or called directly.
    /// </summary>
    void showUIDayJiangliAnima()
    {
        if (AppUserDataManager.curUserPresentation != null)
        {
            if (AppUserDataManager.curUserPresentation.day != null)
            {
                uiController.showDayPresentationList(onPlayUIDayJiangliAnimaFinish2Do);
            }
            else
            {
                onPlayUIDayJiangliAnimaFinish2Do();
            }
        }
        else
        {
            onPlayUIDayJiangliAnimaFinish2Do();
        }
    }

    void onPlayUIDayJiangliAnimaFinish2Do()
    {
        Debug.LogWarning("[Unity Debug:] dayJiangli finish.....");
        
        // Starts the prize list display. The chain resumes through the public methods
        // onLoadShowNoGetRewardPrizeListFinish or onShowNoGetRewardPrizeListFinish.
        uiController.showNoGetRewardPrizeList();
        
        // From here on, app pause and resume reach OnAppActiveFunc. The registration is cancelled
        // whenever the scene is left through animaFinishToStartGame or backToLaunchToCheckUser.
        GameDelegate.RegisterApplicationDelegate(OnAppActiveFunc);
    }
    
    /// <summary>
    /// A failed load skips straight to the next step. When isOk is true nothing happens here, and
    /// the next step waits for a call to onShowNoGetRewardPrizeListFinish.
    /// </summary>
    public void onLoadShowNoGetRewardPrizeListFinish(bool isOk)
    {
        if (!isOk)
        {
            onShowNoGetRewardPrizeListFinish();
        }
    }

    /// <summary>
    /// Next step after the prize list. It handles any match result left for this scene, then makes
    /// the Android back key open the exit alert.
    /// </summary>
    public void onShowNoGetRewardPrizeListFinish()
    {
        showCurPkMatchFinishReturnResult();

        GameDelegate.RegisterAndroidBackKeyPressDelegate(OnShowExitGameAlert);
    }

    /// <summary>
    /// A result model stored in GameInfo is handled once: checkPKMatchInfo shows it and the model
    /// is then cleared. In that branch the chain is not finished here; it stays open until
    /// OnUITaskModuleClose or OnUICompititionClose finishes it.
    /// </summary>
    void showCurPkMatchFinishReturnResult()
    {
        if (GameInfo.curCompititionPlayResultModel != null)
        {
            CompititionMatchItemModel curCPRM = GameInfo.curCompititionPlayResultModel;

            checkPKMatchInfo(curCPRM);

            GameInfo.curCompititionPlayResultModel = null;
        }
        else
        {
            // When no task panel is shown on return, the chain finishes at once. Otherwise,
            // closing that panel finishes it through OnUITaskModuleClose.
            bool isToShowTaskPanelOnReturn = uiController.showTaskPanelOnReturn();
            if (!isToShowTaskPanelOnReturn)
            {
                onCheckUserActionFinishToDoFinish();
            }
        }
    }

    /// <summary>
    /// Handles an incoming challenge string and is registered in onCheckUserActionFinishToDoFinish.
    /// The string goes on unchanged as the match id. It is ignored when empty, when a match result
    /// from the game is still waiting, or when GameInfo.curUserIsFinishTask equals "Y". The method
    /// returns true in every case.
    /// </summary>
    bool OnAcceptWechatChallenge(string jsonStr)
    {
        if (jsonStr != null && jsonStr != string.Empty && GameInfo.curCompititionPlayResultModel == null)
        {
            if (GameInfo.curUserIsFinishTask != "Y" || GameInfo.curUserIsFinishTask == null || GameInfo.curUserIsFinishTask == string.Empty)
            {
	            loadOnePKMatchInfoAction(jsonStr);	
            }
        }

        return true;
    }


    /// <summary>
    /// On resume, a due timed check takes priority; otherwise user info is synced. Example:
    /// resuming 20 minutes after the last hourly reset on the same day makes
    /// checkIsTimeToCheckUserInfo return false, so SyncUserInfo runs. A pause is only logged.
    /// </summary>
    void OnAppActiveFunc(bool isActive)
    {
        if (!isActive)
        {
            Debug.LogWarning("app on menu scene pause!!!");
        }
        else
        {
            if (!checkIsTimeToCheckUserInfo())
            {
                SyncUserInfo();
            }
        }
    }

    /// <summary>
    /// Finishes the startup chain when the task panel closes, but only while the chain is under
    /// way. Outside the chain, closing the panel changes nothing here.
    /// </summary>
    public void OnUITaskModuleClose()
    {
        if (isCheckUserActionFinishToDoing)
        {
            onCheckUserActionFinishToDoFinish();
        }
    }
    
    /// <summary>
    /// Closing the competition UI finishes the chain unless showTaskPanelOnReturn opens a task
    /// panel, in which case closing that panel finishes it instead. Because &amp;&amp; stops early,
    /// showTaskPanelOnReturn is called only while the chain flag is set.
    /// </summary>
    public void OnUICompititionClose()
    {
        if (isCheckUserActionFinishToDoing && !uiController.showTaskPanelOnReturn())
        {
            onCheckUserActionFinishToDoFinish();
        }
    }

    /// <summary>
    /// Last step of the startup chain. It clears the flag so the chain can run again, enables
    /// challenge handling, and shows the teach item or, when there is none, the play panel chosen
    /// by play mode.
    /// </summary>
    void onCheckUserActionFinishToDoFinish()
    {
        Debug.LogWarning("onCheckUserActionFinishToDoFinish");
        isCheckUserActionFinishToDoing = false;

        // Challenge strings are handled only from this point, so none is processed during startup.
        // The registration is cancelled when the scene is left.
        GameDelegate.RegisterAcceptChallengeDelegate(OnAcceptWechatChallenge);

        bool isToShowTeachItemPanel = uiController.showTeachItem();
        if (!isToShowTeachItemPanel)
        {
            uiController.checkPlayModeToShowPlayPanel();
        }
        
        uiController.setUIFirstPageShowBtn(true);
    }

    #region SynUser

    /// <summary>
    /// Refreshes user info from the server. It shares the pending flags with checkUserInfo, so a
    /// sync is dropped while a check runs, and a check is dropped while a sync runs.
    /// </summary>
    void SyncUserInfo()
    {
        if (isCheckUserInfoIng || isSyncUserInfoIng)
        {
            return;
        }
        isSyncUserInfoIng = true;

        AppActions.GetSynUserInfo ranAction = new AppActions.GetSynUserInfo(this);
		ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(SynUserActionSuccess);
		ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(SynUserActionFail);
	    
		ranAction.run();
    }

    /// <summary>
    /// On success, the user area of the UI is redrawn through setUserInfo, and the sync flag is
    /// then released.
    /// </summary>
    void SynUserActionSuccess(MyControllerAction action)
    {
        AppServiceSynUserInfoRespone resp = action.resultObj as AppServiceSynUserInfoRespone;
		
        //set UserInfo
        setUserInfo();
        
        isSyncUserInfoIng = false;
    }

    /// <summary>
    /// Only loginExpired, mustUpgrade and update show an alert; any other failure is just logged.
    /// The flag is cleared either way, so the next resume can sync again.
    /// </summary>
    void SynUserActionFail(MyControllerAction action)
    {        
		AppServiceSynUserInfoRespone resp = action.resultObj as AppServiceSynUserInfoRespone;		
        Debug.Log(resp._msg + "SynUserInfoActionFail");

        if (resp.action != null && resp.action != string.Empty && resp.action == "loginExpired")
        {
            //has action, exit game
            uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(backToLaunchToCheckUser);
            showAlertBox(resp._msg, 3, 1, new string[]{"Ok"}, string.Empty);
        }
        else if (resp.action != null && resp.action != string.Empty && resp.action == "mustUpgrade")
        {
            _vUrl = resp.url;
            uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onOpenUrlToUpdateGame);
            showAlertBox(resp._msg, 3, 1, new string[]{"Ok"}, string.Empty);
        }
        else if (resp.action != null && resp.action != string.Empty && resp.action == "update")
        {
            _vUrl = resp.url;
            uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onOpenUrlToUpdateGame);
            showAlertBox(resp._msg, 3, 1, new string[]{"Ok"}, string.Empty);
        }
        
        isSyncUserInfoIng = false;
    }

    /// <summary>
    /// Closes the alert and starts another sync, which SyncUserInfo drops if a check or a sync is
    /// pending.
    /// </summary>
    void onRetryActionWhenSynError()
    {
        hideAlertBox();
        SyncUserInfo();
    }

    /// <summary>
    /// Closes the alert and returns to the launch scene through backToLaunch.
    /// </summary>
    void onExitActionWhenError()
    {
        hideAlertBox();
        backToLaunch();
    }

    #endregion

    #region Update Car Level

    /// <summary>
    /// Asks the server to reset the given car's level, with the alert box open while the call is
    /// pending.
    /// </summary>
    public void resetUserCarLevelAction(string carId)
    {
        Debug.Log(carId + "___reset car level");
        showAlertBox(string.Empty, 1, 2);
        
        AppServiceResetUserCarLevelRequest req = new AppServiceResetUserCarLevelRequest();
        req.carId = carId;
        req.test = "1";
        
        AppActions.ResetUserCarLevel ranAction = new AppActions.ResetUserCarLevel(this);
        ranAction.request = req;
        ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(resetUserCarLevelActionSuccess);
        ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(resetUserCarLevelActionFail);
        
        ranAction.run();
    }

    /// <summary>
    /// The user and car panels are refreshed first. Then both level resets run on the DThree
    /// component, the all-levels reset before the selected-level reset.
    /// </summary>
    void resetUserCarLevelActionSuccess(MyControllerAction action)
    {
        hideAlertBox();

        setUserInfo();
        setCarInfo();

        DThreeController dThreeCtrl = DThreeController.GetComponent<DThreeController>();
        dThreeCtrl.resetSelectedCarAllLevel();
        
        dThreeCtrl.resetSelectedCarLevel();
    }

    /// <summary>
    /// The reply is read as AppServiceUpdateUserCarPropertyRespone. Both branches show resp._msg
    /// with a handler that only closes the alert; the first branch also logs the action.
    /// </summary>
    void resetUserCarLevelActionFail(MyControllerAction action)
    {
        hideAlertBox();
        
        AppServiceUpdateUserCarPropertyRespone resp = action.resultObj as AppServiceUpdateUserCarPropertyRespone;
        
        if (resp.action != null && resp.action != string.Empty)
        {
            Debug.Log(resp.action);
            uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenUpdateCarError);
            showAlertBox(resp._msg, 3, 1, new string[]{"Ok"}, string.Empty);
        }
        else
        {
            uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenUpdateCarError);
            showAlertBox(resp._msg, 3, 1, new string[]{"Ok"}, string.Empty);
        }
    }

    /// <summary>
    /// Re-enables the update button and reinitializes the panel that matches curUpCarMode; in any
    /// other mode nothing happens. The successful upgrade paths in this class leave that button as
    /// it is, and this method is what enables it again.
    /// </summary>
    public void upCarDThreeAnimaFinishCallBackFun()
    {
        if (uiController.curUpCarMode == UIController.UIUpCarMode.ShengJiMode)
        {
            uiController.UpdateCarLevelPanel.setUpdateBtnCanClick(true);
            uiController.initUpdateCarLevelPanel();
        }
        else if (uiController.curUpCarMode == UIController.UIUpCarMode.GaiZhuangMode)
        {
            uiController.UpdateCarPanel.setUpdateBtnCanClick(true);
            uiController.initUpdateCarPanel();
        }
    }

    /// <summary>
    /// Asks the server to set the car's level, sending level as a string in val.
    /// </summary>
    public void updateUserCarAction(string carId, int level)
    {
        Debug.Log(carId + "___update car level");
        showAlertBox(string.Empty, 1, 2);
        
        AppServiceUpdateUserCarRequest req = new AppServiceUpdateUserCarRequest();
        req.carId = carId;
        req.val = level.ToString();
        
        AppActions.UpdateUserCar ranAction = new AppActions.UpdateUserCar(this);
        ranAction.request = req;
        ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(updateUserCarActionSuccess);
        ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(updateUserCarActionFail);
        
        ranAction.run();
    }

    /// <summary>
    /// User and car info are refreshed before the reply is inspected, so the panels are redrawn
    /// whether the server accepted the upgrade or refused it.
    /// </summary>
    void updateUserCarActionSuccess(MyControllerAction action)
    {
        hideAlertBox();

        setUserInfo();
        setCarInfo();
        
        AppServiceUpdateUserCarRespone resp = action.resultObj as AppServiceUpdateUserCarRespone;
        
        // A non-empty action in a success reply means a refusal. For no_gold and no_gem, two
        // handlers are chained with +=, so the button first closes the alert and then opens the
        // matching shop info. For no_carparts and other actions, the button only closes the alert.
        // Known action names are also passed as the alert's tit argument.
        if (resp.action != null && resp.action != string.Empty)
        {
            Debug.Log(resp.action);
            
            if (resp.action == "no_gold")
            {
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideAlertBox);
                uiController.retryCheckingBtnActionEvent += uiController.initShopPanelGoldInfo;
                showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_gold");
            }
            else if (resp.action == "no_gem")
            {
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideAlertBox);
                uiController.retryCheckingBtnActionEvent += uiController.initShopPanelGemInfo;
                showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_gem");
            }
            else if (resp.action == "no_carparts")
            {
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenUpdateCarError);
                showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_carparts");
            }
            else
            {
                // Other actions show resp.msg, or the localized fallback text when resp.msg is
                // empty.
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenUpdateCarError);
                string vActionMsg;
                if (resp.msg != null && resp.msg != string.Empty)
                {
                    vActionMsg = resp.msg;
                }
                else
                {
                    Debug.LogWarning("update User Car level other action msg!!!");
                    vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
                }
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
            }
            
            // After any refusal, the level panel's button is enabled again so the user can try
            // another upgrade.
            uiController.UpdateCarLevelPanel.setUpdateBtnCanClick(true);
        }
        else
        {
			// On success, a statistics event is sent with the car name and level from the
			// response. Then the 3D levels and the upgrade UI are reset, and action sound 2 plays.
			StatisticalManager.SendUpdateCarLevelEvent(resp.carInfo.name,resp.carInfo.level.ToString());
            DThreeController dThreeCtrl = DThreeController.GetComponent<DThreeController>();
            
            dThreeCtrl.resetSelectedCarAllLevel();
            dThreeCtrl.resetSelectedCarLevel();
            uiController.resetUpCarUIView();
			MySound.mySound.playActionMusic(2);
        }
    }

    /// <summary>
    /// Fail callback. It sets a handler that only closes the alert, shows resp._msg or the
    /// localized fallback, and enables the level panel's button again.
    /// </summary>
    void updateUserCarActionFail(MyControllerAction action)
    {
        hideAlertBox();
        
        
        AppServiceUpdateUserCarRespone resp = action.resultObj as AppServiceUpdateUserCarRespone;
        
        uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenUpdateCarError);

        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("update User Car level Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
        
        uiController.UpdateCarLevelPanel.setUpdateBtnCanClick(true);
    }

    #endregion

    #region Update Car Gaizhuang Level

    /// <summary>
    /// Same flow as updateUserCarAction but runs the Gaizhuang level action. Its callbacks work on
    /// UpdateCarPanel instead of UpdateCarLevelPanel.
    /// </summary>
    public void updateUserCarGaizhuangLevelAction(string carId, int level)
    {
        Debug.Log(carId + "___update car Gaizhuang level");
        showAlertBox(string.Empty, 1, 2);
        
        AppServiceUpdateUserCarRequest req = new AppServiceUpdateUserCarRequest();
        req.carId = carId;
        req.val = level.ToString();
        
        AppActions.UpdateUserCarCarGaizhuangLevel ranAction = new AppActions.UpdateUserCarCarGaizhuangLevel(this);
        ranAction.request = req;
        ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(updateUserCarGaizhuangLevelActionSuccess);
        ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(updateUserCarGaizhuangLevelActionFail);
        
        ranAction.run();
    }

    /// <summary>
    /// Mirrors updateUserCarActionSuccess. Refusals show the same alerts and re-enable
    /// UpdateCarPanel's button. Success resets the 3D levels and UI and plays action sound 5, with
    /// no statistics event.
    /// </summary>
    void updateUserCarGaizhuangLevelActionSuccess(MyControllerAction action)
    {
        hideAlertBox();

        setUserInfo();
        setCarInfo();
        
        AppServiceUpdateUserCarRespone resp = action.resultObj as AppServiceUpdateUserCarRespone;
        
        if (resp.action != null && resp.action != string.Empty)
        {
            Debug.Log(resp.action);
            
            if (resp.action == "no_gold")
            {
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideAlertBox);
                uiController.retryCheckingBtnActionEvent += uiController.initShopPanelGoldInfo;
                showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_gold");
            }
            else if (resp.action == "no_gem")
            {
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideAlertBox);
                uiController.retryCheckingBtnActionEvent += uiController.initShopPanelGemInfo;
                showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_gem");
            }
            else if (resp.action == "no_carparts")
            {
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenUpdateCarError);
                showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_carparts");
            }
            else
            {
                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenUpdateCarError);
                string vActionMsg;
                if (resp.msg != null && resp.msg != string.Empty)
                {
                    vActionMsg = resp.msg;
                }
                else
                {
                    Debug.LogWarning("update User Car Gaizhuang level other action msg!!!");
                    vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
                }
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
            }
            
            uiController.UpdateCarPanel.setUpdateBtnCanClick(true);
        }
        else
        {
            DThreeController dThreeCtrl = DThreeController.GetComponent<DThreeController>();

            dThreeCtrl.resetSelectedCarAllLevel();
            
            dThreeCtrl.resetSelectedCarLevel();

            uiController.resetUpCarUIView();

			MySound.mySound.playActionMusic(5);
        }
    }

    /// <summary>
    /// Fail callback with the same message fallback as the level upgrade. It enables
    /// UpdateCarPanel's button again.
    /// </summary>
    void updateUserCarGaizhuangLevelActionFail(MyControllerAction action)
    {
        hideAlertBox();
        
        
        AppServiceUpdateUserCarRespone resp = action.resultObj as AppServiceUpdateUserCarRespone;
        
        uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenUpdateCarError);

        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("update User Car Gaizhuang level Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
        
        uiController.UpdateCarPanel.setUpdateBtnCanClick(true);
    }
    
    #endregion

    /// <summary>
    /// Button handler for car update errors. It only closes the alert.
    /// </summary>
    void onRetryActionWhenUpdateCarError()
    {
        hideAlertBox();
    }

    /// <summary>
    /// Every alert goes through here: content, style index, button count, button titles and title
    /// are passed to uiController.showCheckingUI. Pending requests open it with empty content,
    /// style 1 and two buttons; error alerts use style 3 with one button.
    /// </summary>
    void showAlertBox(string content, int styleIndex, int btnCount = 2, string[] btnTits = null, string tit = "")
    {
        uiController.showCheckingUI(content, styleIndex, btnCount, btnTits, tit);
    }

    void hideAlertBox()
    {
        uiController.hideCheckingUI();
    }

    /// <summary>
    /// Adds a bought car to the 3D list, plays the update effect, hides the lock icon, shows the
    /// copilot button and refreshes the car panel. If the DThree component is missing, only an
    /// error is logged.
    /// </summary>
    public void BuyCarActionFinishToAddCar(CarModel vm)
    {
        DThreeController dThreeCtrl = DThreeController.GetComponent<DThreeController>();
        
        if (dThreeCtrl != null)
        {
            Debug.LogWarning("buy success DThreeController to do.....");
            dThreeCtrl.updateCarListByNewCarModel(vm);
            
            dThreeCtrl.playCarUpdateEffect();
            
            showCarLockUI(false);
            showCopilotBtnUI(true);
            
            setCarInfo();
        }
        else
        {
            Debug.LogError("DThreeController is null!!");
        }
    }

    /// <summary>
    /// Merges a new car list into the 3D list, and the returned index chooses the car to switch to.
    /// Example: a return of 2 switches to the car at index 2 and refreshes the panel, while -1 only
    /// logs a warning.
    /// </summary>
    public void updateCarListByCarModelList(ArrayList carList)
    {
        DThreeController dThreeCtrl = DThreeController.GetComponent<DThreeController>();

        if (dThreeCtrl != null)
        {
            //return index of car
            int rsltIndex = dThreeCtrl.updateCarListByCarModelList(carList);

            if (rsltIndex > -1)
            {
                //swith Car
                dThreeCtrl.switchCarOnCarListUpdateFinish(rsltIndex);
                setCarInfo();
            }
            else
            {
                Debug.LogWarning("combine or doReward success but index : " + rsltIndex + " can not add car to list");
            }

            Debug.LogWarning("combine or doReward success DThreeController to do.....");
        }
        else
        {
            Debug.LogError("DThreeController is null!!");
        }
    }

    /// <summary>
    /// isControll is inverted before it reaches switchViewControll, so true here passes false
    /// there.
    /// </summary>
    public void showUIView(bool isControll)
    {
        DThreeController dThreeCtrl = DThreeController.GetComponent<DThreeController>();
        dThreeCtrl.switchViewControll(!isControll);
    }

    public bool getCarByPk(string pk)
    {
        AppUserCarList vCarListModel = AppUserDataManager.curUserCarList();

        return vCarListModel.getMaxLevelCarByPk(pk);
    }

    /// <summary>
    /// True only when the user's car list has a model with this id.
    /// </summary>
    public bool getCarById(string id)
    {
        AppUserCarList vCarListModel = AppUserDataManager.curUserCarList();

        CarModel tCarInfo = vCarListModel.getCarModelById(id);
        if (tCarInfo != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the DThree component's selected car, or null when it reports none.
    /// </summary>
    public CarModel getCurUpdateCarInfo()
    {
        DThreeController dThreeCtrl = DThreeController.GetComponent<DThreeController>();

        CarModel carModel = dThreeCtrl.getSelectedCarModel();

        if (carModel != null)
        {
            return carModel;
        }

        return null;
    }

    /// <summary>
    /// Rebuilds the car info panel from the selected car. carModel must not be null, because its id
    /// is read before any branch. When the selection also has a shop model, copilot data is left
    /// out and curCarModel is not changed. Otherwise, the copilot property and info come from the
    /// user's copilot list, and the selected car becomes curCarModel.
    /// </summary>
    public void setCarInfo()
    {
        Debug.LogWarning("===setCarInfo===");

        DThreeController dThreeCtrl = DThreeController.GetComponent<DThreeController>();

        CarModel carModel = dThreeCtrl.getSelectedCarModel();
        ShopCarItemListModel shopCarModel = dThreeCtrl.getSelectedCarShopModel();

        CopilotEffectCarPropertyModel vCopilotProperty;
        CopilotInfoModel vCopilotInfo;
        AppUserCopilotList vCopilotList = AppUserDataManager.curUserCopilotList();
        MyCopilotItemListModel vCopilotItem = vCopilotList.getCopilotByCarId(carModel.id);
        if (shopCarModel != null)
        {
            vCopilotProperty = null;
            vCopilotInfo = null;
        }
        else
        {
            vCopilotProperty = AppUserDataManager.curUserCopilotList().getCopilotPropertyByCarPk(carModel.id, carModel.pk);

            if (vCopilotItem != null && vCopilotItem.copilotInfo != null)
            {
                vCopilotInfo = vCopilotItem.copilotInfo;
            }
            else
            {
                vCopilotInfo = null;
            }

            // createPKMatchAction, RevengePKMatchAction, joinPKMatchAction and
            // getPKMatchDetailAction read this assignment as the user's car.
            AppUserDataManager.curUserDataInfo().curCarModel = carModel; 
        }


        uiController.CarInfoPanel.setCarInfo(0.3f, carModel, shopCarModel, vCopilotProperty);

        uiController.updateCopilotShowBtnHead(vCopilotInfo);
    }

    public void showCarLockUI(bool isShow)
    {
        uiController.showUIChekuCarLockIcon(isShow);
    }
    
    public void showCopilotBtnUI(bool isShow)
    {
        uiController.showUICopilotBtn(isShow);
    }

    /// <summary>
    /// Refreshes the user area. The new-message icon is shown on every call; the user data goes to
    /// the UI only when both the data info and its userModel exist.
    /// </summary>
    public void setUserInfo()
    {
        uiController.showMyCompititionHasNewMsgNewIcon(true);
        
        Debug.Log("==setUserInfo==");
        AppUserDataInfo userInfo = AppUserDataManager.curUserDataInfo();
        if (userInfo != null && userInfo.userModel != null)
        {
            UserInfoModel userModel = userInfo.userModel;

            uiController.setUserInfo(0.8f, userModel);
        }
    }
    
    /// <summary>
    /// Returns the current user's gold, or 0 when the data info or userModel is missing.
    /// </summary>
    public int getUserInfoGold()
    {
        AppUserDataInfo vUserInfoData = AppUserDataManager.curUserDataInfo();
        if (vUserInfoData != null && vUserInfoData.userModel != null)
        {
            return vUserInfoData.userModel.gold;
        }
        
        return 0;
    }

    /// <summary>
    /// Argument 0 switches to the left and argument 1, in switchCarRight, to the right. setCarInfo
    /// runs afterwards so the panel shows the newly selected car.
    /// </summary>
    public void switchCarLeft()
    {
        DThreeController dThreeCtrl = DThreeController.GetComponent<DThreeController>();
        
        dThreeCtrl.switchCar(0);
        
        setCarInfo();
    }

    public void switchCarRight()
    {
        DThreeController dThreeCtrl = DThreeController.GetComponent<DThreeController>();
        
        dThreeCtrl.switchCar(1);

        setCarInfo();
    }

	/// <summary>
	/// Starts a match. It opens the alert with style 0, then either plays the path animation or,
	/// when no DynamicPathCtrl is assigned, calls animaFinishToStartGame directly; the animation
	/// calls that method by name on this GameObject when it ends. Action sound 3 plays at once in
	/// both cases.
	/// </summary>
	public void startGame()
	{
		showAlertBox(string.Empty, 0, 2);
		
		if(DynamicPathCtrl != null)
		{
			DynamicPathCtrl.AnimationFinishCallBackFunctionObejct = gameObject;
			DynamicPathCtrl.AnimationFinishCallBackFunctionName = "animaFinishToStartGame";
			DynamicPathCtrl.PlayAnimation();
		}
		else
		{
			animaFinishToStartGame();
		}
		
		MySound.mySound.playActionMusic(3);
	}
	
	/// <summary>
	/// Cancels the three GameDelegate registrations before loading the Game scene, so no handler of
	/// this controller is called after the switch. The static stack state is cleared last.
	/// </summary>
	void animaFinishToStartGame()
	{
		GameDelegate.CancelAcceptChallengeDelegate();
		
		GameDelegate.CancelGameApplicationDelegate();
        GameDelegate.CancelAndroidBackKeyPressDelegate();

		LoadingManager.loadScene("Game");

		BaseStackSequences_Controller.ClearStatic();
	}

    /// <summary>
    /// Kept as a public entry point; it does exactly what backToLaunchToCheckUser does.
    /// </summary>
    public void backToLaunch()
    {
        backToLaunchToCheckUser();
    }

    /// <summary>
    /// Cancels the same registrations as animaFinishToStartGame, then passes level 0 with fade
    /// values 0.5, 0.5 and black to AutoFade.LoadLevel, and clears the static stack state.
    /// </summary>
    public void backToLaunchToCheckUser()
    {
        GameDelegate.CancelAcceptChallengeDelegate();
        
        GameDelegate.CancelGameApplicationDelegate();
        GameDelegate.CancelAndroidBackKeyPressDelegate();
        
        AutoFade.LoadLevel(0, 0.5f, 0.5f, Color.black);
        
        BaseStackSequences_Controller.ClearStatic();
    }

    /// <summary>
    /// The back key toggles the exit alert. A second press while the alert is shown closes it
    /// instead of opening another.
    /// </summary>
    void OnShowExitGameAlert()
    {
        if (isShowExitGameAlert)
        {
            OnShowExitGameAlertCancel();
        }
        else
        {
            Debug.LogWarning("Android back key press in menu scene!!!");
            isShowExitGameAlert = true;
            string vContent = XMLTools.ReadItemText("LaunchSceneErrorStr/ExitGameAlertStr");
            string vTit = XMLTools.ReadItemText("LaunchSceneErrorStr/ExitGameAlertTitStr");
            uiController.showExitGameUI(vContent, 3, 2, new string[]{"Ok", "Cancel"}, vTit, OnShowExitGameAlertDoExit, OnShowExitGameAlertCancel);
        }
    }

    /// <summary>
    /// The Ok button hides the exit alert and quits the application.
    /// </summary>
    void OnShowExitGameAlertDoExit()
    {
        uiController.hideExitGameUI();
        Application.Quit();
    }

    /// <summary>
    /// Cancel, or a second back press, hides the alert and resets the flag so the next press opens
    /// it again.
    /// </summary>
    void OnShowExitGameAlertCancel()
    {
        uiController.hideExitGameUI();
        isShowExitGameAlert = false;
    }

	#region load PKMatchList

	/// <summary>
	/// Loads the public PK match list and sends the user's level as a string. userModel must exist,
	/// because it is read without a check.
	/// </summary>
	public void loadPKMatchListAction()
	{
		showAlertBox(string.Empty, 1, 2);
		
		AppServiceGetPKMatchListRequest req = new AppServiceGetPKMatchListRequest();
		
		AppActions.GetPKMatchList ranAction = new AppActions.GetPKMatchList(this);
		ranAction.request = req;
		req.userLevel = AppUserDataManager.curUserDataInfo().userModel.level.ToString();
		ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(loadPKMatchListActionSuccess);
		ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(loadPKMatchListActionFail);
		
		ranAction.run();
	}

	private void loadPKMatchListActionSuccess(MyControllerAction action)
	{
		Debug.Log("loadPKMatchListActionSuccess");
		
		hideAlertBox();
		
		AppServiceGetPKMatchListRespone resp = action.resultObj as AppServiceGetPKMatchListRespone;

		MyReceiveFromServerModel myModel = new MyReceiveFromServerModel();

		// listCount marks presence, not length. It is 1 for any non-null list, even an empty one,
		// and 0 when resp.list is null.
		myModel.listCount = 1;
		myModel.pkMatchList = resp.list;

		if (resp.list == null)
		{
			Debug.Log("loadPKMatchList is null");
			myModel.listCount = 0;
		}

		uiController.onLoadPKMatchListActionSuccess2Do(myModel);
	}

	private void loadPKMatchListActionFail(MyControllerAction action)
	{
		Debug.Log("loadPKMatchListActionFail");

		hideAlertBox();
		
		AppServiceGetPKMatchListRespone resp = action.resultObj as AppServiceGetPKMatchListRespone;

		// loginExpired makes the button return to launch; other failures only close the alert. The
		// text is resp._msg or the localized fallback.
		if (resp.action != null && resp.action != string.Empty && resp.action == "loginExpired")
		{
			//has action, exit game
			uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(backToLaunchToCheckUser);
		}
		else
		{
			uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenloadPKMatchListActionError);
		}
        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("loadPKMatchList Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
	}

	private void onRetryActionWhenloadPKMatchListActionError()
	{
		hideAlertBox();
	}

	#endregion
	
	#region load MyPKMatchList
	
	/// <summary>
	/// Uses the same request type as loadPKMatchListAction, without a user level, and runs
	/// GetMyPKMatchList instead.
	/// </summary>
	public void loadMyPKMatchListAction()
	{
		showAlertBox(string.Empty, 1, 2);

		AppServiceGetPKMatchListRequest req = new AppServiceGetPKMatchListRequest();
		
		AppActions.GetMyPKMatchList ranAction = new AppActions.GetMyPKMatchList(this);
		ranAction.request = req;
		ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(loadMyPKMatchListActionSuccess);
		ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(loadMyPKMatchListActionFail);
		
		ranAction.run();
	}

	private void loadMyPKMatchListActionSuccess(MyControllerAction action)
	{
		Debug.Log("loadMyPKMatchListActionSuccess");
		
		hideAlertBox();
		
		AppServiceGetPKMatchListRespone resp = action.resultObj as AppServiceGetPKMatchListRespone;


		MyReceiveFromServerModel myModel = new MyReceiveFromServerModel();
		
		// Same presence marker as in the public list: 1 for any non-null list, 0 for null.
		myModel.listCount = 1;
		myModel.pkMatchList = resp.list;
		
		if (resp.list == null)
		{
			Debug.Log("loadMyPKMatchList is null");
			myModel.listCount = 0;
		}
		
		uiController.onLoadMyPKMatchListActionSuccess2Do(myModel);
	}

	private void loadMyPKMatchListActionFail(MyControllerAction action)
	{
		Debug.Log("loadMyPKMatchListActionFail");

		hideAlertBox();
		
		AppServiceGetPKMatchListRespone resp = action.resultObj as AppServiceGetPKMatchListRespone;
		
		// Same handling as the public list failure: loginExpired returns to launch, and anything
		// else only closes the alert.
		if (resp.action != null && resp.action != string.Empty && resp.action == "loginExpired")
		{
			//has action, exit game
			uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(backToLaunchToCheckUser);
		}
		else
		{
			uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenloadMyPKMatchListActionError);
		}
        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("loadMyPKMatchList Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
	}

	private void onRetryActionWhenloadMyPKMatchListActionError()
	{
		hideAlertBox();
	}

	#endregion
	
	#region load MyNotFinishPKMatchList
	
	/// <summary>
	/// Loads the user's matches through GetMyNotFinishPKMatchList; the reply is read as its own
	/// response type.
	/// </summary>
	public void loadMyNotFinishPKMatchListAction()
	{
		showAlertBox(string.Empty, 1, 2);
		
		AppServiceGetPKMatchListRequest req = new AppServiceGetPKMatchListRequest();
		
		AppActions.GetMyNotFinishPKMatchList ranAction = new AppActions.GetMyNotFinishPKMatchList(this);
		ranAction.request = req;
		ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(loadMyNotFinishPKMatchListActionSuccess);
		ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(loadMyNotFinishPKMatchListActionFail);
		
		ranAction.run();
	}
	
	private void loadMyNotFinishPKMatchListActionSuccess(MyControllerAction action)
	{
		Debug.Log("loadMyNotFinishPKMatchListActionSuccess");

		hideAlertBox();

		AppServiceGetMyNotFinishPKMatchListRespone resp = action.resultObj as AppServiceGetMyNotFinishPKMatchListRespone;

		// The whole response goes to the UI. A null response is only logged, and the UI is not
		// notified.
		if (resp != null)
		{
			uiController.onLoadMyNotFinishPKMatchListActionSuccess2Do(resp);
		}
		else
		{
			Debug.Log("loadMyNotFinishPKMatchList is null");
		}
	}
	
	private void loadMyNotFinishPKMatchListActionFail(MyControllerAction action)
	{
		Debug.Log("loadMyNotFinishPKMatchListActionFail");

		hideAlertBox();
		
		AppServiceGetMyNotFinishPKMatchListRespone resp = action.resultObj as AppServiceGetMyNotFinishPKMatchListRespone;

		// This failure has no loginExpired branch; its button only closes the alert.
		uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenloadMyNotFinishPKMatchListActionError);
        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("loadMyNotFinishPKMatchList Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
	}
	
	private void onRetryActionWhenloadMyNotFinishPKMatchListActionError()
	{
		hideAlertBox();
	}
	
	#endregion
	
	#region load MyNotGetGoldPKMatchList
	
	/// <summary>
	/// Loads matches through GetMyNotGetGoldPKMatchList, using the shared list request type.
	/// </summary>
	public void loadMyNotGetGoldPKMatchListAction()
	{
		showAlertBox(string.Empty, 1, 2);
		
		AppServiceGetPKMatchListRequest req = new AppServiceGetPKMatchListRequest();
		
		AppActions.GetMyNotGetGoldPKMatchList ranAction = new AppActions.GetMyNotGetGoldPKMatchList(this);
		ranAction.request = req;
		ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(loadMyNotGetGoldPKMatchListActionSuccess);
		ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(loadMyNotGetGoldPKMatchListActionFail);
		
		ranAction.run();
	}
	
	private void loadMyNotGetGoldPKMatchListActionSuccess(MyControllerAction action)
	{
		Debug.Log("loadMyNotGetGoldPKMatchListActionSuccess");
		
		hideAlertBox();
		
		AppServiceGetPKMatchListRespone resp = action.resultObj as AppServiceGetPKMatchListRespone;

		ArrayList vList = resp.list;

		// Only the list is passed on, and only when it is not null; otherwise the UI is not
		// notified.
		if (vList != null)
		{
			uiController.onLoadMyNotGetGoldPKMatchListActionSuccess2Do(vList);
		}
		else
		{
			Debug.Log("loadMyNotGetGoldPKMatchList is null");
		}
	}
	
	private void loadMyNotGetGoldPKMatchListActionFail(MyControllerAction action)
	{
		Debug.Log("loadMyNotGetGoldPKMatchListActionFail");
		
		hideAlertBox();
		
		AppServiceGetPKMatchListRespone resp = action.resultObj as AppServiceGetPKMatchListRespone;
		
		uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenloadMyNotGetGoldPKMatchListActionError);
        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("loadMyNotGetGoldPKMatchList Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
	}
	
	private void onRetryActionWhenloadMyNotGetGoldPKMatchListActionError()
	{
		hideAlertBox();
	}
	
	#endregion
	
	#region load PKGroupList
	
	/// <summary>
	/// Stores where the result should go, then loads the PK groups. The reply is delivered by
	/// SendMessage to obj under the name fStr, so the receiver needs a method of that name taking
	/// MyReceiveFromServerModel. A second call before the reply replaces the stored target.
	/// </summary>
	public void loadPKGroupListAction(GameObject obj, string fStr)
	{
		showAlertBox(string.Empty, 1, 2);
		
		//for receive
		receivePKGroupListObj = obj;
		receivePKGroupListObjFStr = fStr;
		
		AppServiceGetPKMatchListRequest req = new AppServiceGetPKMatchListRequest();
		
		AppActions.GetPKGroupList ranAction = new AppActions.GetPKGroupList(this);
		ranAction.request = req;
		ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(loadPKGroupListActionSuccess);
		ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(loadPKGroupListActionFail);
		
		ranAction.run();
	}

	/// <summary>
	/// Method name used with receivePKGroupListObj. While it is empty, the reply is not delivered.
	/// </summary>
	string receivePKGroupListObjFStr = string.Empty;

	private void loadPKGroupListActionSuccess(MyControllerAction action)
	{
		Debug.Log("loadPKGroupListActionSuccess");
		
		hideAlertBox();
		
		AppServiceGetPKGroupListRespone resp = action.resultObj as AppServiceGetPKGroupListRespone;


		MyReceiveFromServerModel myModel = new MyReceiveFromServerModel();
		
		myModel.listCount = 1;
		myModel.pkGroupList = resp.list;
		
		if (resp.list == null)
		{
			Debug.Log("loadPKGroupList is null");
			myModel.listCount = 0;
		}
		
		// Nothing is delivered unless both a target and a name are stored. DontRequireReceiver
		// stops Unity from raising an error when the target has no such method.
		if (receivePKGroupListObj != null && receivePKGroupListObjFStr != string.Empty)
		{
			receivePKGroupListObj.SendMessage(receivePKGroupListObjFStr, myModel, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// On failure the stored target is not messaged; only the alert is shown.
	/// </summary>
	private void loadPKGroupListActionFail(MyControllerAction action)
	{
		Debug.Log("loadPKGroupListActionFail");
		
		hideAlertBox();
		
		AppServiceGetPKGroupListRespone resp = action.resultObj as AppServiceGetPKGroupListRespone;

		uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenloadPKGroupListActionError);
        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("loadPKGroupList Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
	}

	private void onRetryActionWhenloadPKGroupListActionError()
	{
		hideAlertBox();
	}
	#endregion
	
	#region CreatePkMatch
	
	/// <summary>
	/// createPKMatchReq doubles as the pending marker. While it is non-null, any further create or
	/// revenge call returns at once without an alert, and both callbacks clear it.
	/// </summary>
	public void createPKMatchAction(int matchGroupId)
	{
		if (createPKMatchReq != null)
		{
			return;
		}
		
		showAlertBox(string.Empty, 1, 2);
		
		createPKMatchReq = new AppServiceCreatePKMatchRequest();
		
		// Car pk, id, level and Gaizhuang level are copied from curCarModel, which setCarInfo or
		// continuePKMatchAction must have set.
		string userCarPk = AppUserDataManager.curUserDataInfo().curCarModel.pk;
		string userCarId = AppUserDataManager.curUserDataInfo().curCarModel.id;
		int userCarLevel = AppUserDataManager.curUserDataInfo().curCarModel.level;
        int userCarGaizhuangLevel = AppUserDataManager.curUserDataInfo().curCarModel.gaizhuangLevel;
		
		createPKMatchReq.matchGroupId = matchGroupId;
		createPKMatchReq.userCarPk = userCarPk;
		createPKMatchReq.userCarLevel = userCarLevel;
		createPKMatchReq.userCarId = userCarId;
        createPKMatchReq.userCarGaizhuangLevel = userCarGaizhuangLevel;
        // matchType "0" separates a plain create from the revenge call, which sends "1".
        createPKMatchReq.matchType = "0";


		AppActions.CreatePKMatch ranAction = new AppActions.CreatePKMatch(this);
		ranAction.request = createPKMatchReq;
		ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(createPKMatchActionSuccess);
		ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(createPKMatchActionFail);
		
		ranAction.run();
	}

    /// <summary>
    /// Like createPKMatchAction, but sends matchType "1" with the other side's user id and name. It
    /// shares createPKMatchReq, so only one of the two calls can be pending at a time.
    /// </summary>
    public void RevengePKMatchAction(int matchGroupId, string OtherSideUserID, string OtherSideUserName)
    {
        if (createPKMatchReq != null)
        {
            return;
        }
        
        showAlertBox(string.Empty, 1, 2);
        
        createPKMatchReq = new AppServiceCreatePKMatchRequest();
        
        string userCarPk = AppUserDataManager.curUserDataInfo().curCarModel.pk;
        string userCarId = AppUserDataManager.curUserDataInfo().curCarModel.id;
        int userCarLevel = AppUserDataManager.curUserDataInfo().curCarModel.level;
        int userCarGaizhuangLevel = AppUserDataManager.curUserDataInfo().curCarModel.gaizhuangLevel;
        
        createPKMatchReq.matchGroupId = matchGroupId;
        createPKMatchReq.userCarPk = userCarPk;
        createPKMatchReq.userCarLevel = userCarLevel;
        createPKMatchReq.userCarId = userCarId;
        createPKMatchReq.userCarGaizhuangLevel = userCarGaizhuangLevel;
        createPKMatchReq.matchType = "1";
        createPKMatchReq.pkUserId = OtherSideUserID;
        createPKMatchReq.pkUserName = OtherSideUserName;
        
        AppActions.CreatePKMatch ranAction = new AppActions.CreatePKMatch(this);
        ranAction.request = createPKMatchReq;
        ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(createPKMatchActionSuccess);
        ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(createPKMatchActionFail);
        
        ranAction.run();

    }

	private void createPKMatchActionSuccess(MyControllerAction action)
	{
		Debug.Log("createPKMatchActionSuccess");
		
		hideAlertBox();
		
		AppServiceCreatePKMatchRespone resp = action.resultObj as AppServiceCreatePKMatchRespone;

		// A success reply with a non-empty action is a refusal. no_gold, no_gem and no_tili close
		// the alert and open the matching shop info; other actions only close it.
		if (resp.action != null && resp.action != string.Empty)
		{
			if (resp.action == "no_gold")
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenCreatePKMatchActionNoGold);
				showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_gold");
			}
			else if (resp.action == "no_gem")
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenCreatePKMatchActionNoGem);
				showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_gem");
			}
			else if (resp.action == "no_tili")
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenCreatePKMatchActionNoTili);
				showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_tili");
			}
			else
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onExitActionWhenCreatePKMatchActionError);
                string vActionMsg;
                if (resp.msg != null && resp.msg != string.Empty)
                {
                    vActionMsg = resp.msg;
                }
                else
                {
                    Debug.LogWarning("CreatePKMatch other action msg!!!");
                    vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
                }
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
			}
			// Cleared on the early return too, so a later create is not blocked.
			createPKMatchReq = null;
			return ;
		}
		else
		{
			if (resp.userInfo != null)
			{
				setUserInfo();
			}
			
			GameInfo.curGameModeType = GameInfo.GameModeType.Compitition;
            // With no action, the user becomes the creating side, marked "N", and the match detail
            // is requested next; a successful detail reply starts the game.
            GameInfo.curCompititionModeIsJoinUser = "N";

            getPKMatchDetailAction(resp.matchId);
		}
		
		createPKMatchReq = null;
	}

	private void createPKMatchActionFail(MyControllerAction action)
	{
		Debug.Log("createPKMatchActionFail");
		
		hideAlertBox();
		
		AppServiceCreatePKMatchRespone resp = action.resultObj as AppServiceCreatePKMatchRespone;


		// loginExpired makes the button return to launch; other failures only close the alert. The
		// pending marker is cleared at the end.
		if (resp.action != null && resp.action != string.Empty && resp.action == "loginExpired")
		{
			//has action, exit game
			uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(backToLaunchToCheckUser);
		}
		else
		{
			uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onExitActionWhenCreatePKMatchActionError);
		}
        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("createPKMatchAction Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);

		createPKMatchReq = null;
	}

	/// <summary>
	/// Closes the alert and opens the shop's tili info; used for no_tili refusals in the create,
	/// join and detail replies.
	/// </summary>
	private void onRetryActionWhenCreatePKMatchActionNoTili()
	{
		hideAlertBox();
		uiController.initShopPanelTiliInfo();
	}

	private void onRetryActionWhenCreatePKMatchActionNoGem()
	{
		hideAlertBox();
		uiController.initShopPanelGemInfo();
	}

	private void onRetryActionWhenCreatePKMatchActionNoGold()
	{
		hideAlertBox();
		uiController.initShopPanelGoldInfo();
	}

	private void onExitActionWhenCreatePKMatchActionError()
	{
		hideAlertBox();
	}
	#endregion
	
	#region joinPkMatch
	
	/// <summary>
	/// joinPKMatchReq guards repeated joins the same way createPKMatchReq guards creates. The car
	/// fields come from curCarModel, and matchId names the match to join.
	/// </summary>
	public void joinPKMatchAction(int matchId)
	{
		if (joinPKMatchReq != null)
		{
			return;
		}
		
		showAlertBox(string.Empty, 1, 2);
		
		joinPKMatchReq = new AppServiceJoinPKMatchRequest();
		
		string userCarPk = AppUserDataManager.curUserDataInfo().curCarModel.pk;
		string userCarId = AppUserDataManager.curUserDataInfo().curCarModel.id;
		int userCarLevel = AppUserDataManager.curUserDataInfo().curCarModel.level;
        int userCarGaizhuangLevel = AppUserDataManager.curUserDataInfo().curCarModel.gaizhuangLevel;
		
		joinPKMatchReq.matchId = matchId;
		joinPKMatchReq.userCarPk = userCarPk;
		joinPKMatchReq.userCarLevel = userCarLevel;
		joinPKMatchReq.userCarId = userCarId;
        joinPKMatchReq.userCarGaizhuangLevel = userCarGaizhuangLevel;


		AppActions.JoinPKMatch ranAction = new AppActions.JoinPKMatch(this);
		ranAction.request = joinPKMatchReq;
		ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(joinPKMatchActionSuccess);
		ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(joinPKMatchActionFail);
		
		ranAction.run();
	}
	
	/// <summary>
	/// Handled like a create reply and read as the same response type. The difference is that
	/// success marks the user as the joining side with "Y" before the detail is loaded.
	/// </summary>
	private void joinPKMatchActionSuccess(MyControllerAction action)
	{
		Debug.Log("joinPKMatchActionSuccess");
		
		hideAlertBox();
		
		AppServiceCreatePKMatchRespone resp = action.resultObj as AppServiceCreatePKMatchRespone;

		if (resp.action != null && resp.action != string.Empty)
		{
			if (resp.action == "no_gold")
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenCreatePKMatchActionNoGold);
				showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_gold");
			}
			else if (resp.action == "no_gem")
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenCreatePKMatchActionNoGem);
				showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_gem");
			}
			else if (resp.action == "no_tili")
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenCreatePKMatchActionNoTili);
				showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_tili");
			}
			else
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onExitActionWhenCreatePKMatchActionError);
                string vActionMsg;
                if (resp.msg != null && resp.msg != string.Empty)
                {
                    vActionMsg = resp.msg;
                }
                else
                {
                    Debug.LogWarning("joinPKMatch other action msg!!!");
                    vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
                }
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
			}
			joinPKMatchReq = null;
			return ;
		}
		else
		{
			if (resp.userInfo != null)
			{
				setUserInfo();
			}
			
			GameInfo.curGameModeType = GameInfo.GameModeType.Compitition;
            GameInfo.curCompititionModeIsJoinUser = "Y";

            getPKMatchDetailAction(resp.matchId);
		}
		
		joinPKMatchReq = null;
	}
	
	private void joinPKMatchActionFail(MyControllerAction action)
	{
		Debug.Log("joinPKMatchActionFail");
		
		hideAlertBox();
		
		AppServiceCreatePKMatchRespone resp = action.resultObj as AppServiceCreatePKMatchRespone;
		
		
		if (resp.action != null && resp.action != string.Empty && resp.action == "loginExpired")
		{
			//has action, exit game
			uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(backToLaunchToCheckUser);
		}
		else
		{
			uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onExitActionWhenCreatePKMatchActionError);
		}
        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("joinPKMatchAction Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);

		joinPKMatchReq = null;
	}
	
	#endregion


    #region continuePKMatch

    /// <summary>
    /// Resumes an existing match. A null matchInfo is ignored; when the user is on neither side, an
    /// alert is shown and nothing is loaded.
    /// </summary>
    public void continuePKMatchAction(CompititionMatchItemModel matchInfo)
    {
        if (matchInfo == null)
        {
            return ;
        }

        GameInfo.curGameModeType = GameInfo.GameModeType.Compitition;

        // The joining side is tested first. When curUserId matches joinInfo.userId the user is
        // marked "Y"; otherwise, when it matches createInfo.userId, the user is marked "N".
        if (matchInfo.joinInfo != null && AppUserDataManager.curUserId == matchInfo.joinInfo.userId)
        {
            GameInfo.curCompititionModeIsJoinUser = "Y";
            if (matchInfo.joinInfo.carInfo != null)
            {
                // That side's car replaces curCarModel, so getPKMatchDetailAction sends the pk of
                // the car the match was entered with.
                AppUserDataManager.curUserDataInfo().curCarModel = matchInfo.joinInfo.carInfo;
                // A missing property is replaced by an empty CarPropertyModel, so later reads of
                // property find an object.
                if (AppUserDataManager.curUserDataInfo().curCarModel.property == null)
                {
                    AppUserDataManager.curUserDataInfo().curCarModel.property = new CarPropertyModel();
                }
            }
        }
        else if (matchInfo.createInfo != null && AppUserDataManager.curUserId == matchInfo.createInfo.userId)
        {
            GameInfo.curCompititionModeIsJoinUser = "N";
            if (matchInfo.createInfo.carInfo != null)
            {
                AppUserDataManager.curUserDataInfo().curCarModel = matchInfo.createInfo.carInfo;
                if (AppUserDataManager.curUserDataInfo().curCarModel.property == null)
                {
                    AppUserDataManager.curUserDataInfo().curCarModel.property = new CarPropertyModel();
                }
            }
        }
        else
        {
            hideAlertBox();
            showAlertBox("continuePKMatch error createInfo and joinInfo same null", 3, 1, new string[]{"Ok"});
            return ;
        }
        
        getPKMatchDetailAction(matchInfo.id);
    }

    #endregion

	#region GetPKMatchDetail

	/// <summary>
	/// Guarded by getPKMatchDetailReq like the other requests, so a call made while a detail
	/// request is pending is dropped without an alert. The car pk comes from curCarModel, or is
	/// empty when there is none.
	/// </summary>
	public void getPKMatchDetailAction(int matchId)
	{
		if (getPKMatchDetailReq != null)
		{
			return;
		}
		
		showAlertBox(string.Empty, 1, 2);
		
		getPKMatchDetailReq = new AppServiceGetPKMatchDetailRequest();
		getPKMatchDetailReq.matchId = matchId.ToString();
        
		CarModel carModel = AppUserDataManager.curUserDataInfo().curCarModel;

        string carPk = string.Empty;

		if (carModel != null)
        {
            carPk = carModel.pk;
		}

		getPKMatchDetailReq.carPk = carPk;


		AppActions.GetPKMatchDetail ranAction = new AppActions.GetPKMatchDetail(this);
		ranAction.request = getPKMatchDetailReq;
		ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(getPKMatchDetailSuccess);
		ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(getPKMatchDetailFail);
		
		ranAction.run();
	}

	private void getPKMatchDetailSuccess(MyControllerAction action)
	{
		Debug.Log("getPKMatchDetailSuccess");

		hideAlertBox();

		AppServiceGetPKMatchDetailRespone resp = action.resultObj as AppServiceGetPKMatchDetailRespone;
		
		// Refusals are handled as in the create reply, with the same shop handlers and the same
		// fallback text.
		if (resp.action != null && resp.action != string.Empty)
		{
			if (resp.action == "no_gold")
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenCreatePKMatchActionNoGold);
				showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_gold");
			}
			else if (resp.action == "no_gem")
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenCreatePKMatchActionNoGem);
				showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_gem");
			}
			else if (resp.action == "no_tili")
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenCreatePKMatchActionNoTili);
				showAlertBox(resp.msg, 3, 1, new string[]{"Ok"}, "no_tili");
			}
			else
			{
				uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onExitActionWhenCreatePKMatchActionError);
                string vActionMsg;
                if (resp.msg != null && resp.msg != string.Empty)
                {
                    vActionMsg = resp.msg;
                }
                else
                {
                    Debug.LogWarning("getPKMatchDetail other action msg!!!");
                    vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
                }
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
			}

			getPKMatchDetailReq = null;
			return ;
		}
		else
		{
			// resp.info is stored through AppGameDataManager.setPKMatchDetail before the game
			// starts. When it is missing, only an error is logged and the pending marker is
			// cleared, so the game does not start.
			if (resp.info != null)
			{
				AppGameDataManager.setPKMatchDetail(resp.info);
			}
			else
			{
				Debug.LogError("getPKMatchDetailAction resp.info is null");
				getPKMatchDetailReq = null;
				
				return ;
			}
			
			
			if (resp.userInfo != null)
			{
				setUserInfo();
			}
			
			startGame();
		}
		
		getPKMatchDetailReq = null;
	}

	private void getPKMatchDetailFail(MyControllerAction action)
	{
		Debug.Log("getPKMatchDetailFail");
		
		hideAlertBox();
		
		AppServiceGetPKMatchDetailRespone resp = action.resultObj as AppServiceGetPKMatchDetailRespone;


		// loginExpired makes the button return to launch; other failures only close the alert. The
		// pending marker is cleared at the end.
		if (resp.action != null && resp.action != string.Empty && resp.action == "loginExpired")
		{
			//has action, exit game
			uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(backToLaunchToCheckUser);
		}
		else
		{
			uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onExitActionWhenCreatePKMatchActionError);
		}
        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("getPKMatchDetailAction Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);

		getPKMatchDetailReq = null;
	}

	#endregion
	
	#region GetPKMatchReward
	
	/// <summary>
	/// Claims a match reward with the same pending-marker pattern; the match id is sent as a
	/// string.
	/// </summary>
	public void getPKMatchRewardAction(int matchId)
	{
		if (getPKMatchRewardReq != null)
		{
			return;
		}
		
		showAlertBox(string.Empty, 1, 2);
		
		getPKMatchRewardReq = new AppServiceGetPKMatchRewardRequest();
		getPKMatchRewardReq.matchId = matchId.ToString();


		AppActions.GetPKMatchReward ranAction = new AppActions.GetPKMatchReward(this);
		ranAction.request = getPKMatchRewardReq;
		ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(getPKMatchRewardActionnSuccess);
		ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(getPKMatchRewardActionFail);
		
		ranAction.run();
	}
	
	private void getPKMatchRewardActionnSuccess(MyControllerAction action)
	{
		Debug.Log("GetPKMatchRewardSuccess");
		
		hideAlertBox();
		
		AppServiceGetPKMatchRewardRespone resp = action.resultObj as AppServiceGetPKMatchRewardRespone;
		
		// User info is refreshed only when the reply carries userInfo. The UI callback runs either
		// way.
		if (resp.userInfo != null)
		{
			setUserInfo();
		}
		
		uiController.OnGetPKMatchRewardSuccessToCallBack();
		
		getPKMatchRewardReq = null;
	}
	
	private void getPKMatchRewardActionFail(MyControllerAction action)
	{
		Debug.Log("GetPKMatchRewardFail");
		
		hideAlertBox();
		
		AppServiceGetPKMatchRewardRespone resp = action.resultObj as AppServiceGetPKMatchRewardRespone;
		
		
		// This failure's button only closes the alert, and the pending marker is cleared so the
		// claim can be tried again.
		uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenGetPKMatchRewardActionError);
        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("getPKMatchReward Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
		
		getPKMatchRewardReq = null;
	}
	
	private void onRetryActionWhenGetPKMatchRewardActionError()
	{
		hideAlertBox();
	}
	
	#endregion

	#region GetOnePKMatchInfo
	
	/// <summary>
	/// Loads one match by id and hands it to checkPKMatchInfo. loadOnePKMatchReq blocks further
	/// calls until a reply arrives, including calls from OnAcceptWechatChallenge.
	/// </summary>
	public void loadOnePKMatchInfoAction(string matchId)
	{
		if (loadOnePKMatchReq != null)
		{
			return;
		}
		
		showAlertBox(string.Empty, 1, 2);
		
		loadOnePKMatchReq = new AppServiceGetOnePKMatchInfoRequest();

		AppActions.GetOnePKMatchInfo ranAction = new AppActions.GetOnePKMatchInfo(this);

		loadOnePKMatchReq.matchId = matchId;
		ranAction.request = loadOnePKMatchReq;
		ranAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(loadOnePKMatchInfoActionSuccess);
		ranAction.failCallBackFunc = new MyControllerAction.FailCallBack(loadOnePKMatchInfoActionFail);
		
		ranAction.run();
	}

	private void loadOnePKMatchInfoActionSuccess(MyControllerAction action)
	{
		Debug.Log("loadOnePKMatchInfoActionSuccess");
		
		hideAlertBox();
		
		AppServiceGetOnePKMatchInfoRespone resp = action.resultObj as AppServiceGetOnePKMatchInfoRespone;
		
		// A missing matchInfo is only logged. The pending marker is cleared either way.
		if (resp.matchInfo == null)
		{
			Debug.LogError("loadOnePKMatchInfoAction matchInfo is null");
		}
		else
		{
			Debug.LogWarning(resp.matchInfo.toJsonString());

			checkPKMatchInfo(resp.matchInfo);
		}
		
		loadOnePKMatchReq = null;
	}

	/// <summary>
	/// Chooses what to show for a match. A finished match ("1") the user took part in goes to the
	/// auto-finish panel when either side is missing, and to the results panel when both sides
	/// exist; other users get the cannot-enter tip. An unfinished match is tested in order:
	/// creator, then no joiner yet (accept challenge), then joiner, else the tip. createInfo is
	/// read without a check there, so it must be present.
	/// </summary>
	private void checkPKMatchInfo(CompititionMatchItemModel vMatchInfo)
	{
		//check is Finish. if yes, to get reward
		if (vMatchInfo.finish == "1")
		{
			//finish, check result
			if ((vMatchInfo.createInfo != null && vMatchInfo.createInfo.userId == AppUserDataManager.curUserId)
				|| (vMatchInfo.joinInfo != null && vMatchInfo.joinInfo.userId == AppUserDataManager.curUserId))
			{
				if (vMatchInfo.createInfo == null || vMatchInfo.joinInfo == null)
				{
					bool isCurIsWinner = false;
					// Example: a winUserId equal to curUserId gives true for the auto-finish
					// panel; any other value gives false.
					if (vMatchInfo.winUserId == AppUserDataManager.curUserId)
					{
						isCurIsWinner = true;
					}
					else
					{
						isCurIsWinner = false;
					}

					// Panels follow one pattern. An inactive panel is first registered with
					// BaseStackSequences_Controller.DoShowObjectStatic and activated, then filled;
					// an already active panel is only refilled.
					if (autoFinishPanel != null)
					{
                        if (!autoFinishPanel.gameObject.activeSelf)
                        {
                            BaseStackSequences_Controller.DoShowObjectStatic(autoFinishPanel.gameObject);
                            autoFinishPanel.gameObject.SetActive(true);
                        }

						autoFinishPanel.ShowDialogAutoFinish(ref vMatchInfo, isCurIsWinner);
					}
				}
				else if (this.ViewChallengeResultsPanel != null)
				{
                    if (!this.ViewChallengeResultsPanel.gameObject.activeSelf)
                    {
                        BaseStackSequences_Controller.DoShowObjectStatic(this.ViewChallengeResultsPanel.gameObject);
                        this.ViewChallengeResultsPanel.gameObject.SetActive(true);
                    }
					this.ViewChallengeResultsPanel.Show(vMatchInfo);
				}
			}
			else
			{
                string vActionMsg = XMLTools.ReadItemText("MenuSceneStr/PKMatchCanNotInTip");

                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideAlertBox);
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
			}
		}
		else
		{
			// The creator test comes first, so a creator whose match has no joiner sees the
			// waiting state, not the accept panel.
			if (AppUserDataManager.curUserId == vMatchInfo.createInfo.userId)
			{
				//this userModel create this
				ShowMatchCreateInfo(vMatchInfo);
			}
			else if (vMatchInfo.joinInfo == null)
			{
                //accept challenge
                ShowMatchAcceptChallenge(vMatchInfo);
			}
			else if (AppUserDataManager.curUserId == vMatchInfo.joinInfo.userId)
			{
                //this userModel join this
                ShowMatchJoinInfo(vMatchInfo);
			}
			else
			{
                //disable
                string vActionMsg = XMLTools.ReadItemText("MenuSceneStr/PKMatchCanNotInTip");

                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideAlertBox);
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
			}
		}
	}

    /// <summary>
    /// Shows the creator's view, chosen by createInfo.stat. "1" opens the continue panel. For "2"
    /// or "3", the joiner decides: with no joiner the WaitWeiCharAddIn dialog appears, joiner stat
    /// "1" shows WaitWeiChar, "2" the results panel, and "3" the finish tip. Other values show
    /// nothing.
    /// </summary>
    void ShowMatchCreateInfo(CompititionMatchItemModel matchInfo)
    {
        if (matchInfo.createInfo.stat == "1")
        {
            if (continuePKMatchPanel != null)
            {
                if (!continuePKMatchPanel.gameObject.activeSelf)
                {
                    BaseStackSequences_Controller.DoShowObjectStatic(continuePKMatchPanel.gameObject);
                    continuePKMatchPanel.gameObject.SetActive(true);
                }
                
                continuePKMatchPanel.ShowDialog(PKMatchState4Dialog.UserNotFinish, matchInfo);
            }
        }
        else if (matchInfo.createInfo.stat == "2" || matchInfo.createInfo.stat == "3")
        {
            if (matchInfo.joinInfo == null)
            {
                //waint for join
                if (waitPKMatchPanel != null)
                {
                    if (!waitPKMatchPanel.gameObject.activeSelf)
                    {
                        BaseStackSequences_Controller.DoShowObjectStatic(waitPKMatchPanel.gameObject);
                        waitPKMatchPanel.gameObject.SetActive(true);
                    }
                    
                    waitPKMatchPanel.ShowDialog(PKMatchState4Dialog.WaitWeiCharAddIn, matchInfo);
                }
            }
            else if (matchInfo.joinInfo.stat == "1")
            {
                //show dialog
                if (!waitPKMatchPanel.gameObject.activeSelf)
                {
                    BaseStackSequences_Controller.DoShowObjectStatic(waitPKMatchPanel.gameObject);
                    waitPKMatchPanel.gameObject.SetActive(true);
                }

                waitPKMatchPanel.ShowDialog(PKMatchState4Dialog.WaitWeiChar, matchInfo);
            }
            else if (matchInfo.joinInfo.stat == "2")
            {
                if (this.ViewChallengeResultsPanel != null)
                {
                    if (!this.ViewChallengeResultsPanel.gameObject.activeSelf)
                    {
                        BaseStackSequences_Controller.DoShowObjectStatic(this.ViewChallengeResultsPanel.gameObject);
                        this.ViewChallengeResultsPanel.gameObject.SetActive(true);
                    }
                    this.ViewChallengeResultsPanel.Show(matchInfo);
                }
            }
            else if (matchInfo.joinInfo.stat == "3")
            {
                string vActionMsg = XMLTools.ReadItemText("MenuSceneStr/PKMatchFinishTip");

                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideAlertBox);
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
            }
        }
    }

    /// <summary>
    /// The accept panel is registered and activated on every call, without the activeSelf test used
    /// for the other panels, then shown with the match and true.
    /// </summary>
    void ShowMatchAcceptChallenge(CompititionMatchItemModel matchInfo)
    {
        if (this.AcceptChallengePanel != null)
        {
            BaseStackSequences_Controller.DoShowObjectStatic(this.AcceptChallengePanel.gameObject);
            this.AcceptChallengePanel.gameObject.SetActive(true);
            
            this.AcceptChallengePanel.Show(matchInfo, true);
        }
        else
        {
            Debug.LogError("AcceptChallengePanel is null");
        }
    }

    /// <summary>
    /// continuePKMatchPanel calls this method by name after ShowMatchJoinInfo wires it up. It
    /// continues the stored match once and then clears _tMatchInfo, so a second message does
    /// nothing.
    /// </summary>
    void joinAcceptChallengeContinue()
    {
        if (_tMatchInfo != null)
        {
            continuePKMatchAction(_tMatchInfo);
        }
        _tMatchInfo = null;
    }

    /// <summary>
    /// Shows the joiner's view, chosen by joinInfo.stat. "1" stores the match and opens the
    /// continue panel. For "2" or "3", the creator decides: createInfo.stat "1" shows WaitGameUser,
    /// "2" the results panel, and "3" the finish tip. Other values show nothing.
    /// </summary>
    void ShowMatchJoinInfo(CompititionMatchItemModel matchInfo)
    {
        if (matchInfo.joinInfo.stat == "1")
        {
            _tMatchInfo = matchInfo;

            if (continuePKMatchPanel != null)
            {
                if (!continuePKMatchPanel.gameObject.activeSelf)
                {
                    BaseStackSequences_Controller.DoShowObjectStatic(continuePKMatchPanel.gameObject);
                    continuePKMatchPanel.gameObject.SetActive(true);
                }
                
                // The panel sends joinAcceptChallengeContinue to this GameObject, which continues
                // the match stored in _tMatchInfo above.
                continuePKMatchPanel.SendMessageObject = gameObject;
                continuePKMatchPanel.SendMessageFunctionName = "joinAcceptChallengeContinue";
                
                continuePKMatchPanel.ShowDialog(PKMatchState4Dialog.UserNotFinish, matchInfo, true);
            }
        }
        else if (matchInfo.joinInfo.stat == "2" || matchInfo.joinInfo.stat == "3")
        {
            if (matchInfo.createInfo.stat == "1")
            {
                if (!waitPKMatchPanel.gameObject.activeSelf)
                {
                    BaseStackSequences_Controller.DoShowObjectStatic(waitPKMatchPanel.gameObject);
                    waitPKMatchPanel.gameObject.SetActive(true);
                }
                
                waitPKMatchPanel.ShowDialog(PKMatchState4Dialog.WaitGameUser, matchInfo);
            }
            else if (matchInfo.createInfo.stat == "2")
            {
                if (this.ViewChallengeResultsPanel != null)
                {
                    if (!this.ViewChallengeResultsPanel.gameObject.activeSelf)
                    {
                        BaseStackSequences_Controller.DoShowObjectStatic(this.ViewChallengeResultsPanel.gameObject);
                        this.ViewChallengeResultsPanel.gameObject.SetActive(true);
                    }
                    this.ViewChallengeResultsPanel.Show(matchInfo);
                }
            }
            else if (matchInfo.createInfo.stat == "3")
            {
                string vActionMsg = XMLTools.ReadItemText("MenuSceneStr/PKMatchFinishTip");

                uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideAlertBox);
                showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
            }
        }
    }

	/// <summary>
	/// Failure of the single-match load. The button only closes the alert, and the pending marker
	/// is cleared so the next challenge string can load.
	/// </summary>
	private void loadOnePKMatchInfoActionFail(MyControllerAction action)
	{
		Debug.Log("loadOnePKMatchInfoActionFail");

		hideAlertBox();
		
		AppServiceGetOnePKMatchInfoRespone resp = action.resultObj as AppServiceGetOnePKMatchInfoRespone;
		uiController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(onRetryActionWhenloadOnePKMatchInfoActionError);
        string vActionMsg;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            vActionMsg = resp._msg;
        }
        else
        {
            Debug.LogWarning("loadOnePKMatchInfoAction Fail msg!!!");
            vActionMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }
        showAlertBox(vActionMsg, 3, 1, new string[]{"Ok"}, string.Empty);
		
		loadOnePKMatchReq = null;
	}
	
	private void onRetryActionWhenloadOnePKMatchInfoActionError()
	{
		hideAlertBox();
	}
	#endregion
}
