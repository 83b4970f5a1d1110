/*
 * Launch-screen view that MyLaunch drives. It switches the login, register, player-setup and bind
 * panels, the start button and the logo on and off, and hands input text and the chosen sex back
 * through getters. Every button handler forwards its work to mLaunch. The start button's readiness
 * flag gates clicks and also decides whether the bind panel is shown and refreshed. Update-check
 * dialogs go through a MyAlertController that is added to this GameObject on first use and reused
 * afterwards. The login panel's background scale is always recomputed from stored backup scales,
 * so repeated resizing does not accumulate.
 */
using UnityEngine;
using LitJson;

public class MyLaunchUI : MonoBehaviour
{

    public MyLaunch mLaunch;

    /// <summary>
    /// These two delegates are copied into the alert controller on every showCheckingUI call, so
    /// they must be assigned before a dialog is shown; changing them later does not affect a dialog
    /// that is already open.
    /// </summary>
    public MyTools.btnActionDelegate retryCheckingBtnActionEvent;

    public MyTools.btnActionDelegate exitCheckingBtnActionEvent;

    /// <summary>
    /// This is the same object that showSetUserInfoPanel and ShowSetPlayerPanel both toggle.
    /// </summary>
    public GameObject SerUserInfoPanel;

    /// <summary>
    /// 检查更新过程中显示对话框使用
    /// </summary>
    public GameObject UICheckingGrid;

    /// <summary>
    /// UIPanel Grid-sex
    /// </summary>
    public UISprite sexSelectedSprite;

    /// <summary>
    /// UILabel input
    /// </summary>
    public UIInput UserNameInput;

    /// <summary>
    /// startGame button 控制是否能点击StartBtn
    /// </summary>
    private bool isGameStartBtnCanClick = false;

    /// <summary>
    /// startGame button
    /// </summary>
    public UIButton startBtn;

    /// <summary>
    /// version Label
    /// </summary>
    public UILabel versionLabel;

    /// <summary>
    /// logo
    /// </summary>
    public UISprite logo;

    /// <summary>
    /// Login Infomation Panel
    /// </summary>
    public GameObject LoginPanel, RegistPanel;

    /// <summary>
    /// RegistPanel UserName
    /// </summary>
    public UIInput RegistPanelUserNameLabel;

    /// <summary>
    /// RegistPanel UserPassword
    /// </summary>
    public UIInput RegistPanelUserPasswordLabel;

    /// <summary>
    /// Is Service is Run Immediacy
    /// </summary>
    private bool _IsImmediacy = false;

    /// <summary>
    /// Immediacy
    /// </summary>
    public bool IsImmediacy
    {
        get { return _IsImmediacy; }
        set { _IsImmediacy = value; }
    }

    /// <summary>
    /// Login Panel UserName
    /// </summary>
    public UIInput LoginPanelUserNameLabel;

    /// <summary>
    /// Login Panel UserPassword
    /// </summary>
    public UIInput LoginPanelUserPasswordLabel;

    public GameObject BindPanelObject;

    public UILabel BindPanelLabel;

    public GameObject LoginPanelBackButtonObject,
                      LoginPanelBGObject,
                      LoginPanelBlueObject,
                      QuickPlayGameObject;

    /// <summary>
    /// These are the amounts subtracted from each object's y scale when SetLoginScale shrinks the
    /// login panel.
    /// </summary>
    public float    Vertical4BGObject,
                    Vertical4BlueObject;

    /// <summary>
    /// These are the scales restored by ResetLoginPanel and by SetLoginScale(true); every shrink
    /// starts from them.
    /// </summary>
    public Vector3 LoginPanelBackUpBGObjectVector3,
                   LoginPanelBackUpBlueObjectVector3;

    /// <summary>
    /// Defaults to 1, which is the same value setRegBoyAction writes, so a player who never taps a
    /// sex option registers with 1.
    /// </summary>
    private int regUserSelectedSex = 1;

    /// <summary>
    /// Sets the click gate and toggles both the button and its scale tween. It then shows or hides
    /// the bind panel with the same flag. An nShowTips value of 1 lets the bind panel ask mLaunch
    /// to show binding tips; OnLoginBackButtonClick passes 0 to skip them.
    /// </summary>
    public void setUIStartBtnReady(bool isReady, int nShowTips = 1)
    {
        this.isGameStartBtnCanClick = isReady;
        if (isReady)
        {
            startBtn.gameObject.SetActive(true);
            startBtn.GetComponent<TweenScale>().enabled = true;
        }
        else
        {
            startBtn.gameObject.SetActive(false);
            startBtn.GetComponent<TweenScale>().enabled = false;
        }

        InitBindPanel(isReady, nShowTips);
    }

    public void setUILogoActive(bool isActive)
    {
        this.logo.gameObject.SetActive(isActive);
    }

    private void onStartBtnOnClick(GameObject obj)
    {
        if (this.isGameStartBtnCanClick)
        {
            this.mLaunch.startGame();
        }
    }

    private void onSettingBtnOnClick(GameObject obj)
    {
    }

    /// <summary>
    /// Reuses the alert controller already on this GameObject or adds one, and rewires both button
    /// delegates on each call. The alert is shown under UICheckingGrid at z -100. A styleIndex
    /// above 1 turns on the black backdrop; 0 or 1 turns it off.
    /// </summary>
    public void showCheckingUI(string content, int styleIndex, int btnCount = 2, string[] btnTits = null, string tit = "")
    {
        MyAlertController alertCtrl;
        if (base.gameObject.GetComponent<MyAlertController>() == null)
        {
            alertCtrl = base.gameObject.AddComponent<MyAlertController>();
        }
        else
        {
            alertCtrl = base.gameObject.GetComponent<MyAlertController>();
        }
        alertCtrl.onRetryBtnActionEvent = retryCheckingBtnActionEvent;
        alertCtrl.onExitBtnActionEvent = exitCheckingBtnActionEvent;

        alertCtrl.Show(UICheckingGrid.transform, new Vector3(0f, 0f, -100f), content, styleIndex, btnCount, btnTits, tit);

        if (styleIndex > 1)
        {
            alertCtrl.ShowMyAlertBlackBackGroup(true);
        }
        else
        {
            alertCtrl.ShowMyAlertBlackBackGroup(false);
        }
    }

    /// <summary>
    /// Does nothing if no alert controller was ever added.
    /// </summary>
    public void hideCheckingUI()
    {
        if (base.gameObject.GetComponent<MyAlertController>() != null)
        {
            MyAlertController alertCtrl = base.gameObject.GetComponent<MyAlertController>();
            alertCtrl.Remove();
        }
    }

    public void showSetUserInfoPanel(bool isShow)
    {
        this.SerUserInfoPanel.SetActive(isShow);
    }

    public void ReSetUserInfoPanel()
    {
        UserNameInput.text = string.Empty;
        UserNameInput.OnReSetScale();
    }

    private void setUserNameAction(GameObject obj)
    {
        this.mLaunch.setUserInfoAction();
    }

    public string getUserNameInput()
    {
        return this.UserNameInput.text;
    }

    /// <summary>
    /// reg pick sex
    /// <value>1-boys,2-girls</value>
    /// </summary>
    public int getRegUserSelectedSex()
    {
        return regUserSelectedSex;
    }

    private void setRegBoyAction(GameObject obj)
    {
        // Moves the selection marker to x -30 over the boy option; setRegGirlAction uses x 170.
        // Only the x coordinate changes.
        sexSelectedSprite.transform.localPosition = new Vector3(-30, sexSelectedSprite.transform.localPosition.y, sexSelectedSprite.transform.localPosition.z);
        regUserSelectedSex = 1;
    }

    private void setRegGirlAction(GameObject obj)
    {
        sexSelectedSprite.transform.localPosition = new Vector3(170, sexSelectedSprite.transform.localPosition.y, sexSelectedSprite.transform.localPosition.z);
        regUserSelectedSex = 2;
    }

    /// <summary>
    /// Showing or hiding the panel also re-evaluates the back button from the panel's
    /// LoginPanelType each time.
    /// </summary>
    public void ShowLoginPanel(bool IsShow = true)
    {
        LoginPanel.SetActive(IsShow);
        CanShowBackButton();
    }

    public void ShowRegistPanel(bool IsShow = true)
    {
        RegistPanel.SetActive(IsShow);
    }

    public void ShowSetPlayerPanel(bool IsShow = true)
    {
        SerUserInfoPanel.SetActive(IsShow);
    }

    public void OnRegistPanelButtonClick(GameObject vObject)
    {
        ShowLoginPanel(false);
        ShowRegistPanel(true);
    }

    /// <summary>
    /// The order matters. The inputs are cleared and the register panel hidden first. The type is
    /// set to Switch before ShowLoginPanel, so CanShowBackButton sees a non-FirstStart type and
    /// shows the back button. The panel stays shrunk when a current user exists and returns to its
    /// original scale otherwise.
    /// </summary>
    public void OnRegistPanelBackButtonClick()
    { 
        OnResetRegistPanelInfor();
        ShowRegistPanel(false);
        SetLoginPanel(EnumLoginPanelType.Switch);
        ShowLoginPanel(true);
        SetLoginScale(AppDefaultData.IsCurrentUserExist() ? false : true);
    }

    public void OnResetRegistPanelInfor()
    {
        RegistPanelUserNameLabel.text = string.Empty;
        RegistPanelUserNameLabel.OnReSetScale();
        RegistPanelUserPasswordLabel.text = string.Empty;
        RegistPanelUserPasswordLabel.OnReSetScale();
    }

    public void OnSetPlayerInfoPanelBackButtonClick()
    {
        ReSetUserInfoPanel();
        ShowSetPlayerPanel(false);
        ShowLoginPanel(true);
    }

    /// <summary>
    /// The login panel is hidden first. The clicked object must carry a LoginButtonType component.
    /// NetServiceLogin runs the HTTP login, and every other type falls through to checkUserInfo.
    /// </summary>
    public void OnLoginButtonClick(GameObject vButtonObject)
    {
        ShowLoginPanel(false);
        CurrentLoginButtonType vType = vButtonObject.GetComponent<LoginButtonType>().CurrentButtonType;
        switch (vType)
        {
            case CurrentLoginButtonType.NetServiceLogin:
                mLaunch.OnRunLoginHttpService();
                break;
            case CurrentLoginButtonType.ImmediacyLogin:
                mLaunch.checkUserInfo();
                break;
            default:
                mLaunch.checkUserInfo();
                break;
        }
    }

    public void OnRegistPanelRegistButtonClick()
    {
        mLaunch.OnRunRegistHttpService();
    }

    /// <summary>
    /// The UnityEngine.Object bool test returns an empty string when the input is unassigned or
    /// destroyed; the three getters below work the same way.
    /// </summary>
    public string GetRegistPanelUserName()
    {
        return RegistPanelUserNameLabel ? RegistPanelUserNameLabel.text : string.Empty;
    }

    public string GetRegistPanelUserPassword()
    {
        return RegistPanelUserPasswordLabel ? RegistPanelUserPasswordLabel.text : string.Empty;
    }

    public string GetLoginUserName()
    {
        return LoginPanelUserNameLabel ? LoginPanelUserNameLabel.text : string.Empty;
    }

    public string GetLoginUserPassword()
    {
        return LoginPanelUserPasswordLabel ? LoginPanelUserPasswordLabel.text : string.Empty;
    }

    public void ShowBindingButton(bool IsShow = true)
    {
        if (BindPanelObject != null)
        {
            BindPanelObject.SetActive(IsShow);
        }
    }

    public void ReSetLoginData()
    {
        LoginPanelUserNameLabel.text = string.Empty;
        LoginPanelUserNameLabel.OnReSetScale();
        LoginPanelUserPasswordLabel.text = string.Empty;
        LoginPanelUserPasswordLabel.OnReSetScale();
    }

    /// <summary>
    /// Sets the bind button's state from whether mLaunch reports the current user as bound.
    /// </summary>
    public void CheckBindButtonType()
    {
        BindPanelObject.GetComponent<BindButtonType>().CurrentBindType = mLaunch.IsCurrentUserBind() ? CurrentBindButtonType.Binded : CurrentBindButtonType.UnBinded;
    }

    /// <summary>
    /// When IsShow is false the panel is only hidden, and its state and label are left as they
    /// were.
    /// </summary>
    public void InitBindPanel(bool IsShow = true, int nShowTips = 1)
    {
        ShowBindingButton(IsShow);
        if (IsShow)
        {
            CheckBindButtonType();
            BindPanelLabel.text = mLaunch.GetBindLabel();
            if (nShowTips == 1)
            {
                mLaunch.CheckBindAndShowTips();
            }
        }
    }

    public void OnBindButtonClick(GameObject vObject)
    {
        mLaunch.ShowSwitchDialog(vObject);
    }

    public void SetLoginPanel(EnumLoginPanelType vType)
    {
        LoginPanel.GetComponent<LoginPanelType>().PanelType = vType;
    }

    public EnumLoginPanelType GetLoginPanel()
    {
        return LoginPanel.GetComponent<LoginPanelType>().PanelType;
    }

    /// <summary>
    /// The back button is hidden only when the panel type is FirstStart.
    /// </summary>
    public void CanShowBackButton()
    {
        bool vIsShow = LoginPanel.GetComponent<LoginPanelType>().PanelType == EnumLoginPanelType.FirstStart ? false : true;
        ShowLoginPanelBackButton(vIsShow);
    }

    /// <summary>
    /// ResetLoginPanel runs first, so shrinking always starts from the backup scale. For example,
    /// with a backup y of 1.0 and Vertical4BGObject 0.3, every call yields 0.7 rather than 0.7,
    /// then 0.4. The quick-play object is visible only at the original scale.
    /// </summary>
    public void SetLoginScale(bool isSetOriginallyScale = false)
    {
        ResetLoginPanel();
        if (isSetOriginallyScale)
        {
            LoginPanelBGObject.transform.localScale = LoginPanelBackUpBGObjectVector3;
            LoginPanelBlueObject.transform.localScale = LoginPanelBackUpBlueObjectVector3;
        }
        else
        {
            Vector3 vc3 = Vector3.zero;

            vc3 = LoginPanelBGObject.transform.localScale;
            // isSetOriginallyScale is false in this branch, so the helper subtracts rather than
            // adds.
            CalculateVector3Vertical(ref vc3, Vertical4BGObject, isSetOriginallyScale);
            LoginPanelBGObject.transform.localScale = vc3;

            vc3 = Vector3.zero;

            vc3 = LoginPanelBlueObject.transform.localScale;
            CalculateVector3Vertical(ref vc3, Vertical4BlueObject, isSetOriginallyScale);
            LoginPanelBlueObject.transform.localScale = vc3;
        }

        QuickPlayGameObject.SetActive(isSetOriginallyScale);
    }

    /// <summary>
    /// Changes only the y component: it adds Data when isAdd is true (the default) and subtracts it
    /// otherwise. The result is written back through ref.
    /// </summary>
    void CalculateVector3Vertical(ref Vector3 vc3,float Data, bool isAdd = true)
    {
        Vector3 vNewVc3 = vc3;
        if (isAdd)
        {
            vNewVc3 = new Vector3(vNewVc3.x, vNewVc3.y + Data, vNewVc3.z);
        }
        else
        {
            vNewVc3 = new Vector3(vNewVc3.x, vNewVc3.y - Data, vNewVc3.z);
        }
        vc3 = vNewVc3;
    }

    void ResetLoginPanel()
    {
        LoginPanelBGObject.transform.localScale = LoginPanelBackUpBGObjectVector3;
        LoginPanelBlueObject.transform.localScale = LoginPanelBackUpBlueObjectVector3;
    }

    public void ShowLoginPanelBackButton(bool IsShow = true)
    {
        LoginPanelBackButtonObject.SetActive(IsShow);
    }

    /// <summary>
    /// Clears the login inputs, hides the panel and readies the start button with nShowTips 0, so
    /// the bind panel refreshes without showing binding tips.
    /// </summary>
    public void OnLoginBackButtonClick(GameObject vObject)
    {
        ReSetLoginData();
        ShowLoginPanel(false);
        this.setUIStartBtnReady(true,0);
    }
}
