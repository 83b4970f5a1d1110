/*
 * Shows a first-purchase popup whose behaviour depends on GameInfo.curUserIsFirstPay. With "1", it
 * shows a pay-now caption and OK opens the gem shop. With "2", or for a user with vipLevel above
 * 0, it shows a claim caption and OK requests the reward from the server. On a successful claim,
 * it refreshes user info, hides the entry button and sets the flag to "0". On failure, it shows
 * the server message or a fallback text with one button that closes the popup.
 */
using UnityEngine;

public class MyMenuFirstPayPageController : MonoBehaviour
{

    public UIController UIController;
    public MainController mainController;

    public UISprite okBtnTitle;

    private void OnBackButtonClick(GameObject obj)
    {
        hide();
    }

    private void OnOkButtonClick(GameObject obj)
    {
        // The claim branch wins over "1": with flag "1" and vipLevel 2, OK claims rather than
        // opening the shop.
        if ((GameInfo.curUserIsFirstPay != null && GameInfo.curUserIsFirstPay != string.Empty && GameInfo.curUserIsFirstPay == "2") || AppUserDataManager.curUserDataInfo().userModel.vipLevel >0)//领奖
        {
            doRewardPrizesAction();
        }
        else if (GameInfo.curUserIsFirstPay != null && GameInfo.curUserIsFirstPay != string.Empty && GameInfo.curUserIsFirstPay == "1")//购买钻石
        {
            hide();
            this.UIController.initShopPanelGemInfo();
        }
    }

    public void show()
    {
        if (GameInfo.curUserIsFirstPay != null && GameInfo.curUserIsFirstPay != string.Empty && GameInfo.curUserIsFirstPay == "1")
        {
            okBtnTitle.spriteName = "OT_CN_paynow";
            okBtnTitle.MakePixelPerfect();
        }
        // Checked after the "1" case, so a VIP user with flag "1" ends up with the claim caption,
        // matching what OK does.
        if ((GameInfo.curUserIsFirstPay != null && GameInfo.curUserIsFirstPay != string.Empty && GameInfo.curUserIsFirstPay == "2") || AppUserDataManager.curUserDataInfo().userModel.vipLevel > 0)
        {
            okBtnTitle.spriteName = "OT_CN_get01";
            okBtnTitle.MakePixelPerfect();
        }
        // vipLevel alone does not open the popup: with a flag of null, empty or "0", show only
        // changes the caption.
        if (GameInfo.curUserIsFirstPay != null && GameInfo.curUserIsFirstPay != string.Empty && GameInfo.curUserIsFirstPay != "0")
        {
            BaseStackSequences_Controller.DoShowObjectStatic(this.gameObject);
            this.gameObject.SetActive(true);
        }

    }

    public void hide()
    {
        BaseStackSequences_Controller.DoCloseObjectStatic(false);
        this.gameObject.SetActive(false);
    }

    private void doRewardPrizesAction()
    {
        if (this.UIController)
        {
            // Shown while the request is in flight; both callbacks hide it.
            this.UIController.showCheckingUI(string.Empty, 1, 2, null, string.Empty);
        }
        AppServiceGetRewardFirstPayRequest tmpRequest = new AppServiceGetRewardFirstPayRequest();
        AppActions.GetRewardFirstPay tmpAction = new AppActions.GetRewardFirstPay(this);
        tmpAction.request = tmpRequest;
        tmpAction.successCallBackFunc = new MyControllerAction.SuccessCallBack(doRewardPrizesSuccess);
        tmpAction.failCallBackFunc = new MyControllerAction.FailCallBack(doRewardPrizesFail);
        tmpAction.run();
    }

    private void doRewardPrizesSuccess(MyControllerAction action)
    {
        Debug.Log("doRewardPrizesSuccess");
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
        AppServiceGetRewardFirstPayRespone tmpRespone = action.resultObj as AppServiceGetRewardFirstPayRespone;
        hide();
        mainController.setUserInfo();
        this.UIController.setUIFirstPageShowBtn(false);
        // With the flag at "0", later show calls keep the popup closed.
        GameInfo.curUserIsFirstPay = "0";
    }

    private void doRewardPrizesFail(MyControllerAction action)
    {
        Debug.Log("doRewardPrizesFail");
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
        AppServiceGetRewardFirstPayRespone tmpRespone = action.resultObj as AppServiceGetRewardFirstPayRespone;
        // The prompt's button closes both the message and the popup, so retrying means opening the
        // popup again.
        this.UIController.retryCheckingBtnActionEvent = onRetryActionWhenDoRewardPrizesError;
        if (this.UIController)
        {
            string _tmpMsg;
            // A null or empty server message falls back to the localized error text.
            if (tmpRespone._msg != string.Empty && tmpRespone._msg != null)
            {
                _tmpMsg = tmpRespone._msg;
            }
            else
            {
                Debug.LogWarning("doRewardPrizesAction Fail msg!!!");
                _tmpMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
            }
            this.UIController.showCheckingUI(_tmpMsg, 3, 1, new[] { "Ok" }, string.Empty);
        }
    }

    private void onRetryActionWhenDoRewardPrizesError()
    {
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
        hide();
    }


}
