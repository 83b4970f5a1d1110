/*
 * Blocks adding more copilots than the configured limit. CheckCopilotCountMoreThanNumber compares
 * the size of the current user's copilot list against AppDefaultData's CopilotLimitCount. When the
 * limit is reached and a UIController is attached, it shows a one-button tip dialog whose exit and
 * retry handlers both just hide it.
 */
using UnityEngine;


public class CopilotTool : MonoBehaviour
{

    public UIController UIController;

    public CopilotTool()
    {

    }

    public CopilotTool(UIController vController)
    {
        InitTool(vController);
    }

    public void InitTool(UIController vController)
    {
        this.UIController = vController;
    }

    public bool CheckCopilotCountMoreThanNumber()
    {
        bool resultCheck = IsCopilotCountMoreThanNumber(AppDefaultData.single().CopilotLimitCount);

        if (resultCheck)
        {
            if (UIController == null)
            {
                return resultCheck;
            }
            // Both handlers are replaced on every blocked check, so either button only closes this
            // tip.
            UIController.exitCheckingBtnActionEvent = new MyTools.btnActionDelegate(OnCloseTipDialog);
            UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(OnCloseTipDialog);

            UIController.showCheckingUI(
                    XMLTools.ReadItemText("MenuSceneStr/MoreThanCopilotLimitCountCotent"),
                    3, 1, new string[] { "Ok" },
                    XMLTools.ReadItemText("MenuSceneStr/MoreThanCopilotLimitCountTitle"));
        }


        return resultCheck;
    }

    private bool IsCopilotCountMoreThanNumber(int vNum)
    {
        bool result = false;

        int thiscount = AppUserDataManager.curUserCopilotList().getList().Count;

        // Equality already counts as over the limit: with a limit of 5, a user holding 5 copilots
        // gets true.
        result = thiscount >= vNum ? true : false;

        return result;
    }

    private void OnCloseTipDialog()
    {
        UIController.hideCheckingUI();
    }
}
