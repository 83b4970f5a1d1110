/*
 * Switches the login panel between quick start and account login. onForgetCallBack shows or hides
 * the forgot-password object and sets the login button's type from the same bool: NetServiceLogin
 * when true and ImmediacyLogin when false. onUserNameClick sets only the type, and
 * onForgetCallBackNoShowForgetLabel only toggles the object. CheckLoginButtonPic then swaps the
 * label sprite to match, and clicking the forgot label opens URL.
 */
using UnityEngine;
using static AppActions;
using AppServices;

public class ForgetController : MonoBehaviour
{
    public LoginButtonType LoginButton;
    public UISprite LoginButtonLabelPic;
    public GameObject ForgetGameObject;
    public string URL;
    public string QuickStartSpriteName;
    public string LoginSpriteName;
    public void onForgetCallBack(bool isShowForgetPassword)
    {
        if(ForgetGameObject != null)
        {
            ForgetGameObject.SetActive(isShowForgetPassword);
        }
        if(LoginButton != null)
        {
            LoginButton.CurrentButtonType = isShowForgetPassword ? CurrentLoginButtonType.NetServiceLogin : CurrentLoginButtonType.ImmediacyLogin;
            CheckLoginButtonPic(LoginButton.CurrentButtonType);
        }
    }
    public void onForgetCallBackNoShowForgetLabel(bool isShowForgetPassword)
    {
        if(ForgetGameObject != null)
        {
            ForgetGameObject.SetActive(isShowForgetPassword);
        }
    }
    public void OnForgetLabelClick(GameObject vObject)
    {
        // Nothing opens when URL is null or empty.
        if(!string.IsNullOrEmpty(URL))
        {
            Application.OpenURL(URL);
        }
    }
    public void onUserNameClick(bool isShowForgetPassword)
    {
        if(LoginButton != null)
        {
            LoginButton.CurrentButtonType = isShowForgetPassword ? CurrentLoginButtonType.NetServiceLogin : CurrentLoginButtonType.ImmediacyLogin;
            CheckLoginButtonPic(LoginButton.CurrentButtonType);
        }
    }
    private void CheckLoginButtonPic(CurrentLoginButtonType vType)
    {
        if(LoginButtonLabelPic != null)
        {
            Vector3 TempVector3 = LoginButtonLabelPic.transform.localScale;
            // Quick start uses QuickStartSpriteName at x scale 100, and account login uses
            // LoginSpriteName at x scale 50; y and z keep their current values.
            switch(vType)
            {
                case CurrentLoginButtonType.ImmediacyLogin:
                    LoginButtonLabelPic.spriteName = this.QuickStartSpriteName;
                    LoginButtonLabelPic.transform.localScale = new Vector3(100,TempVector3.y,TempVector3.z);
                    break;
                case CurrentLoginButtonType.NetServiceLogin:
                    LoginButtonLabelPic.spriteName = this.LoginSpriteName;
                    LoginButtonLabelPic.transform.localScale = new Vector3(50 ,TempVector3.y,TempVector3.z);
                    break;
            }
        }
    }
}
