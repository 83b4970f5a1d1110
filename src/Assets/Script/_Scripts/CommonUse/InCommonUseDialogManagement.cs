/*
 * Drives a shared dialog that shows a title and a note, switches between a one-button group and a
 * two-button group, and can close itself after a delay. ShowDialog4Task(bool, string) fills the
 * labels from XML text entries and picks the button group. InitDialog maps an integer to a
 * DialogType and, for the timed type, schedules a close through Invoke. A TaskModel stored by
 * SaveObject is what the two-button click and GetBoundByUserFinish send by SendMessage to
 * TwoButtonCallBackFunction, so SaveObject must run first or they send null.
 */
using UnityEngine;

/// <summary>
/// 對話框管理Script，讓外部可以一個名稱的物件就可以處理掉自己需要的，外部要設定哪些提示詞
/// 
/// 提示方式目前有三大類
/// <para>1.自動消失</para>
/// <para>2.一個按鈕</para>
/// <para>3.二個按鈕(按鈕功能可以由外部去呼叫執行</para>
/// </summary>
public class InCommonUseDialogManagement : MonoBehaviour {

    #region public 全域變數

    /// <summary>
    /// Only InitDialog writes this field, and only for 0 or 1; any other integer leaves the earlier
    /// value.
    /// </summary>
    public DialogType mDialogType;
    
    #region 確認按鈕(One)Controller變數，功能為「按鵞訊息回傳」
    /// <summary>
    /// 確認按鈕Controller變數，功能為「按鵞訊息回傳」
    /// </summary>
    public GameObject OneButtonCallBackFunction;
    /// <summary>
    /// 確認按鈕Controller變數，功能為「按鵞訊息回傳」時所要呼叫方法
    /// </summary>
    public string OneButtonCallBackFunctionName;
    #endregion

    #region 取消按鈕(Two)Controller變數，功能為「按鵞訊息回傳」
    /// <summary>
    /// 取消按鈕Controller變數，功能為「按鵞訊息回傳」
    /// </summary>
    public GameObject TwoButtonCallBackFunction;
    /// <summary>
    /// 取消按鈕Controller變數，功能為「按鵞訊息回傳」時所要呼叫方法
    /// </summary>
    public string TwoButtonCallBackFunctionName;
    #endregion

    #region 表示需要顯示按鈕數量
    /// <summary>
    /// Display one()Button
    /// </summary>
    public GameObject OneGroup;
    /// <summary>
    /// Display Two()Buttons
    /// </summary>
    public GameObject TwoGroup;
    #endregion

    public UILabel Title;
	/// <summary>
	/// 用作顯示的字串
	/// 隨機應用
	/// 文字可能來自於
	/// 1.XML檔
	/// 2.Server
	/// </summary>
	public UILabel Note;
	
	/// <summary>
	/// 回傳產生物件
	/// 用來讓外部去Add一些「輸入型」元素
	/// </summary>
	[HideInInspector]
	public GameObject CloneGameObject;

    public UIController UIControllerObject;

    /// <summary>
    /// 列舉型態
    /// <para>1.自動消失</para>
    /// <para>2.一個按鈕</para>
    /// <para>3.二個按鈕(按鈕功能可以由外部去呼叫執行</para>
    /// </summary>
    public enum DialogType
    {
        /// <summary>
        /// Explicit 0 so that the integers 0 and 1 passed to InitDialog line up with the first two
        /// values.
        /// </summary>
        TimeToDistory=0,//自動消失
        OneButton,      //一個按鈕
        TwoButton       //二個按鈕
    };

    #endregion


    #region private 全域變數定義

    private TaskModel TaskModel;

    #region XMLPath
    /// <summary>
    /// Keys read through XMLTools.ReadItemText; the WinResult text is used as a string.Format
    /// pattern with the reward as its argument.
    /// </summary>
    private string XMLPath_WinResultTit = "MenuSceneStr/WinResult";
    private string XMLPath_NotFinishTask = "MenuSceneStr/NotFinishTask";
    private string XMLPath_TaskTitle = "MenuSceneStr/TaskTitle";
    #endregion

    /// <summary>
    /// Seconds before the timed dialog closes. Invoke copies the value when scheduled, so changing
    /// it later does not move a close that is already pending.
    /// </summary>
    private float _AutoDestoryTime = 1.5f;
    #endregion

    #region 取得、設定 global 全域變數

    /// <summary>
    /// 介面消失時間，單位秒
    /// </summary>
    public float AutoDestoryTime
    {
        get { return _AutoDestoryTime; }
        set { _AutoDestoryTime = value; }
    }

    #endregion

    /// <summary>
    /// 藉由此方法存下callback所以要求物件
    /// </summary>
    /// <param name="vObject"></param>
    public void SaveObject(System.Object vObject) {
        this.TaskModel = new TaskModel();
        this.TaskModel = null;
        // The cast accepts null but throws InvalidCastException for any object that is not a
        // TaskModel.
        this.TaskModel = (TaskModel)vObject;
    }

    /// <summary>
    /// 顯示對話框
    /// </summary>
    /// <param name="isFinish">(true:finsih,false:not finish</param>
    /// <param name="vReward">(string.empty,other):just display text</param>
    public void ShowDialog4Task(bool isFinish = true,string vReward="") {

        BaseItem vBaseItem = new BaseItem();
        // The title is set before any branch, so even the early-return paths show the task title.
        vBaseItem._baseFunction_SetLabelText(ref Title, XMLTools.ReadItemText(XMLPath_TaskTitle));

        // Example: finished with reward "100" shows two buttons and the formatted reward note;
        // finished with an empty reward shows two buttons but leaves Note unchanged. Not finished
        // with an empty reward shows one button and the not-finished text; not finished with a
        // reward leaves Note unchanged.
        if (isFinish)
        {
            SetGroupShowOrNot(DialogType.TwoButton);
            if (!vReward.Equals(string.Empty))
            {
                vBaseItem._baseFunction_SetLabelText(ref Note, string.Format(XMLTools.ReadItemText(XMLPath_WinResultTit), vReward));
            }else{
                return;
            }
        }
        else {
            SetGroupShowOrNot(DialogType.OneButton);
            if (vReward.Equals(string.Empty))
            {
                vBaseItem._baseFunction_SetLabelText(ref Note, XMLTools.ReadItemText(XMLPath_NotFinishTask));
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// 顯示選擇幾個按鈕
    /// </summary>
    /// <param name="vType"></param>
    public void SetGroupShowOrNot(DialogType vType) {
        // TimeToDistory has no case, so both groups keep whatever active state they already had.
        switch (vType)
        {
            case DialogType.OneButton:
                OneGroup.SetActive(true);
                TwoGroup.SetActive(false);
                break;
            case DialogType.TwoButton:
                OneGroup.SetActive(false);
                TwoGroup.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Dialog初始化
    /// </summary>
    /// <param name="nType">Dialog Type</param>
    /// <returns></returns>
    public virtual GameObject InitDialog(int nType) {

        switch (nType)
        {
            case 0:
                mDialogType = DialogType.TimeToDistory;
                break;
            case 1:
                mDialogType = DialogType.OneButton;
                break;
        }

        //呼叫方法，用以顯示不同類的提示
        ShowDialog4Task(this.gameObject, mDialogType);

        // Returned as it is; this class never assigns it, so it holds whatever another script set,
        // or null.
        return CloneGameObject;
    }

    /// <summary>
    /// 設計結構
    /// <para>1.Group 1,First Group</para>
    /// <para>2.Group 1.1 = ok button</para>
    /// <para>3.Group 2, Second Group</para>
    /// <para>4.Group 2.1 = ok button</para>
    /// <para>5.group 2.2 = cancel button</para>
    /// </summary>
    /// <param name="vObject"></param>
    /// <param name="vType"></param>
    public virtual void ShowDialog4Task(GameObject vObject, DialogType vType) {
        // InitDialog passes this.gameObject, so this guard matters only for outside or subclass
        // callers.
        if (vObject == null) {
            Debug.LogError("[InCommonUseDialogManagemenr][ShowDialog] the vObject is Null");
            return;
        }

        switch (vType)
        {//依照enum去判斷是什麼提示
            case DialogType.TimeToDistory:
                // The method named here is called by name on this behaviour after AutoDestoryTime
                // seconds.
                Invoke("DestoryDialog", _AutoDestoryTime);
                break;
            // The button types do nothing here; their groups are shown through SetGroupShowOrNot.
            default:
                break;
        }
    }

    #region Event 相關


    public void OnOneButtonClick() {
        // Both button paths end here, so the dialog always closes through the stack controller
        // with true.
        BaseStackSequences_Controller.DoCloseObjectStatic(true);
        
        if (this.UIControllerObject != null)
        {
        }
        return;
    }


    public void OnTwoButtonClick()
    {
        Debug.LogError("[InCommonUseDialogManagemenr][OnTwoButtonClick] is Click");
        object vObject = this.TaskModel;
        // SendMessage does not reach an inactive object, so the target is activated first.
        if (!TwoButtonCallBackFunction.activeSelf)
        {
            TwoButtonCallBackFunction.SetActive(true);
        }
        // The default SendMessage option logs an error if the target has no method with this name.
        TwoButtonCallBackFunction.SendMessage(TwoButtonCallBackFunctionName, vObject);
        // After the callback, the dialog closes the same way as the one-button path.
        OnOneButtonClick();
    }
    #endregion
    
    /// <summary>
    /// Sends the same stored TaskModel as the two-button click, but does not activate the target
    /// and does not close the dialog; false does nothing.
    /// </summary>
    public void GetBoundByUserFinish(bool isFinish=true) {
        if (isFinish == true)
        {
            object vObject = this.TaskModel;
            TwoButtonCallBackFunction.SendMessage(TwoButtonCallBackFunctionName, vObject);
        }
        else
        {
            return;
        }
    }
}
