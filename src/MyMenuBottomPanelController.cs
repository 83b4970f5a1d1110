/*
 * Maps the current game mode to one of the bottom-bar buttons and turns a click on a button into a
 * named handler call on UIController through SendMessage. Some buttons are gated behind a
 * feature-unlock check first. onInitToBtnClick and onTapCarToBtnClick differ only in their
 * fallback: the first selects nothing for Normal or unlisted modes, while the second selects
 * UIBtns[1]. btnOnClick keeps the last accepted button in isOnClickBtn, so clicking the same
 * button again (other than "1ck") sends "ckBtnOnClick" instead and clears the selection. After
 * dispatch, only the clicked button keeps its alpha tween running.
 */
using UnityEngine;

public class MyMenuBottomPanelController : MonoBehaviour
{
    public MainController mainController;
    public UIController UIController;

    /// <summary>
    /// Read by fixed index (1, 2 and 3, chosen by mode), so the array needs at least four entries
    /// whenever one of those modes is current; the length checks below only reject an empty array.
    /// </summary>
    public UIButton[] UIBtns;

    /// <summary>
    /// Last button accepted by btnOnClick; a repeat click on it toggles back to "ckBtnOnClick".
    /// Never set to the "5sd" button.
    /// </summary>
    private GameObject isOnClickBtn;

    public void onInitToBtnClick()
    {
        if (UIBtns == null)
        {
            return;
        }
        if (UIBtns.Length <= 0)
        {
            return;
        }
        GameObject tmpBtnGo = null;
        // For Normal, tmpBtnGo stays null and btnOnClick returns at once, so no handler is sent
        // and no highlight changes.
        switch (GameInfo.curGameModeType)
        {
            case GameInfo.GameModeType.Normal:
                break;
            case GameInfo.GameModeType.Fuben:
                tmpBtnGo = UIBtns[1].gameObject;
                break;
            case GameInfo.GameModeType.Compitition:
                tmpBtnGo = UIBtns[3].gameObject;
                break;
            case GameInfo.GameModeType.Race:
                tmpBtnGo = UIBtns[2].gameObject;
                break;
            default:
                break;
        }
        btnOnClick(tmpBtnGo);
    }

    public void onTapCarToBtnClick()
    {
        if (UIBtns == null)
        {
            return;
        }
        if (UIBtns.Length <= 0)
        {
            return;
        }
        GameObject tmpBtnGo = null;
        switch (GameInfo.curGameModeType)
        {
            case GameInfo.GameModeType.Fuben:
                tmpBtnGo = UIBtns[1].gameObject;
                break;
            case GameInfo.GameModeType.Compitition:
                tmpBtnGo = UIBtns[3].gameObject;
                break;
            case GameInfo.GameModeType.Race:
                tmpBtnGo = UIBtns[2].gameObject;
                break;
            default:
                // Any mode not listed above, Normal included, lands here.
                tmpBtnGo = UIBtns[1].gameObject;//default do 1 ck
                break;
        }
        btnOnClick(tmpBtnGo);
    }

    private void btnOnClick(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        string _btnFunction = string.Empty;

        // Buttons whose case sets no feature ("1ck", "5sd", unknown names) keep this default, so
        // they are still checked against the life feature below.
        AppUserDataManager.GameFeatureType _featureType = AppUserDataManager.GameFeatureType.life;
        string _openTitMsg = string.Empty;
        string _openTit = string.Empty;
        if (this.UIController != null)
        {
            switch (obj.name)
            {
                case "1ck":
                    _btnFunction = "ckBtnOnClick";
                    break;
                case "2sy":
                    _featureType = AppUserDataManager.GameFeatureType.life;
                    _btnFunction = "bsBtnOnClick";
                    break;
                case "3px":
                    _featureType = AppUserDataManager.GameFeatureType.rally;
                    _openTitMsg = XMLTools.ReadItemText("MenuSceneStr/NotOpenRallyTips");
                    _openTit = XMLTools.ReadItemText("MenuSceneStr/NotOpenRallyTipsTit");
                    _btnFunction = "llBtnOnClick";
                    break;
                case "4jj":
                    _featureType = AppUserDataManager.GameFeatureType.compitition;
                    _openTitMsg = XMLTools.ReadItemText("MenuSceneStr/NotOpenPkMatchTips");
                    _openTit = XMLTools.ReadItemText("MenuSceneStr/NotOpenPkMatchTipsTit");
                    _btnFunction = "JingjiBtnOnClick";
                    break;
                case "5sd":
                    _btnFunction = "initShopPanelGemInfo";
                    break;
                default:
                    _btnFunction = string.Empty;
                    break;
            }

            // Runs only when UIController is set. When the feature's state is 0, a one-button
            // prompt is shown with the texts read above, and the method stops before touching
            // isOnClickBtn or the highlights. For "1ck", "2sy" and "5sd" those texts are empty.
            UserGameFeatureInfoModel tmpGameFeatureModel = AppUserDataManager.checkUserOpenFeature(_featureType);
            if (tmpGameFeatureModel.state == 0)
            {
                // Pressing the prompt's button simply closes it.
                this.UIController.retryCheckingBtnActionEvent = UIController.hideCheckingUI;
                this.UIController.showCheckingUI(_openTitMsg, 3, 1, new string[] { "Ok" }, _openTit);
                return;
            }
        }
        if (obj.name != "5sd")
        {
            // Second click on the same non-"1ck" button: it goes back to "ckBtnOnClick" and clears
            // the selection, returning before the highlight update. For example, "3px" twice sends
            // llBtnOnClick, then ckBtnOnClick.
            if (isOnClickBtn == obj && obj.name != "1ck")
            {
                this.UIController.gameObject.SendMessage("ckBtnOnClick", obj, SendMessageOptions.DontRequireReceiver);
                isOnClickBtn = null;
                return;
            }
            isOnClickBtn = obj;
        }
        if (this.UIController != null)
        {
            // An unknown button name sends nothing here but still updates the highlights below.
            if (_btnFunction != null && _btnFunction != string.Empty)
            {
                this.UIController.gameObject.SendMessage(_btnFunction, obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogWarning("MyMenuBottomPanelController UIController is null");
        }

        // Only the clicked button's tweenTarget keeps TweenAlpha enabled. Every other button's
        // tween is stopped and its sprite alpha restored to 1, so no button is left half-faded.
        foreach (var _btnItem in UIBtns)
        {
            if (_btnItem.gameObject == obj)
            {
                _btnItem.tweenTarget.GetComponent<TweenAlpha>().enabled = true;
            }
            else
            {
                _btnItem.tweenTarget.GetComponent<TweenAlpha>().enabled = false;
                _btnItem.tweenTarget.GetComponent<UISprite>().alpha = 1f;
            }
        }
    }

}
