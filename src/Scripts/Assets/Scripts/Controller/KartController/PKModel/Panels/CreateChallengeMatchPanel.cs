/*
 * Panel for creating a challenge. Show stores the model, continue flag and start type, then
 * initializes the car info, bet and prop modules. The start button checks its references, passes
 * the bet module's current group to the WeChat panel controller, and starts world or WeChat
 * matching according to the type given to Show. Cancel clears both modules' cloned items and
 * closes the panel.
 */
using UnityEngine;

//建立對戰Panel
public class CreateChallengeMatchPanel : MonoBehaviour
{
    public BetModule betModule = null;
    public BuyPropsModule buyModule = null;
    public CarInfoModule carinfoModele = null;
    public UIController UIController = null;

    private CompititionMatchItemModel m_Model;//模型

    public bool IsNeedSendMessage;

    public GameObject CreateMatchCallBackObject = null;
    public string CreateMatchCallBackFunction = string.Empty;

    public bool IsNeedContinueSendMessage;
    public GameObject ContinueMatchCallBackObject = null;
    public string ContinueMatchCallBackFunction = string.Empty;

    private bool isContinue = false;
    /// <summary>
    /// Set by Show and read by the start button to choose between world and WeChat matching.
    /// </summary>
    private StartGameChooseType m_Type;

	public CreatePkMatchToWeChatPanelController CreatePkMatchToWeChatPanelController;
    //---------------------------------------//

    public CompititionMatchItemModel Model
    {
        get
        {
            return this.m_Model;
        }

        set
        {
            this.m_Model = value;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// isPlayerContinue makes the car module show the car recorded in createInfo instead of the
    /// user's current car.
    /// </summary>
    public void Show(CompititionMatchItemModel vModel, bool isCanBet = true, bool isPlayerContinue = false, StartGameChooseType vType = 0)
    {
        Model = vModel;
        isContinue = isPlayerContinue;
        m_Type = vType;
        carinfoModele.InitCarInfoModule(vModel, isPlayerContinue);
        betModule.InitBetModule(isCanBet);
        buyModule.InitScoreModel(vModel);
    }

    /// <summary>
    /// 開始按鈕
    /// </summary>
    private void OnStartButtonClick(GameObject vObejct)
    {
       	// The path end point is set before the reference checks; the condition itself guards
       	// against a null UIController.
       	if(this.UIController != null && this.UIController.mainController.DynamicPathCtrl != null)
        {
            this.UIController.mainController.DynamicPathCtrl.DynamicEndPos = vObejct.transform.position;
        }
         
        //若是註冊Callback的話
        if (this.UIController == null)
        {
            Debug.LogError("[CreateChallengeMatchPanel][OnStartButtonClick] UIController is Null!!!");
            return;
        }

        // Each missing reference logs an error and stops before any match request is made.
        if (CreateMatchCallBackObject == null)
        {
            Debug.LogError("[CreateChallengeMatchPanel][OnStartButtonClick] CreateMatchCallBackObject is Null");
            return;
        }

        if (CreateMatchCallBackFunction == string.Empty)
        {
            Debug.LogError("[CreateChallengeMatchPanel][OnStartButtonClick] CreateMatchCallBackFunction is Null");
            return;
        }

		// Without the WeChat panel controller the handler returns without logging.
		if (this.CreatePkMatchToWeChatPanelController == null)
		{
			return;
		}

		//讓世界賽模式跟微信完全不一樣，世界比較偏向query database, 微信就是先建立物件給外部用
		CompititionGroupModel vgroupModel = this.betModule.GetCurrentModel();

		// The chosen bet group is handed over before either match path starts.
		this.CreatePkMatchToWeChatPanelController.vGroupModel = vgroupModel;

        // Only WorldPlayer and WeChatPlayer act; any other type leaves the click with no effect
        // beyond the steps above.
        switch (m_Type)
        {
            case StartGameChooseType.WorldPlayer:
				this.CreatePkMatchToWeChatPanelController.worldMatchBtnOnClick(null);
                break;
            case StartGameChooseType.WeChatPlayer:
				this.CreatePkMatchToWeChatPanelController.weChatMatchBtnOnClick(null);

                break;
        }

    }

    /// <summary>
    /// 重新購買道具按鈕
    /// </summary>
    public void OnCanCelButtonClick()
    {
        // Both modules drop their cloned items before the panel closes so reopening starts empty.
        betModule.CleanCloneBetItem();
        buyModule.CleanCloneBetItem();
        BaseStackSequences_Controller.DoCloseObjectStatic();
        if (this.UIController != null)
        {
            this.UIController.OnCompititionClose();
        }


    }
}
