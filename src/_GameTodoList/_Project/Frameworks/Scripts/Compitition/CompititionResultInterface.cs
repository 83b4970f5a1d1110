using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// Class CompititionResultInterface.
/// </summary>
public class CompititionResultInterface : MonoBehaviour {

    public GameObject ItemPrefabObject;

    public CompititionPanelResultType type;

    public GameObject CreateObject;
    public GameObject JoinObject;
    public GameObject TheLineObject;

    public GameObject BetObject;

    public GameObject ResultMessageObject;
    public UILabel ResultMessageObject_GoldTitle;
    public UILabel ResultMessageObject_ResultTitle;

    public MainController MainController;
    public UIController uiController;

    UILabel TotalBonusLabelObject;

    public GameObject CancelButton;
    public GameObject OtherButton;

    Vector3 CancelButtonPos;
    public CItemPrefab CarPanelPrefab;
    public BetPanel BetPanelPrefab;
    public BuyPropsPanel BuyPropsPrefab;
    public ScorePanel ScorePanelPrefab;
    public CItemPrefab CarPKInfoPrefab;

    public GameObject BackGround;
    public GameObject ButtonGroup;
    public UISprite Title;
    public string TilteCreateSpriteString;
    public string TilteChallengeSpriteString;
    public string TilteViewResultSpriteString;

    public Vector3 BackGroundScale = new Vector3(568f, 648.51f, 1f);
    public Vector3 ButtonGroupPos = new Vector3(0f, -481.7125f, 0f);
	public Vector3 ButtonBackButtonPos = new Vector3(14.84035f, -95.06543f, 0f);

    Vector3 BackUpBackGroundScale = new Vector3(568f, 847f, 1f);
    Vector3 BackUpButtonGroupPos = new Vector3(0f, -680f, 0f);
    Vector3 BackUpButtonBackButonPos = new Vector3(-110.0003f, -95.06525f, 0f);

    string m_strIcon = "{0}_icon";
    string m_tempWinString = "Win";
    string m_tempLostString = "Lose";
    string m_XMLReadString = "MenuSceneStr/PKMatch{0}Tit";
    string m_XMLReadWLGold = "MenuSceneStr/PKMatch{0}ResultGoldTit";
    string m_XMLReadWLTit = "MenuSceneStr/PKMatch{0}ResultTit";
    string m_XMLReadCreateTitle = "MenuSceneStr/PKMatchCreateTit";
    string m_XMLReadJoinTitle = "MenuSceneStr/PKMatchJoinTit";

    CompititionUserInfoItemStruct m_CreateUser;
    CompititionUserInfoItemStruct m_JoinUser;

    ArrayList _BonusArry;

    int ArryListTotalCount;
    int ArryListCurrentIndex;
    int _SaveIndex;
    int _Effectiveness;

    GameObject m_Object4DestoryPrefab;
    GameObject m_Object4DestoryPrefabJoin;

    CompititionPanelResultType m_currentType;


    bool DontShowMsg;

    CompititionMatchItemModel _m_Model;

    public CompititionMatchItemModel m_Model
    {
        get { return _m_Model; }
        set { _m_Model = value; }
    }

    /// <summary>
    /// Starts this instance.
    /// </summary>
	void Start () {
	
	}

    /// <summary>
    /// Shows the specified model.
    /// </summary>
    /// <param name="model">The model.</param>
    /// <param name="nType">Type of the n.</param>
    public void  show (CompititionMatchItemModel model ,int nType = 0 ) 
	{
        // The integer is cast straight to the enum, and DefinePanel switches on its underlying
        // value (0, 1 or 2).
        CompititionPanelResultType vType = (CompititionPanelResultType) nType ;
        // The model is stored before DefinePanel, because types 1 and 2 pass m_Model to the score
        // and car panels.
        _m_Model = model;
        gameObject.SetActive (true);
        DefinePanel(vType);
	}

    /// <summary>
    /// Shows the specified n type.
    /// </summary>
    /// <param name="nType">Type of the n.</param>
    public void  show (CompititionPanelResultType nType) 
	{
        // This overload keeps whatever m_Model was set earlier.
        gameObject.SetActive (true);
        DefinePanel(nType);
	}

    /// <summary>
    /// Hides this instance.
    /// </summary>
	public void Hide ()
	{
		// Reset comes first so spawned user items are destroyed and the user data cleared before
		// the panel hides.
		_baseReSetValue ();
        
        gameObject.SetActive (false);
		
	}

    /// <summary>
    /// Defines the panel.
    /// </summary>
    /// <param name="vType">Type of the v.</param>
	void DefinePanel(CompititionPanelResultType vType)
	{
		// All sub-panels are turned off first. A type outside 0–2 leaves them all off and only
		// changes the title.
		SetAllThePanelUnActive ();
        int vTypeInt = (int)vType;
        m_currentType = vType;
        object pModel = m_Model;
        switch (vTypeInt)
		{
            case 0:
                CarPanelPrefab.InitDataCarInfo();
                BetPanelPrefab.InitDataBetInfo();
                BuyPropsPrefab.InitDataBugPropsInfo();
			break;

            case 1:
                ScorePanelPrefab.InitDataScorePanel(pModel);
                CarPKInfoPrefab.InitDataCarPKInfo(pModel);
                BuyPropsPrefab.InitDataBugPropsInfo();
            break;

            case 2:
                ScorePanelPrefab.InitDataScorePanel(pModel);
                CarPKInfoPrefab.InitDataCarPKInfo(pModel);
                // Shrinks the layout and hides retry. cancelBtnOnClick restores it for
                // ViewResults.
                ShowResultPanel();
            break;
		}
        ChangeTitle();
	}

    /// <summary>
    /// Creates the item.
    /// </summary>
    /// <param name="model">The model.</param>
    /// <param name="vType">Type of the v.</param>
    public void CreateItem(MyReceiveFromServerModel model, CompititionPanelResultType vType)
    {
        if (ItemPrefabObject == null)
        {
            return;
        }
        

        // Both users are created fresh on every call. _baseReSetValue sets them to null, so they
        // are a reference type, and CreateViewResults relies on them being non-null.
        m_CreateUser = new CompititionUserInfoItemStruct();
        m_JoinUser = new CompititionUserInfoItemStruct();

        m_currentType = vType;
        int vTypeInt = (int)vType;
        switch (vTypeInt)
        {
            case 0:
                // The bet panel must exist before the gold list callback, because it sets
                // TotalBonusLabelObject, which _SetBonus writes to.
                m_Object4DestoryPrefab = _CreateBetPanel(BetObject, JoinObject);

                CUserJoinPkMatchInfo UserInfo = new CUserJoinPkMatchInfo();
               AppUserDataManager.getUserJoinPkMatchInfo(ref UserInfo);

                m_CreateUser.UserLevel = UserInfo.userLevel.ToString();
                m_CreateUser.UserName = UserInfo.userName;
                // The level suffix comes from _BaseCarLevel, for example level 3 gives "+2".
                m_CreateUser.CarName = UserInfo.userCarName + _BaseCarLevel(UserInfo.userCarLevel);
                m_CreateUser.CarIcon = UserInfo.userCarPk;
                m_CreateUser.CupIcon = string.Empty;
                m_CreateUser.UserRoleTitle = _ReadXMLUserRole(true);

                TheLineObject.SetActive(false);
                ResultMessageObject.SetActive(false);
                PrefabComController pObjectJoin = CreateObjectAndInit(ItemPrefabObject, CreateObject);
                // Both the bet panel and this item are destroyed by _baseReSetValue through these
                // two fields.
                m_Object4DestoryPrefabJoin = pObjectJoin.gameObject;
                pObjectJoin.InitItemData(m_CreateUser);
                // The callback is resolved by method name on this object, so CallBackTheGoldList
                // must keep that name.
                MainController.loadPKGroupListAction(gameObject, "CallBackTheGoldList");
            break;

            case 1:
                Debug.Log("CreateItem Challenge");
                CreateViewResults(model, ItemPrefabObject, ref m_Object4DestoryPrefab,ref m_Object4DestoryPrefabJoin);
                ResultMessageObject.SetActive(false);
            break;

            case 2:
                CreateViewResults(model, ItemPrefabObject, ref m_Object4DestoryPrefab, ref m_Object4DestoryPrefabJoin);
                
                // DontShowMsg is set by CheckWinner inside CreateViewResults, so this check must
                // come after that call.
                if (DontShowMsg)
                {
                    ResultMessageObject.SetActive(false);
                }
                else
                {
                    ShowMsgInfoAndChangeButtonPic(model);
                }
            break;
        }

        SetBottomButtonPic();
    }

    void CreateChallenge () { }

    void CreateFacechallenge(){ }

    /// <summary>
    /// Creates the view results.
    /// </summary>
    /// <param name="model">The model.</param>
    /// <param name="vObject">The v object.</param>
    /// <param name="vReturnObjectCreate">The v return object create.</param>
    /// <param name="vReturnObjectJoin">The v return object join.</param>
    void CreateViewResults(MyReceiveFromServerModel model, GameObject vObject, ref GameObject vReturnObjectCreate, ref GameObject vReturnObjectJoin)
    {

        if (vObject == null)
        {
            return;
        }
        // m_CreateUser is null after a reset, and nothing is spawned until CreateItem assigns it
        // again.
        if (m_CreateUser == null)
        {
            return;
        }

        PrefabComController pObjectCreate = CreateObjectAndInit(vObject, CreateObject);
        vReturnObjectCreate = pObjectCreate.gameObject;
        PrefabComController pObjectJoin = CreateObjectAndInit(vObject, JoinObject);
        vReturnObjectJoin = pObjectJoin.gameObject;

        // For Challenge the join side is the local user, read from user data, not from the server
        // model.
        if (m_currentType == CompititionPanelResultType.Challenge)
        {
            initData(model, true);
        }
        else
        {
            initData(model);
        }

        // Items are filled only after initData, so they receive the completed user data.
        pObjectCreate.InitItemData(m_CreateUser);
        pObjectJoin.InitItemData(m_JoinUser);
    }

    /// <summary>
    /// Fills the data of the creating and the joining user.
    /// </summary>
    /// <param name="model">The model.</param>
    /// <param name="isMine">if set to <c>true</c> the joining user is the current user.</param>
    void initData(MyReceiveFromServerModel model, bool isMine = false)
    {
        baseFilterCreateData(model);
        if (!isMine)
        {
            baseFilterJoinData(model);
        }
        else
        {
            baseFilterMineData();
        }
        // CheckWinner runs last because it writes into both users after their base data is filled.
        CheckWinner(model);
    }

    /// <summary>
    /// Baseses the filter create data.
    /// </summary>
    /// <param name="model">The model.</param>
    void baseFilterCreateData (MyReceiveFromServerModel model)
    {
        m_CreateUser.UserName = model.createPkMatchUserName;
        m_CreateUser.CarName = model.createPkMatchUserCarName + _BaseCarLevel(model.createPkMatchUserCarLevel);
        m_CreateUser.UserLevel = model.createPkMatchUserLevel.ToString();
        m_CreateUser.UserScore = model.createPkMatchUserScore.ToString();
        m_CreateUser.CarIcon = model.createPkMatchUserCarPK;
    }

    /// <summary>
    /// Baseses the filter join data.
    /// </summary>
    /// <param name="model">The model.</param>
    void baseFilterJoinData (MyReceiveFromServerModel model)
    {
        m_JoinUser.UserName = model.joinPkMatchUserName;
        m_JoinUser.CarName = model.joinPkMatchUserCarName + _BaseCarLevel(model.joinPkMatchUserCarLevel);
        m_JoinUser.UserLevel = model.joinPkMatchUserLevel.ToString();
        m_JoinUser.UserScore = model.joinPkMatchUserScore.ToString();
        m_JoinUser.CarIcon = model.joinPkMatchUserCarPK;
    }

    /// <summary>
    /// Baseses the filter mine data.
    /// </summary>
    void baseFilterMineData()
    {
        CUserJoinPkMatchInfo userInfo = new CUserJoinPkMatchInfo();
        AppUserDataManager.getUserJoinPkMatchInfo(ref userInfo); 
        m_JoinUser.UserName = userInfo.userName;
        m_JoinUser.CarName = userInfo.userCarName + _BaseCarLevel(userInfo.userCarLevel);
        m_JoinUser.UserLevel = userInfo.userLevel.ToString();
        // The local user has no score here, so the field is left empty.
        m_JoinUser.UserScore = string.Empty;
        m_JoinUser.CarIcon = userInfo.userCarPk;
    }

    /// <summary>
    /// Shows the MSG information and change button pic.
    /// </summary>
    /// <param name="vmodel">The vmodel.</param>
    void ShowMsgInfoAndChangeButtonPic(MyReceiveFromServerModel vmodel)
    {
        switch ((int)m_currentType)
        {
            case 0:
                break;

            case 1:
                break;

            case 2:
                ShowInfomationAboutMsg(vmodel);
                break;
        }
    }

    /// <summary>
    /// Shows the infomation about MSG.
    /// </summary>
    /// <param name="model">The model.</param>
    void ShowInfomationAboutMsg(MyReceiveFromServerModel model)
    {
        if (m_CreateUser == null)
        {
            return;
        }
        if(!ResultMessageObject.activeSelf)
        { 
            // The message object may have been turned off by an earlier CreateItem call.
            ResultMessageObject.SetActive(true);
        }
        string vReadString = string.Empty;
        bool bWin = false;
        // An isUserWin of 0 means a win; any other value means a loss.
        bWin = (int)model.isUserWin == 0 ? true : false;
		string tempString = bWin ? m_tempWinString : m_tempLostString;
		// The key becomes, for example, "MenuSceneStr/PKMatchWinResultGoldTit". The text read is
		// then used as a format string, with {0} filled by matchGold.
		vReadString = XMLTools.ReadItemText(string.Format(m_XMLReadWLGold, tempString));
		ResultMessageObject_GoldTitle.text = string.Format(vReadString, model.matchGold.ToString());
		vReadString = XMLTools.ReadItemText(string.Format(m_XMLReadWLTit, tempString));
        ResultMessageObject_ResultTitle.text = vReadString;
    }

    /// <summary>
    /// Sets the bottom button pic.
    /// </summary>
    void SetBottomButtonPic()
    {
        switch ((int)m_currentType)
        {
            case 0:
                break;

            case 1:
                break;

            case 2:
                break;
        }
    }

    /// <summary>
    /// Bases the change button pic.
    /// </summary>
    /// <param name="vObject">The v object.</param>
    /// <param name="ChildName">Name of the child.</param>
    /// <param name="PicName">Name of the pic.</param>
    void _baseChangeButtonPic(GameObject vObject, string ChildName,string PicName)
    {
        GameObject pObject = vObject.transform.FindChild(ChildName).gameObject;
        if (pObject == null) { return; }
        
        pObject.GetComponent<UISprite>().spriteName = PicName;
    }

    /// <summary>
    /// Saves the or re set two button.
    /// </summary>
    /// <param name="isSave">if set to <c>true</c> [is save].</param>
    void SaveOrReSetTwoButton(bool isSave = true)
    {
        // The position must be saved before a restore; otherwise the restore moves CancelButton to
        // the zero vector.
        if (isSave)
        {
            CancelButtonPos = CancelButton.transform.localPosition;
        }
        else
        {
            CancelButton.transform.localPosition = CancelButtonPos;
            CancelButton.transform.localScale = Vector3.one;
            OtherButton.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Checks the winner.
    /// </summary>
    /// <param name="model">The model.</param>
    void CheckWinner(MyReceiveFromServerModel model)
    {
        // An empty winUserId means no winner. Only DontShowMsg is set, so isWin, the cup icons and
        // the result titles stay unset, while the role titles below are still set.
        if (model.winUserId.Equals(string.Empty))
        {
            DontShowMsg = true;
        }else
        if (model.winUserId == model.createPkMatchUserId)
        {
            m_CreateUser.isWin = true;
            m_JoinUser.isWin = false;

            m_CreateUser.CupIcon = _SetCupIcon(true);
            m_JoinUser.CupIcon = _SetCupIcon(false);

            m_CreateUser.ResultsTitle = _ReadXMLTitle(true);
            m_JoinUser.ResultsTitle = _ReadXMLTitle(false);
        }
        else
        {
            m_CreateUser.isWin = false;
            m_JoinUser.isWin = true;

            m_CreateUser.CupIcon = _SetCupIcon(false);
            m_JoinUser.CupIcon = _SetCupIcon(true);

            m_CreateUser.ResultsTitle = _ReadXMLTitle(false);
            m_JoinUser.ResultsTitle = _ReadXMLTitle(true);
        }
        m_CreateUser.UserRoleTitle = _ReadXMLUserRole(true);
        m_JoinUser.UserRoleTitle = _ReadXMLUserRole(false);
    }

    /// <summary>
    /// Bases the car level.
    /// </summary>
    /// <param name="nCarLevel">Level of the n car.</param>
    /// <returns>System.String.</returns>
    string _BaseCarLevel (int nCarLevel)
    {
        // The level is shown one lower: 1 or below gives an empty string, and 5 gives "+4".
        nCarLevel--;
        try
        {
            if (nCarLevel > 0)
            {
                return string.Format("+{0}", nCarLevel);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("_SetCarPicInfo Error" + ex.ToString());
        }
        return string.Empty;
    }


    /// <summary>
    /// Sets the cup icon.
    /// </summary>
    /// <param name="isWin">if set to <c>true</c> [is win].</param>
    /// <returns>System.String.</returns>
    string _SetCupIcon(bool isWin = true)
    {
        if (isWin)
        {
            // Gives "win_icon" or "lose_icon".
            return string.Format(m_strIcon, m_tempWinString.ToLower());
        }
        else
        {

            return string.Format(m_strIcon, m_tempLostString.ToLower());
        }
    }

    /// <summary>
    /// Reads the title.
    /// </summary>
    /// <param name="isWin">if set to <c>true</c> [is win].</param>
    /// <returns>System.String.</returns>
    string _ReadXMLTitle(bool isWin = true)
    {
        if (isWin)
        {
            // Reads, for example, "MenuSceneStr/PKMatchWinTit".
            return XMLTools.ReadItemText(string.Format(m_XMLReadString, m_tempWinString));
        }
        else
        {
            return XMLTools.ReadItemText(string.Format(m_XMLReadString, m_tempLostString));
        }
    }

    /// <summary>
    /// Reads the XML user role.
    /// </summary>
    /// <param name="isCreate">if set to <c>true</c> [is create].</param>
    /// <returns>System.String.</returns>
    string _ReadXMLUserRole(bool isCreate = true)
    {
        if (isCreate)
        {
            return XMLTools.ReadItemText(m_XMLReadCreateTitle);
        }
        else
        {
            return XMLTools.ReadItemText(m_XMLReadJoinTitle);
        }
    }

    /// <summary>
    /// Inits the object zero.
    /// </summary>
    /// <param name="childObject">The child object.</param>
    /// <param name="vfatherObject">The vfather object.</param>
    void _initObjectZero (GameObject childObject,GameObject vfatherObject)
    {
        // After reparenting, scale and position are reset, so the child sits at the parent's
        // origin at unit scale.
        childObject.transform.parent = vfatherObject.transform;
        childObject.transform.localScale = Vector3.one;
        childObject.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Creates the object and init.
    /// </summary>
    /// <param name="vobjectPrefab">The vobject prefab.</param>
    /// <param name="vfatherObject">The vfather object.</param>
    /// <returns>PrefabComController.</returns>
    PrefabComController CreateObjectAndInit(GameObject vobjectPrefab,GameObject vfatherObject)
    {
        GameObject tempCreate = (GameObject)Instantiate(vobjectPrefab);
        _initObjectZero(tempCreate, vfatherObject);
        // Callers use the result directly, so the prefab must carry a PrefabComController.
        return tempCreate.GetComponent<PrefabComController>();
    }

    /// <summary>
    /// Sets the challenge bonus.
    /// </summary>
    /// <param name="vList">The v list.</param>
    public void SetChallengeBonus(ArrayList vList)
    {
        _BonusArry = vList;
        // Resets the index without updating the label. A null list throws here.
        ArryListTotalCount = vList.Count;
        ArryListCurrentIndex = 0;
    }

    /// <summary>
    /// Bases the challenge calculation.
    /// </summary>
    /// <param name="bAdd">if set to <c>true</c> [b add].</param>
    void _baseChallengeCalculation(bool bAdd = true)
    {
        // The index is clamped to 0..count-1 and does not wrap. With 3 items at index 2, Add stays
        // at 2.
        if (ArryListCurrentIndex + 1 < ArryListTotalCount && bAdd)
        {
            ArryListCurrentIndex = ArryListCurrentIndex + 1;
        }
        if (!bAdd && ArryListCurrentIndex - 1 >= 0)
        {
            ArryListCurrentIndex = ArryListCurrentIndex - 1;
        }
        Debug.Log("ArryListCurrentIndex is :" + ArryListCurrentIndex.ToString());
        _ShowBonusItem(ArryListCurrentIndex);
    }

    /// <summary>
    /// Shows the bonus item.
    /// </summary>
    /// <param name="nIndex">Index of the n.</param>
    void _ShowBonusItem(int nIndex)
    {
        // _SaveIndex copies ArryListCurrentIndex, not nIndex. The callers keep the two equal.
        _SaveIndex = ArryListCurrentIndex;
        // Every list entry must be a CompititionGroupModel. An index out of range throws.
        CompititionGroupModel maper = (CompititionGroupModel)_BonusArry[nIndex];
        _SetBonus(maper.title);
    }

    /// <summary>
    /// Called when [adding or minus click].
    /// </summary>
    /// <param name="vSendObject">The v send object.</param>
    void OnAddingOrMinusClick(GameObject vSendObject)
    {
        Debug.Log("into OnAddingOrMinusClick function");
        string nTempString = vSendObject.name;
        // Buttons are matched by GameObject name, the same names _CreateBetPanel looks up.
        switch (nTempString)
        {
            case "AddButton":
                _baseChallengeCalculation();
                break;

            case "MinusButton":
                _baseChallengeCalculation(false);
                break;
        }

    }

    /// <summary>
    /// Sets the bonus.
    /// </summary>
    /// <param name="vString">The v string.</param>
    void _SetBonus(string vString)
    {

        // Nothing in this class changes _Effectiveness, so it stays 0 and the label is always
        // written.
        if (_Effectiveness == 0)
        {
            TotalBonusLabelObject.text =  vString;
        }
    }

    /// <summary>
    /// Creates the bet panel.
    /// </summary>
    /// <param name="vPrefab">The v prefab.</param>
    /// <param name="vfatherObject">The vfather object.</param>
    /// <returns>GameObject.</returns>
    GameObject _CreateBetPanel(GameObject vPrefab,GameObject vfatherObject)
    {
        GameObject temp = (GameObject)Instantiate(vPrefab);
        temp.transform.parent = vfatherObject.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(0, 0, 0);
        // Routes the add and minus buttons to this object, where OnAddingOrMinusClick handles
        // them.
        temp.transform.FindChild("AddButton").GetComponent<UIButtonMessage>().target = gameObject;
        temp.transform.FindChild("MinusButton").GetComponent<UIButtonMessage>().target = gameObject;
        TotalBonusLabelObject = temp.transform.FindChild ("TotalBonusLabel").GetComponent<UILabel>();

        return temp;
    }

    /// <summary>
    /// Calls the back the gold list.
    /// </summary>
    /// <param name="vM">The v m.</param>
    void CallBackTheGoldList (MyReceiveFromServerModel vM)
    {
        Debug.Log("into CallBackTheGoldList");
        // The guard uses listCount, not the list's own Count. An empty result keeps the previous
        // list and index.
        if (vM.listCount == 0)
        {
            return;
        }
        _BonusArry = vM.pkGroupList;
        ArryListTotalCount = _BonusArry.Count;
        ArryListCurrentIndex = 0;
        _ShowBonusItem(0);
    }

    /// <summary>
    /// Cancels the BTN on click.
    /// </summary>
    /// <param name="vObject">The v object.</param>
    void cancelBtnOnClick (GameObject vObject)
    {
        Debug.Log("cancel button is Click");
        gameObject.SetActive(false);
		_baseReSetValue ();
        BetPanelPrefab.CleanCloneBetItem();
        // Restores the taller layout and the retry button that ShowResultPanel changed.
        if (m_currentType == CompititionPanelResultType.ViewResults)
        {
            ShowResulePanelResult();
        }
    }

    /// <summary>
    /// Retries the BTN on click.
    /// </summary>
    /// <param name="vObject">The v object.</param>
    void retryBtnOnClick (GameObject vObject)
    {
        int nKey = (int)m_currentType;
        Debug.Log("Current Type:" + nKey.ToString());
        switch (nKey)
        {
            // Creating uses the bet model currently chosen in the bet panel.
            case 0:
                CompititionGroupModel model = BetPanelPrefab.GetCurrentModel();
                uiController.OnCreatePkMatch(model);
                break;

            case 1:
                if (_m_Model != null)
                {
                    uiController.OnJoinPkMatch(_m_Model);
                }
                break;

            // Nothing happens here; ShowResultPanel hides retry in this state.
            case 2:
                break;
        }
    }

    /// <summary>
    /// The field is passed by ref so it can be cleared now. Unity's Destroy only takes effect at
    /// the end of the frame.
    /// </summary>
    void _baseDestory(ref GameObject vObject)
    {
        if (vObject != null)
        {
            Destroy(vObject);
            vObject = null;
        }
    }

    /// <summary>
    /// Bases the re set value.
    /// </summary>
	void _baseReSetValue()
	{
        // With the users null, CreateViewResults and ShowInfomationAboutMsg return early until
        // CreateItem runs again.
        m_CreateUser = null;
        m_JoinUser = null;

        _SaveIndex = 0;
        DontShowMsg = false;

        _baseDestory(ref m_Object4DestoryPrefab);
        _baseDestory(ref m_Object4DestoryPrefabJoin);
    }

    /// <summary>
    /// Sets all the panel un active.
    /// </summary>
    void SetAllThePanelUnActive ()
    {
        CarPanelPrefab.gameObject.SetActive(false);
        BetPanelPrefab.gameObject.SetActive(false);
        BuyPropsPrefab.gameObject.SetActive(false);
        ScorePanelPrefab.gameObject.SetActive(false);
        CarPKInfoPrefab.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the panel position.
    /// </summary>
    /// <param name="vObject">The v object.</param>
    /// <param name="newPos">The new position.</param>
    void SetPanelPos (GameObject vObject,Vector3 newPos)
    {
        vObject.transform.localPosition = newPos;
    }

    /// <summary>
    /// Shows the result panel.
    /// </summary>
    void ShowResultPanel ()
    {
        BackGround.transform.localScale = BackGroundScale;
        ButtonGroup.transform.localPosition = ButtonGroupPos;
        // The button group must contain children named "cancelBtn" and "retryBtn".
        ButtonGroup.transform.FindChild ("cancelBtn").localPosition = ButtonBackButtonPos;
        ButtonGroup.transform.FindChild ("retryBtn").gameObject.SetActive (false);
    }

    /// <summary>
    /// Shows the resule panel result.
    /// </summary>
    void ShowResulePanelResult ()
    {
        BackGround.transform.localScale = BackUpBackGroundScale;
        ButtonGroup.transform.localPosition = BackUpButtonGroupPos;
        ButtonGroup.transform.FindChild ("cancelBtn").localPosition = BackUpButtonBackButonPos;
        ButtonGroup.transform.FindChild ("retryBtn").gameObject.SetActive (true);
    }

    /// <summary>
    /// Changes the title.
    /// </summary>
    void ChangeTitle ()
    {
        string vReadString = string.Empty;
        switch (m_currentType)
        {
            case CompititionPanelResultType.Challenge:
                vReadString = TilteChallengeSpriteString;
            break;

            case CompititionPanelResultType.CreateChallenge:
                vReadString = TilteCreateSpriteString;
            break;

            case CompititionPanelResultType.ViewResults:
                vReadString = TilteViewResultSpriteString;
            break;
        }
        // A type without a case gives an empty sprite name.
        Title.spriteName = vReadString;
        Title.MakePixelPerfect();
    }
}
