/*
 * Starts the copilot module. It logs an open-panel event and pushes the target panel onto the
 * BaseStackSequences_Controller stack. It then points HttpService_GetMyCopilotListItem at that
 * panel and method name and asks it to load the user's copilot list.
 */
using UnityEngine;

public class MessageCenter_MyCopilotAndBuyCopilot : MonoBehaviour 
{
    public HttpService_GetMyCopilotListItem HttpService_GetMyCopilotListItem;

    public GameObject SendMessageObject;

    public string SendMessageFunction;

    public void OnCopilotModuleStartEnteryPoint()
    {
        StatisticalManager.SendOpenPanelEvent(StatisticalManager.SendOpenPanelEventMode.copilot);

        BaseStackSequences_Controller.DoShowObjectStatic(SendMessageObject.gameObject);
        OnMyCopilotButtonClick();
    }

    /// <summary>
    /// isNeedToReadMemory is passed through unchanged; the module entry uses the default true.
    /// </summary>
    public void OnMyCopilotButtonClick(bool isNeedToReadMemory = true)
    {
        if (!SendMessageObject.activeSelf)
        {
            SendMessageObject.SetActive(true);
        }
        // The target and method must be set before loadMyCopilotItemList so that the loader knows
        // where to report.
        HttpService_GetMyCopilotListItem.SendMessageObject = SendMessageObject;
        HttpService_GetMyCopilotListItem.SendMessageFunction = SendMessageFunction;
        HttpService_GetMyCopilotListItem.loadMyCopilotItemList(isNeedToReadMemory);
    }

    /// <summary>
    /// 返回空间的点击控制函数
    /// </summary>
    public void OnBackButtonClick()
    {
        BaseStackSequences_Controller.DoCloseObjectStatic(true);
    }
}
