/*
 * Runs the launch scene's startup and account flow against the server through mUI. Start loads the
 * text XML and requests the game's tuning values, then CheckToken either runs the user check or
 * opens the login panel. Each server step is an AppActions object run with a success and a fail
 * callback. A passing user check chains to the user resource list, then the shop car list, then
 * afterInitUserData. Every failure shows the shared alert box after first assigning
 * mUI.retryCheckingBtnActionEvent, and that assignment decides what its OK or Retry button does.
 * Login, register, set-name and account-switch paths all return to checkUserInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.XPath;

public class MyLaunch : MonoBehaviour
{
    /// <summary>
    /// All panels and the single alert box go through this component; a new dialog replaces
    /// whatever the box was showing.
    /// </summary>
    public MyLaunchUI mUI;
    public UIButton testBtn;
    /// <summary>
    /// Copied from each check-user response; IsCurrentUserBind treats only "Y" as bound.
    /// </summary>
    private string CurrentUserHasAccout;
    /// <summary>
    /// Updated only when the check-user response carries userInfo, so a response without it leaves
    /// the earlier name in place.
    /// </summary>
    private string CurrentUserName;

    /// <summary>
    /// Shows the waiting box, then asks the server what the current user must do next. It is called
    /// after the token check, login, register and a saved name, so every account path rejoins here.
    /// </summary>
    public void checkUserInfo()
    {
        this.showAlertBox(string.Empty, 1, 2, null, string.Empty);

        // Clears the flag that newTestUserCheckInfoAction sets, so afterInitUserData will not
        // start the game on its own for a normal check.
        AppService.setIsTestUser(false);

        new AppActions.CheckUser(this)
        {
            successCallBackFunc = this.checkUserActionSuccess,
            failCallBackFunc = this.checkUserActionFail
        }.run();
    }
    /// <summary>
    /// Download address taken from a mustUpgrade or update failure; while it is empty the update
    /// button does nothing.
    /// </summary>
    private string _vUrl = string.Empty;
    /// <summary>
    /// An empty action from the server means the user is ready, so loading continues with the
    /// resource list. "setUserInfo" opens the name panel. Every other action only logs or does
    /// nothing, which leaves startup waiting with the box hidden. resp is used without a null check
    /// here.
    /// </summary>
    private void checkUserActionSuccess(MyControllerAction action)
    {
        Debug.Log("checkUserActionSuccess");
        hideAlertBox();

        AppServiceCheckUserRespone resp = action.resultObj as AppServiceCheckUserRespone;

        string action_name = resp.action;
        CurrentUserHasAccout = resp.hasAccout;
        if (resp.userInfo != null)
        {
            CurrentUserName = resp.userInfo.name;
        }
        
        if (action_name == null || action_name == string.Empty)
        {
            this.loadUserResList();
        }
        else
        {
            switch (action_name)
            {
                case "setUserInfo":
                    showSetUserInfoPanel();
                    break;
                case "loginExpired":
                    break;
                case "TODO_B":
                    break;
                default:
                    Debug.Log("Default Function");
                    break;
            }
        }

    }
    /// <summary>
    /// Picks the alert text and the OK handler from resp.action. For loginExpired, mustUpgrade and
    /// update, the text and handler are set only when _msg is non-empty. For example, "update" with
    /// an empty _msg shows blank text and keeps the previously assigned handler, but still stores
    /// resp.url. Unknown actions also leave the text blank.
    /// </summary>
    private void checkUserActionFail(MyControllerAction action)
    {
        AppServiceCheckUserRespone resp = (action.resultObj as AppServiceCheckUserRespone);

        this.hideAlertBox();
        string content = string.Empty;
        if (resp != null)
        {
            string action_name = resp.action;
            if (!string.IsNullOrEmpty(action_name))
            {
                switch (action_name)
                {
                    case "setUserInfo":
                        showSetUserInfoPanel();
                        // Returns before the alert so the name panel is shown on its own.
                        return;
                    case"loginExpired":
                        if(!string.IsNullOrEmpty(resp._msg))
                        {
                            content = resp._msg;
                            mUI.retryCheckingBtnActionEvent = onLoginExpiredActionWhenError;
                        }
                        break;
                    case"mustUpgrade":
                        if (!string.IsNullOrEmpty(resp._msg))
                        {
                            content = resp._msg;
                            mUI.retryCheckingBtnActionEvent = onOpenUrlToUpdateGame;
                        }

                        // 拿下载的URL地址
                        _vUrl = resp.url;
                        break;
                    case"update":
                        if (!string.IsNullOrEmpty(resp._msg))
                        {
                            content = resp._msg;
                            mUI.retryCheckingBtnActionEvent = onOpenUrlToUpdateGame;
                        }
                        
                        // 拿下载的URL地址
                        _vUrl = resp.url;
                        break;
                    default:
                        break;
                } 
            }
            else
            {
                // The server sent no action, so a localized generic error is shown and OK opens
                // the login panel.
                content = XMLTools.ReadItemText("LaunchSceneErrorStr/UserInfoErrorStr");
                this.mUI.retryCheckingBtnActionEvent = onLoginExpiredActionWhenError;
            }
            showAlertBox(content, 3, 1, new string[] { "Ok" }, string.Empty);
        }
        else
        {
            // The result was missing or of another type; the button reads "Retry" but it opens the
            // login panel.
            content = "checkUserActionFail resp = null";
            this.mUI.retryCheckingBtnActionEvent = onLoginExpiredActionWhenError;
            showAlertBox(content, 3, 1, new string[] { "Retry" }, string.Empty);
        }
    }

    private void onOpenUrlToUpdateGame()
    {
        if(_vUrl != string.Empty)
        Application.OpenURL(_vUrl);
    }

    /// <summary>
    /// OK handler for expired or failed user checks: closes the box and sends the user to login.
    /// </summary>
    private void onLoginExpiredActionWhenError()
    {
        hideAlertBox();
        mUI.ShowLoginPanel(true);
    }

    private void onOkActionWhenError()
    {
        hideAlertBox();
    }

    /// <summary>
    /// Closes the box and repeats the whole user check.
    /// </summary>
    private void onRetryActionWhenError()
    {
        hideAlertBox();
        this.checkUserInfo();
    }

    /// <summary>
    /// Hides the name panel and shows the waiting box before reading the input. Only a null name is
    /// caught here; the error's Retry reopens the panel. Any other string is sent to the server.
    /// </summary>
    public void setUserInfoAction()
    {
        this.mUI.showSetUserInfoPanel(false);
        this.showAlertBox(string.Empty, 1, 2, null, string.Empty);
        AppServiceSetUserInfoRequest myRequest = new AppServiceSetUserInfoRequest();
        myRequest.name = this.mUI.getUserNameInput();
        // 输入框为空
        if (myRequest.name == null)
        {
            string content = XMLTools.ReadItemText("LaunchSceneErrorStr/RegUserInfoNameNullStr");

            // This showAlertBox replaces the waiting box shown above, because both use the same
            // UI.
            this.mUI.retryCheckingBtnActionEvent = this.onRetryActionWhenSetUserInfoError;
            this.showAlertBox(content, 3, 1, new string[] { "Retry" }, string.Empty);
            return;
        }

        new AppActions.SetUserInfo(this)
        {
            request = myRequest,
            successCallBackFunc = this.setUserInfoActionSuccess,
            failCallBackFunc = this.setUserInfoActionFail
        }.run();
    }

    /// <summary>
    /// Re-runs the user check so the server can now return an empty action and let startup
    /// continue.
    /// </summary>
    private void setUserInfoActionSuccess(MyControllerAction action)
    {
        this.hideAlertBox();

        // 隐藏
        this.mUI.showSetUserInfoPanel(false);

        // 重新请求checkUserInfo
        this.checkUserInfo();
    }

    /// <summary>
    /// resp is read without a null check. The server's _msg is preferred, with a localized
    /// fallback, and OK reopens the name panel.
    /// </summary>
    private void setUserInfoActionFail(MyControllerAction action)
    {

        AppServiceSetUserInfoRespone resp = (action.resultObj as AppServiceSetUserInfoRespone);
        string content = string.Empty;

        // 先隐藏
        this.hideAlertBox();
        this.mUI.showSetUserInfoPanel(false);

        // 使用服务器端的错误吗，失败的时候，服务器端一般都会有回应
        if (string.IsNullOrEmpty(resp._msg))
        {
            content = XMLTools.ReadItemText("LaunchSceneErrorStr/RegUserInfoErrorStr");
        }
        else
        {
            content = resp._msg;

        }

        // 提示
        this.mUI.retryCheckingBtnActionEvent = this.onRetryActionWhenSetUserInfoError;

        this.showAlertBox(content, 3, 1, new string[] { "Ok" }, string.Empty);
    }
    

    /// <summary>
    /// Closes the box and reopens the name panel with its input reset.
    /// </summary>
    private void onRetryActionWhenSetUserInfoError()
    {
        this.hideAlertBox();
        this.showSetUserInfoPanel();
    }

    /// <summary>
    /// First network step, from Start and from its own Retry; success goes on to CheckToken.
    /// </summary>
    private void getGameInfoAction()
    {
        this.showAlertBox(string.Empty, 1, 2, null, string.Empty);

        new AppActions.GetDifficultyRate(this)
        {
            successCallBackFunc = this.getGameInfoActionSuccess,
            failCallBackFunc = this.getGameInfoActionFail
        }.run();
    }

    /// <summary>
    /// Copies the server's tuning values into the GameInfo statics through AnalyzeModelInfo's
    /// string parsers. The waiting box is not hidden here: CheckToken either hides it or calls
    /// checkUserInfo, which shows it again.
    /// </summary>
    private void getGameInfoActionSuccess(MyControllerAction action)
    {
        Debug.Log("getGameInfoActionSuccess");

        AppServiceGetDifficultyRateRespone resp = action.resultObj as AppServiceGetDifficultyRateRespone;
        GameInfo.difficultyRate = AnalyzeModelInfo.StrToInt(resp.difficultyRate);
        GameInfo.disSingleScore = AnalyzeModelInfo.StrToInt(resp.disSingleScore);
        GameInfo.coinSingleScore = AnalyzeModelInfo.StrToInt(resp.coinSingleScore);
        GameInfo.carSingleScore = AnalyzeModelInfo.StrToInt(resp.carSingleScore);
        GameInfo.raceLevelTime = AnalyzeModelInfo.StrToFloat(resp.raceLevelTime);
        GameInfo.raceAddModulus = AnalyzeModelInfo.StrToFloat(resp.raceAddModulus);
        GameInfo.raceSpeed = AnalyzeModelInfo.StrToFloat(resp.raceSpeed);
        // Only the exact string "Y" turns the module on; null, empty or any other value turns it
        // off.
        if (resp.weChatCompititionModule != null && resp.weChatCompititionModule != string.Empty && resp.weChatCompititionModule == "Y")
        {
            GameInfo.curIsOpenWeChatCompititionModule = true;
        }
        else
        {
            GameInfo.curIsOpenWeChatCompititionModule = false;
        }

        // Each gem-cost array is refilled from a comma-separated list only when the string is
        // non-empty; otherwise GameInfo keeps its current array.
        if (resp.fillOillGemInfo != null && resp.fillOillGemInfo != string.Empty)
        {
            MyFunc.FillIntArrByStrAndSpaceChar (ref GameInfo.userUseContinueAddOilItemNeedGemNo , ',',resp.fillOillGemInfo);
        }

        if (resp.fillHPGemInfo != null && resp.fillHPGemInfo != string.Empty)
        {
            MyFunc.FillIntArrByStrAndSpaceChar (ref GameInfo.userUseContinueHealItemNeedGemNo , ',',resp.fillHPGemInfo);
        }

        // Splits on commas with no null check, so giftProportion must be present. For example,
        // "0.5,0.3,0.2" becomes {0.5, 0.3, 0.2}, one float per entry.
        string[] strArr = resp.giftProportion.Split(',');
        float[] fArr = new float[strArr.Length];
        for (int i = 0; i < fArr.Length;i ++)
        {
            fArr[i] = AnalyzeModelInfo.StrToFloat(strArr[i]);
        }
        GameInfo.giftProportion = fArr;

        CheckToken();
    }

    /// <summary>
    /// Prefers the server's _msg over the localized text; Retry requests the game info again.
    /// </summary>
    private void getGameInfoActionFail(MyControllerAction action)
    {
        AppServiceGetDifficultyRateRespone resp = action.resultObj as AppServiceGetDifficultyRateRespone;

        this.hideAlertBox();

        Debug.Log(resp._msg + "getGameInfoActionFail");

        this.mUI.retryCheckingBtnActionEvent = this.onRetryActionWhenGetGameInfoActionError;

        string content = string.Empty;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            content = resp._msg;
        }
        else
        {
            Debug.LogWarning("get Game Info Action Fail msg!!!");

            content = XMLTools.ReadItemText ("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }

        this.showAlertBox(content, 3, 1, new string[] { "Retry" }, string.Empty);
    }

    private void onRetryActionWhenGetGameInfoActionError()
    {
        this.hideAlertBox();
        this.getGameInfoAction();
    }

    /// <summary>
    /// Sends an empty request; success only moves on to the shop car list, and the response data is
    /// not read here.
    /// </summary>
    private void loadUserResList()
    {
        this.showAlertBox(string.Empty, 1, 2, null, string.Empty);

        Debug.Log("loadUserResList");

        AppServiceGetUserResListRequest myRequest = new AppServiceGetUserResListRequest();

        new AppActions.GetUserResList(this)
        {
            request = myRequest,
            successCallBackFunc = this.getUserResListActionSuccess,
            failCallBackFunc = this.getUserResListActionFail
        }.run();

    }

    private void getUserResListActionSuccess(MyControllerAction action)
    {
        Debug.Log("getUserResListActionSuccess");

        this.hideAlertBox();

        this.loadShopCarList();
    }

    /// <summary>
    /// resp._msg is read without a null check; Retry runs loadUserResList again.
    /// </summary>
    private void getUserResListActionFail(MyControllerAction action)
    {
        Debug.Log("getUserResListActionFail");

        this.hideAlertBox();

        AppServiceGetUserResListRespone resp = (action.resultObj as AppServiceGetUserResListRespone);

        this.mUI.retryCheckingBtnActionEvent = this.onRetryActionWhenLoadUserResListError;

        string content = string.Empty;
        if (resp._msg != string.Empty && resp._msg != null)
        {
            content = resp._msg;
        }
        else
        {
            Debug.LogWarning("load user res list fail msg!!!");

            // Reuses the game-info error text key.
            content = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
        }

        this.showAlertBox(content, 3, 1, new string[] { "Retry" }, string.Empty);
    }

    private void onRetryActionWhenLoadUserResListError()
    {
        this.hideAlertBox();
        this.loadUserResList();
    }

    /// <summary>
    /// Returns the car list held by AppShopDataManager.
    /// </summary>
    private ArrayList getShopCarsList()
    {
        ArrayList carList = AppShopDataManager.getCarList().getList();

        return carList;
    }
    /// <summary>
    /// Third step of a passing user check; success leads to afterInitUserData.
    /// </summary>
    private void loadShopCarList()
    {
        Debug.Log("loadShopCarList");

        this.showAlertBox(string.Empty, 1, 2, null, string.Empty);

        new AppActions.GetShopCarList(this)
        {
            successCallBackFunc = this.getShopCarListActionSuccess,
            failCallBackFunc = this.getShopCarListActionFail
        }.run();
    }

    /// <summary>
    /// Records when the car list was loaded. Only a non-null list continues; otherwise startup
    /// stops with the box hidden and only a warning in the log.
    /// </summary>
    private void getShopCarListActionSuccess(MyControllerAction action)
    {
        Debug.Log("getShopCarListActionSuccess");

        GameInfo.menuLoadShopCarListTime = Time.time;

        this.hideAlertBox();


        AppServiceGetShopCarListRespone resp = (action.resultObj as AppServiceGetShopCarListRespone);
        if (resp.list != null)
        {
            this.afterInitUserData();
        }
        else
        {
            Debug.LogWarning("getshopcarList action list is null!!!");
        }
    }

    /// <summary>
    /// Sets the Retry handler to reload the car list before the alert is built.
    /// </summary>
    private void getShopCarListActionFail(MyControllerAction action)
    {
        Debug.Log("getShopCarListActionFail");
        this.hideAlertBox();

        AppServiceGetShopCarListRespone resp = (action.resultObj as AppServiceGetShopCarListRespone);

        this.mUI.retryCheckingBtnActionEvent = this.onRetryActionWhenLoadShopListError;

        if (mUI)
        {
            string content = string.Empty;
            if (resp._msg != string.Empty && resp._msg != null)
            {
                content = resp._msg;
            }
            else
            {
                Debug.LogWarning("Load shop Car List Fail msg!!!");

                content = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
            }
            this.showAlertBox(content, 3, 1, new string[] { "Retry" }, string.Empty);

        }
    }

    /// <summary>
    /// Only closes the box; CheckBindAndShowTips uses it as the Cancel action.
    /// </summary>
    private void onRetryActionWhenLoadError()
    {
        this.hideAlertBox();
    }

    /// <summary>
    /// OK after a failed login: reopens the login panel with its fields kept.
    /// </summary>
    private void onRetryActionWhenLoginError()
    {
        this.hideAlertBox();
        mUI.ShowLoginPanel(true);
    }

    /// <summary>
    /// Used after login input fails validation: reopens the login panel and clears its data.
    /// </summary>
    private void onRetryActionWhenLoginErrorAndResetLoginPanel()
    {
        this.hideAlertBox();
        mUI.ShowLoginPanel(true);
        mUI.ReSetLoginData();
    }

    /// <summary>
    /// Closes the box, disables the start button and opens the register panel.
    /// </summary>
    void OnButtonClickAboutRegist()
    {
        this.hideAlertBox();
        this.mUI.setUIStartBtnReady(false);
        this.mUI.ShowRegistPanel(true);
        
    }

    /// <summary>
    /// OK after a failed register, and also the OK of the unbound-account tip: disables start and
    /// opens the register panel.
    /// </summary>
    private void onRetryActionWhenRegistError()
    {
        this.hideAlertBox();
        this.mUI.setUIStartBtnReady(false);
        this.mUI.ShowRegistPanel(true);
    }

    /// <summary>
    /// Closes the box and requests the shop car list again.
    /// </summary>
    private void onRetryActionWhenLoadShopListError()
    {
        this.hideAlertBox();
        this.loadShopCarList();
    }

    /// <summary>
    /// Used after register input fails validation: clears the register panel's fields.
    /// </summary>
    private void onResetRegistPanelInfoAboutError()
    {
        this.hideAlertBox();
        mUI.OnResetRegistPanelInfor();
    }

    /// <summary>
    /// Makes sure a GameObject named "UnityGameDelegate" with a GameDelegate exists. It is looked
    /// up by name and created only if missing. Then the two stored sound settings are read, each on
    /// only when equal to "Y".
    /// </summary>
    private void Awake()
    {
        GameObject gobj = GameObject.Find("UnityGameDelegate");
        if (gobj == null)
        {
            gobj = new GameObject();
            gobj.name = "UnityGameDelegate";
            gobj.AddComponent<GameDelegate>();
        }



        if (AppDefaultData.getBgSoundState() == "Y")
        {
            GameInfo.isOpenGameBackSound = true;
        }
        else
        {
            GameInfo.isOpenGameBackSound = false;
        }

        if (AppDefaultData.getActionSoundState() == "Y")
        {
            GameInfo.isOpenGameSoundOutSideBackGroundSound = true;
        }
        else
        {
            GameInfo.isOpenGameSoundOutSideBackGroundSound = false;
        }
    }

    /// <summary>
    /// The XML must load first, because every later error text comes from XMLTools.ReadItemText.
    /// The start button stays disabled until afterInitUserData. initData runs before the game-info
    /// request, whose success calls CheckToken and reads AppDefaultData.
    /// </summary>
    void Start()
    {
        XMLTools.LoadFile("XML/textInfoXml.xml", true);
        this.mUI.setUIStartBtnReady(false);

        AppDefaultData.initData();
        this.getGameInfoAction();
    }


    /// <summary>
    /// Every request shows style 1 with empty text while waiting. Every error or prompt uses style
    /// 3 with labeled buttons.
    /// </summary>
    private void showAlertBox(string content, int styleIndex, int btnCount = 2, string[] btnTits = null, string tit = "")
    {
        this.mUI.showCheckingUI(content, styleIndex, btnCount, btnTits, tit);
    }

    private void hideAlertBox()
    {
        this.mUI.hideCheckingUI();
    }

    // 注册测试用户
    private void newTestUserCheckInfoAction(GameObject obj)
    {
        // Same request as checkUserInfo but with the test flag set, so afterInitUserData calls
        // startGame as soon as loading finishes.
        this.mUI.setUIStartBtnReady(false);
        this.showAlertBox(string.Empty, 1, 2, null, string.Empty);

        //! 标注这次checkUserAction是用来注册testUser
        AppService.setIsTestUser(true);

        new AppActions.CheckUser(this)
        {
            successCallBackFunc = this.checkUserActionSuccess,
            failCallBackFunc = this.checkUserActionFail
        }.run();
    }

    /// <summary>
    /// Registers the challenge and back-key delegates that startGame cancels. A test user starts
    /// the game, but the code still goes on to set the start button. LoginPanel or Switch enables
    /// the button; any other panel type leaves it disabled.
    /// </summary>
    private void afterInitUserData()
    {
        Debug.LogWarning("afterInitUserData!!!");
        GameDelegate.RegisterAcceptChallengeDelegate(OnAcceptWechatChallenge);
        GameDelegate.RegisterAndroidBackKeyPressDelegate(OnShowExitGameAlert);

        if (AppService.getIsTestUser())
        {
            this.startGame();
        }

        switch (mUI.GetLoginPanel())
        {
            case EnumLoginPanelType.LoginPanel:
                this.mUI.setUIStartBtnReady(true);
                break;
            case EnumLoginPanelType.Switch:
                this.mUI.setUIStartBtnReady(true, 0);
                break;
        }

        mUI.setUILogoActive(true);

        Debug.Log("OK!!!!");
    }

    /// <summary>
    /// Any non-empty payload starts the game; the method returns false in every case.
    /// </summary>
    private bool OnAcceptWechatChallenge(string jsonStr)
    {
        Debug.LogWarning("OnAcceptWechatChallenge!!!");
        if (jsonStr != null && jsonStr != string.Empty)
        {
            this.startGame();
        }
        return false;
    }

    /// <summary>
    /// Opens the name panel and resets its contents.
    /// </summary>
    private void showSetUserInfoPanel()
    {
        mUI.showSetUserInfoPanel(true);
        mUI.ReSetUserInfoPanel();
    }

    /// <summary>
    /// Cancels the GameDelegate callbacks before leaving the scene, then loads scene index 1
    /// through AutoFade with 0.5 second timings and black.
    /// </summary>
    public void startGame()
    {
        Debug.LogWarning("lanch scene CancelAcceptChallengeDelegate ");
        GameDelegate.CancelAcceptChallengeDelegate();
        GameDelegate.CancelGameApplicationDelegate();
        GameDelegate.CancelAndroidBackKeyPressDelegate();


        AutoFade.LoadLevel(1, 0.5f, 0.5f, Color.black);
    }

    /// <summary>
    /// True while the exit prompt is open, so the next back press closes it instead of opening
    /// another.
    /// </summary>
    bool isShowExitGameAlert = false;
    //处理 Android 返回键逻辑
    private void OnShowExitGameAlert()
    {
        // A second back press acts like Cancel.
        if(isShowExitGameAlert){
            OnShowExitGameAlertCancel();
        }else{
            Debug.LogWarning("Android back key press in launch scene!!!");
 
            isShowExitGameAlert = true;
 
            //提示框内容
            string content = XMLTools.ReadItemText ("LaunchSceneErrorStr/ExitGameAlertStr");
            string exitTit = XMLTools.ReadItemText("LaunchSceneErrorStr/ExitGameAlertTitStr"); 
            //点取消  关闭提示框
            mUI.exitCheckingBtnActionEvent = OnShowExitGameAlertCancel;
            //点OK 退出游戏
            mUI.retryCheckingBtnActionEvent = OnShowExitGameAlertDoExit;
 
            showAlertBox(content, 3, 2, new string[] { "Ok", "Cancel" }, exitTit);
        }
 
    }
 
    /// <summary>
    /// Closes the prompt and quits the application.
    /// </summary>
    private void OnShowExitGameAlertDoExit()
    {
        hideAlertBox();
 
        Application.Quit();
    }
 
    /// <summary>
    /// Closes the prompt and clears the flag so the next back press opens it again.
    /// </summary>
    private void OnShowExitGameAlertCancel()
    {
        hideAlertBox();
        isShowExitGameAlert = false;
    }

    #region 账号系统

    /// <summary>
    /// Both fields must be non-empty, or the input error's OK reopens and resets the login panel.
    /// The password is sent as AppService.md5 of the input, never as typed.
    /// </summary>
    public void OnRunLoginHttpService() 
    {
        if (!IsValidRegistUserInfo(mUI.GetLoginUserName(), mUI.GetLoginUserPassword()))
        {
            this.mUI.retryCheckingBtnActionEvent = this.onRetryActionWhenLoginErrorAndResetLoginPanel;
            string mInfo = XMLTools.ReadItemText("Login/InValid");
            this.showAlertBox(mInfo, 3, 1, new string[] { "Ok" }, string.Empty);
            return;
        }

        this.showAlertBox(string.Empty, 1, 2, null, string.Empty);
        AppServiceLoginUserRequest myRequest = new AppServiceLoginUserRequest();
        myRequest.login_name = mUI.GetLoginUserName();
        myRequest.login_pwd = AppService.md5(mUI.GetLoginUserPassword());
        new AppActions.UserLoginRequest(this)
        {
            request = myRequest,
            successCallBackFunc = UserLoginSuccess,
            failCallBackFunc = UserLoginFail
        }.run();
    }

    /// <summary>
    /// Clears the login fields and rejoins the user check.
    /// </summary>
    private void UserLoginSuccess(MyControllerAction action)
    {
        mUI.ReSetLoginData();
        hideAlertBox();
        this.checkUserInfo();
    }

    /// <summary>
    /// resp._msg is read without a null check; OK reopens the login panel with its fields kept.
    /// </summary>
    private void UserLoginFail(MyControllerAction action)
    {
        hideAlertBox();
        AppServiceLoginUserRespone resp = (action.resultObj as AppServiceLoginUserRespone);
        this.mUI.retryCheckingBtnActionEvent = this.onRetryActionWhenLoginError;

        if (mUI)
        {
            string content = string.Empty;
            if (resp._msg != string.Empty && resp._msg != null)
            {
                content = resp._msg;
            }
            else
            {
                Debug.LogWarning("Load shop Car List Fail msg!!!");
                content = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
            }

            this.showAlertBox(content, 3, 1, new string[] { "Ok" }, string.Empty);
        }
    }

    /// <summary>
    /// Same checks and hashing as login, using the register panel's fields; an input error clears
    /// that panel.
    /// </summary>
    public void OnRunRegistHttpService()
    {
        if (!IsValidRegistUserInfo(mUI.GetRegistPanelUserName(), mUI.GetRegistPanelUserPassword()))
        {
            this.mUI.retryCheckingBtnActionEvent = this.onResetRegistPanelInfoAboutError;
            string mInfo = XMLTools.ReadItemText("Login/InValid");
            this.showAlertBox(mInfo, 3, 1, new string[] { "Ok" }, string.Empty);
            return;
        }

        this.showAlertBox(string.Empty, 1, 2, null, string.Empty);
        AppServiceRegistUserRequest myRequest = new AppServiceRegistUserRequest();
        myRequest.login_name = mUI.GetRegistPanelUserName();
        myRequest.login_pwd = AppService.md5(mUI.GetRegistPanelUserPassword());
        new AppActions.UserRegistRequest(this)
        {
            request = myRequest,
            successCallBackFunc = UserRegistSuccess,
            failCallBackFunc = UserRegistFail
        }.run();
    }

    /// <summary>
    /// Closes the register panel and rejoins the user check.
    /// </summary>
    private void UserRegistSuccess(MyControllerAction action)
    {
        mUI.ShowRegistPanel(false);
        hideAlertBox();
        this.checkUserInfo();
    }

    /// <summary>
    /// OK reopens the register panel; the server's _msg is preferred over the localized text.
    /// </summary>
    private void UserRegistFail(MyControllerAction action)
    {
        hideAlertBox();
        AppServiceRegistUserRespone resp = (action.resultObj as AppServiceRegistUserRespone);

        this.mUI.retryCheckingBtnActionEvent = this.onRetryActionWhenRegistError;

        if (mUI)
        {
            string content = string.Empty;
            if (resp._msg != string.Empty && resp._msg != null)
            {
                content = resp._msg;
            }
            else
            {
                Debug.LogWarning("Load shop Car List Fail msg!!!");
                content = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
            }

            this.showAlertBox(content, 3, 1, new string[] { "Ok" }, string.Empty);
        }
    }

    /// <summary>
    /// Both login and register use this check, and only emptiness is tested. For example, ("a", "")
    /// gives false and ("a", "b") gives true.
    /// </summary>
    private bool IsValidRegistUserInfo(string vUserName , string vUserPassword)
    {
        if (string.IsNullOrEmpty(vUserName))
        {
            return false;
        }

        if (string.IsNullOrEmpty(vUserPassword))
        {
            return false;
        }

        return true;
    }
    #endregion

    #region 实现账号的切换
    /// <summary>
    /// A stored user runs the user check and returns true. Otherwise the waiting box from the
    /// game-info step is closed, the login panel is opened, and the method returns false.
    /// </summary>
    public bool CheckToken() 
    {
        if (AppDefaultData.IsCurrentUserExist())
        {
            this.checkUserInfo();
            mUI.SetLoginScale(false);
            return true;
        }
        this.hideAlertBox();
        mUI.SetLoginScale(true);
        mUI.ShowLoginPanel(true);
        return false;
	}

    /// <summary>
    /// True only when the last check-user response gave exactly "Y"; null, empty or any other value
    /// gives false.
    /// </summary>
    public bool IsCurrentUserBind()
    {
        if (string.IsNullOrEmpty(CurrentUserHasAccout))
        {
            return false;
        }

        if (CurrentUserHasAccout.Equals("Y"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A bound user gets their stored name; otherwise the localized unbound label is returned.
    /// </summary>
    public string GetBindLabel()
    {
        if (IsCurrentUserBind())
        {
            return CurrentUserName;
        }

        return XMLTools.ReadItemText("Login/UnBind");
    }

    /// <summary>
    /// Does nothing for a bound user. An unbound user gets a prompt: OK opens the register panel
    /// and Cancel only closes the box.
    /// </summary>
    public void CheckBindAndShowTips()
    {
        if (!IsCurrentUserBind())
        {
            this.mUI.retryCheckingBtnActionEvent = this.onRetryActionWhenRegistError;
            this.mUI.exitCheckingBtnActionEvent = this.onRetryActionWhenLoadError;
            string mInfo = XMLTools.ReadItemText("Login/UnBindTips");
            string mTitle = XMLTools.ReadItemText("Login/UnBindTips_Title");
            this.showAlertBox(mInfo, 3, 2, new string[] { "Ok", "Cancel" }, mTitle);
        }
    }

    /// <summary>
    /// Holds the object passed to ShowSwitchDialog for ShowDialogAboutSwitchUser.
    /// </summary>
    private UnityEngine.Object _mObject;
    /// <summary>
    /// A bound user must confirm the switch first; an unbound user goes straight to the login
    /// panel.
    /// </summary>
    public void ShowSwitchDialog(GameObject vo)
    {
        _mObject = vo;

        if (IsCurrentUserBind())
        {
            this.mUI.retryCheckingBtnActionEvent = ShowDialogAboutSwitchUser;
            this.mUI.exitCheckingBtnActionEvent = ExitDialog;
            string mInfo = XMLTools.ReadItemText("Login/SwitchUser_Content");
            string mTitle = XMLTools.ReadItemText("Login/SwitchUser_Title");
            this.showAlertBox(mInfo, 3, 2, new string[] { "Ok", "Cancel" }, mTitle);
        }
        else
        {
            ShowDialogAboutSwitchUser();
        }
    }

    public void ExitDialog()
    {
        hideAlertBox();
    }

    /// <summary>
    /// Marks the login panel as Switch, the type afterInitUserData reads through GetLoginPanel. It
    /// then disables start, opens the login panel and closes the confirm box.
    /// </summary>
    public void ShowDialogAboutSwitchUser()
    {
        GameObject mOb = (GameObject)_mObject;
        mUI.SetLoginPanel(EnumLoginPanelType.Switch);
        mUI.setUIStartBtnReady(false);
        mUI.ShowLoginPanel(true);
        ExitDialog();
    }
    #endregion
}
