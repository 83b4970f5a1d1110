/*
 * Test hook. On click, it activates the target panel, sets it as the loader's message target, and
 * asks HttpService_GetMyCopilotListItem to load the copilot list with memory reading on. The back
 * button only deactivates the panel and does not go through the panel stack.
 */
using UnityEngine;

public class TestManagement : MonoBehaviour 
{
    public HttpService_GetMyCopilotListItem HttpService_GetMyCopilotListItem;

    public GameObject SendMessageObject;

    public string SendMessageFunction;

    public void OnTestButtonClick()
    {
        if (!SendMessageObject.activeSelf)
        {
            SendMessageObject.SetActive(true);
        }
        // The loader's target and method are set on every click before loading.
        HttpService_GetMyCopilotListItem.SendMessageObject = SendMessageObject;
        HttpService_GetMyCopilotListItem.SendMessageFunction = SendMessageFunction;
        HttpService_GetMyCopilotListItem.loadMyCopilotItemList(true);
    }

    public void OnBackButtonClick()
    {
        SendMessageObject.gameObject.SetActive(false);
    }

    /// <summary>
    /// 界面关闭消息处理函数
    /// </summary>
    /// <param name="obj"></param>
    public void StackPushCallBackFunction4MyCopilot(object obj)
    {
        
    }
}
