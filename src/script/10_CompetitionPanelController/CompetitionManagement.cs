/*
 * Drives the competition screen whenever a match list arrives. It selects the notification tab,
 * sets up the WeChat buttons, clears the empty-list label, plays the show animation, raises the
 * checking alert and fills either the public match grid or the player's own grid. Start counts
 * missing required references in _nError, and both list handlers stop after their tab and label
 * setup when that count is non-zero. An empty list loads placeholder text from XML and hides the
 * alert at once. The not-finished and not-collected results are merged and shown through the
 * own-challenge path.
 */
using UnityEngine;
using LitJson;

public class CompetitionManagement : MonoBehaviour
{
    public UIController _Controller;
    public CompititionResultInterface _ResultInterface;
    public MyPanelAnimaController myAnimaController;
    public MyMenuShopController myMenuShopController;
    public MyMenuRallyItemListController myMenuPKMatchController;
    public CreateChallengeMatchPanel CreateChallengeMatchPanel;
    public NotificationButtonInterface NotificationButtonInterface;
    private string _GoName = "rally_icon_go";
    private string _ChallengeName = "button_newchallenge";
    /// <summary>
    /// Start returns at the first missing reference, so a single Start raises this count by at most
    /// 1.
    /// </summary>
    int _nError = 0;
    /// <summary>
    /// Copied from myMenuShopController in Start, and only when _Controller is present.
    /// </summary>
    private MyMenuShopController _menuShowController;

    int _CurrentStep = 0;

    public UILabel NoThingLable;

    public string XMLPath_PKMatch;
    public string XMLPath_MyPKMatch;

    void Start()
    {
        if (_Controller == null)
        {
            _nError = _nError + 1;
            return;
        }

        _menuShowController = myMenuShopController;
        if (_menuShowController == null)
        {
            _nError = _nError + 1;
            return;
        }

        if (myMenuPKMatchController == null)
        {
            _nError = _nError + 1;
            return;
        }
    }

    void Update()
    {
    }

    public GameObject GoButtonForWorld;
    public GameObject GoButtonForWechat;
    public Vector3 SetButtonToCenterPos;

    /// <summary>
    /// Uses tab 0 for the public list; the own-list handler uses tab 1.
    /// </summary>
    public void onLoadPKMatchListFinishEvent(MyReceiveFromServerModel vlist) {//Step 001
        #region NGUISetup
        NotificationButtonInterface.SetTabIndex(0);//Nofitication button
        this.NotificationButtonInterface._baseSetPos(0);
        this.NotificationButtonInterface.SetCurrentIndex(0);
        #endregion

        #region JudgeWechatSwitch
        JudgeWechatSwitchAndInitPanel();
        #endregion
        // Passing true clears the label before the list is checked; a false call below fills it
        // only when the list is empty.
        LoadXMLDataWhenListCountIsZero(ref this.NoThingLable, this.XMLPath_PKMatch, true);
        if (_nError > 0) { 
            return;
        }

        //close guide
        _Controller.hideNotUsePanel();


       //Step 002-
        if (this.myAnimaController == null) { Debug.LogError("the myAnimaController is Null");return; }
           this.myAnimaController.playShowPosAnima();


        //Step 003 open check button
        this._Controller.showCheckingUI(string.Empty, 1, 2, null, string.Empty);
       
        // Shows the public grid and hides the own-challenge grid; the own-list handler does the
        // reverse.
        myMenuShopController.MainGrid.SetActive(true);
        myMenuPKMatchController.MainGrid.SetActive(false);

        // A null list and an empty list are treated the same way.
        if ((vlist.pkMatchList == null) || (vlist.pkMatchList.Count <= 0))
        {
             LoadXMLDataWhenListCountIsZero(ref this.NoThingLable, this.XMLPath_PKMatch, false);
            this._Controller.hideCheckingUI();
        }

        _menuShowController.initCompititionList(vlist.pkMatchList);
    }

    private void onLoadMyPKMatchListFinishEvent(MyReceiveFromServerModel vlist)
    {
        NotificationButtonInterface.SetTabIndex(1);
        this.NotificationButtonInterface._baseSetPos(1);
        this.NotificationButtonInterface.SetCurrentIndex(1);

        #region JudgeWechatSwitch
        JudgeWechatSwitchAndInitPanel();
        #endregion

        LoadXMLDataWhenListCountIsZero(ref this.NoThingLable, this.XMLPath_MyPKMatch, true);

        if (_nError > 0)
        {
            return;
        }

        this.myAnimaController.playShowPosAnima();

        _Controller.showCheckingUI(string.Empty, 1, 2, null, string.Empty);


        
        myMenuShopController.MainGrid.SetActive(false);
        myMenuPKMatchController.MainGrid.SetActive(true);

        if ((vlist.pkMatchList == null) || (vlist.pkMatchList.Count <= 0))
        {
            LoadXMLDataWhenListCountIsZero(ref this.NoThingLable, this.XMLPath_MyPKMatch, false);
            this._Controller.hideCheckingUI();
            // In this path an empty list is replaced with null before it is handed to the grid.
            vlist.pkMatchList = null;
        }

        myMenuPKMatchController.initCompititionList_MyChallenge(vlist.pkMatchList);
    }

    //the "not finished" and "not collected" lists show as "my challenges" does
    private void onLoadMyNotFinishPKMatchListFinishEvent(AppServiceGetMyNotFinishPKMatchListRespone resp)
    {
        // Created matches are placed before joined ones, and a null part is skipped.
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        if (resp.create_list != null) list.AddRange(resp.create_list);
        if (resp.join_list != null) list.AddRange(resp.join_list);
        onLoadMyNotGetGoldPKMatchListFinishEvent(list);
    }

    /// <summary>
    /// Wraps the merged list in a fresh model so the own-challenge handler can display it.
    /// </summary>
    private void onLoadMyNotGetGoldPKMatchListFinishEvent(System.Collections.ArrayList list)
    {
        MyReceiveFromServerModel model = new MyReceiveFromServerModel();
        model.pkMatchList = list;
        onLoadMyPKMatchListFinishEvent(model);
    }

    private void OnChallengeButtonClick(GameObject vObject)
    {
        // The clicked object must carry a StartGameType component; the type is read before the
        // panel check.
        StartGameChooseType gType = vObject.GetComponent<StartGameType>().mType;

        if (this.CreateChallengeMatchPanel == null)
        {
            Debug.LogError("[CompetitionManagement][CreateChallengeMatchPanel] is Null!!");
            return;
        }

        // Registers the panel with the stack controller, activates it, then shows it with the
        // chosen game type.
        BaseStackSequences_Controller.DoShowObjectStatic(this.CreateChallengeMatchPanel.gameObject);
        this.CreateChallengeMatchPanel.gameObject.SetActive(true);
        this.CreateChallengeMatchPanel.Show(null,true,false, gType);

    }


    /// <summary>
    /// When IsSetDataNull is true the label is cleared. Otherwise the label, if present, is filled
    /// with the text read from XMLPath.
    /// </summary>
    private void LoadXMLDataWhenListCountIsZero(ref UILabel vmLabel, string XMLPath, bool IsSetDataNull = false)
    {
        if (IsSetDataNull) { vmLabel.text = string.Empty;  }
        else
        {
            if (vmLabel != null)
            {
                vmLabel.text = XMLTools.ReadItemText(XMLPath);
            }
        }
    }

    private void JudgeWechatSwitchAndInitPanel(){
        InitWechatButtonGroup(GameInfo.curIsOpenWeChatCompititionModule);
    }

    /// <summary>
    /// Returns early if either button is missing. When the module flag is off or the manual-close
    /// flag is false, the WeChat button is hidden and the world button is moved to
    /// SetButtonToCenterPos. Nothing in this method shows the WeChat button again.
    /// </summary>
    private void InitWechatButtonGroup(bool IsShowWechat){

        if (GoButtonForWechat == null) return;
        if (GoButtonForWorld == null) return;
        if (!IsShowWechat || !GameInfo.ManualCloseWeChatCompititionModule)
        {
            GoButtonForWechat.SetActive(false);
            GoButtonForWorld.transform.localPosition = SetButtonToCenterPos;
        }
    }

}
