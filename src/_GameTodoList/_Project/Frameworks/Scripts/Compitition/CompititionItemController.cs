using System;
using UnityEngine;

/// <summary>
/// Class CompititionItemController.
/// </summary>
public class CompititionItemController : MonoBehaviour
{

    /// <summary>
    /// The _ tab type
    /// </summary>
    ItemTypeForArena _TabType;
    /// <summary>
    /// The _ user name
    /// </summary>
    string _UserName;
    /// <summary>
    /// The _ user level
    /// </summary>
    int _UserLevel;
    /// <summary>
    /// The _ user rank
    /// </summary>
    int _UserRank;
    /// <summary>
    /// The _ user winning
    /// </summary>
    float _UserWinning;
    /// <summary>
    /// The _ effective time
    /// </summary>
    float _EffectiveTime;
    /// <summary>
    /// The _ is victory
    /// </summary>
    bool _IsVictory;


    /// <summary>
    /// The Name
    /// </summary>
    public UILabel Name;
    /// <summary>
    /// The Level
    /// </summary>
    public UILabel Level;
    /// <summary>
    /// The Rank
    /// </summary>
    public UILabel Rank;
    /// <summary>
    /// The Winning
    /// </summary>
    public UILabel Winning;
    /// <summary>
    /// The Bonus
    /// </summary>
    public UILabel Bonus;

    /// <summary>
    /// The effective time
    /// </summary>
    public UILabel EffectiveTime;

    /// <summary>
    /// The car sprite
    /// </summary>
    public UISprite CarSprite;

    /// <summary>
    /// The car level
    /// </summary>
    public UILabel CarLevel;

    /// <summary>
    /// The victory switch
    /// </summary>
    public GameObject VictorySwitch;
    /// <summary>
    /// The button
    /// </summary>
    public GameObject Button;

    /// <summary>
    /// Variable controller
    /// </summary>
    public UIController _controller;

    public int nKey;

    /// <summary>
    /// The model
    /// </summary>
    CompititionMatchItemModel ItemModel;

    /// <summary>
    /// The tab index
    /// </summary>
    int _TabIndex;

    /// <summary>
    /// The _ button sprite
    /// </summary>
    UISprite _ButtonSprite;
    /// <summary>
    /// The _button message
    /// </summary>
    UIButtonMessage _buttonMessage;

    /// <summary>
    /// The accept challenge
    /// </summary>
    static string AcceptChallenge = "button_challenge";
    /// <summary>
    /// ReChallenge
    /// </summary>
    static string ReChallenge = "button_rechallenge";
    /// <summary>
    /// The revenge
    /// </summary>
    static string Revenge = "button_revenge";
    /// <summary>
    /// Starts this instance.
    /// </summary>
	void Start()
    {
    }

    /// <summary>
    /// Updates this instance.
    /// </summary>
	void Update()
    {

    }

    /// <summary>
    /// Initializes the data.
    /// </summary>
    /// <param name="vController">The v controller.</param>
    /// <param name="nTabKey">The n tab key.</param>
    /// <param name="vModel">The v model.</param>
	public void InitData(UIController vController, int nTabKey, CompititionMatchItemModel vModel)
    {
        // Starts from the shared tab index. When nTabKey is -1 this value is kept, but the method
        // returns before the button is set up.
        _TabIndex = NotificationButtonInterface.GetTabIndex();
        // Labels, bonus and nKey are filled before the controller check, so an item with a null
        // controller still shows its data.
        Name.text = vModel.createInfo.userName;
        Level.text = string.Format("Lv{0}", vModel.createInfo.carInfo.level);
        CarSprite.spriteName = vModel.createInfo.carInfo.pk;
        Rank.text = "??";
        Winning.text = string.Format("{0} %", "??");
        Bonus.text = GetBonus(vModel);
        nKey = vModel.id;
        // On a null controller ItemModel is not replaced, so GetModel keeps returning the earlier
        // model, or null.
        if (vController == null)
        {
            Debug.LogError("Controller is empty");
            return;
        }
        _controller = vController;
        ItemModel = vModel;

        // Without a Button the item only displays data and has no click routing.
        if (Button == null)
        {
            return;
        }
        _ButtonSprite = Button.GetComponent<UISprite>();
        _buttonMessage = Button.GetComponent<UIButtonMessage>();

        if (nTabKey == -1)
        {
            return;
        }
        _TabIndex = nTabKey;
        
        // Only tabs 0 and 1 configure the button; any other index leaves its sprite and message
        // target as they were.
        switch (_TabIndex)
        { 
            case 0:
				// This targets the UIButtonMessage on the item's own object, not the one on
				// Button. Tab 0 switches it off and tab 1 switches it on.
				SetItemButtonMessage(false);
                OnArenaItem(vModel);
                break;

            case 1:
                SetItemButtonMessage(true);
                OnMyChallengeItem(vModel);
                break;
        }
    }

    /// <summary>
    /// Gets the model.
    /// </summary>
    /// <returns>CompititionMatchItemModel.</returns>
    public CompititionMatchItemModel GetModel()
    {
        return ItemModel;
    }

    /// <summary>
    /// Called when [arena item].
    /// </summary>
    /// <param name="vModel">The v model.</param>
    void OnArenaItem(CompititionMatchItemModel vModel)
    {
        Debug.Log("into OnArenaItem function");
        EffectiveTime.transform.parent.gameObject.SetActive(true);
        EffectiveTime.text = GetTime(vModel);

        _ButtonSprite.spriteName = AcceptChallenge;

        // UIButtonMessage calls the handler by name, so renaming the click methods silently breaks
        // the click.
        _buttonMessage.target = base.gameObject;
        _buttonMessage.functionName = "OnArenaItemClick";
    }

    /// <summary>
    /// Called when [my challenge item].
    /// </summary>
    /// <param name="vModel">The v model.</param>
    void OnMyChallengeItem(CompititionMatchItemModel vModel)
    {

        Debug.Log("into OnMyChallengeItem function");
        EffectiveTime.transform.parent.gameObject.SetActive(false);

        // An isJoinWin of "Y" counts as a loss: it shows VictorySwitch child 1 and the Revenge
        // sprite. Any other value shows child 0 and ReChallenge.
        if (ShowWinOrFaile(CompearJoinWin(vModel.isJoinWin)))
        {
            _ButtonSprite.spriteName = ReChallenge;
        }
        else
        {
            _ButtonSprite.spriteName = Revenge;
        }
        
        
        _buttonMessage.target = base.gameObject;
        _buttonMessage.functionName = "OnMyChallengeClick";
    }

    /// <summary>
    /// Called when [arena item click].
    /// </summary>
    /// <param name="vObject">The v object.</param>
    void OnArenaItemClick(GameObject vObject)
    {
        Debug.Log("OnArenaItemClick!");
    }


    void OnMyChallengeClick()
    {
        Debug.Log("OnMyChallengeClick!");
    }

    /// <summary>
    /// Compear the join win.
    /// </summary>
    /// <param name="JionWin">The jion win.</param>
    /// <returns></returns>
    bool CompearJoinWin(string JionWin)
    {
        // Only the exact, case-sensitive "Y" returns false.
        if (JionWin.Equals("Y"))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shows the win or faile.
    /// </summary>
    /// <param name="isWin">if set to <c>true</c> [is win].</param>
    /// <returns></returns>
    bool ShowWinOrFaile(bool isWin)
    {
        if (isWin)
        {
            // VictorySwitch needs at least two children: 0 for victory and 1 for defeat. Neither
            // child is turned off here.
            VictorySwitch.transform.GetChild(0).gameObject.SetActive(true);
            return true;
        }
        else
        {
            VictorySwitch.transform.GetChild(1).gameObject.SetActive(true);
            return false;
        }
    }

    /// <summary>
    /// Gets the bonus.
    /// </summary>
    /// <param name="vmodel">The vmodel.</param>
    /// <returns>System.String.</returns>
    string GetBonus(CompititionMatchItemModel vmodel)
    {
        // Gold wins whenever it is positive. Otherwise gem is shown, even when it is 0 too.
        if (vmodel.gold > 0)
        {
            return vmodel.gold.ToString();
        }
        else
        {
            return vmodel.gem.ToString();
        }
    }

    /// <summary>
    /// Gets the time.
    /// </summary>
    /// <param name="vmodel">The vmodel.</param>
    /// <returns>System.String.</returns>
    string GetTime(CompititionMatchItemModel vmodel)
    {
        // With nSeconds at 0 the result is "0:0". The minutes use float division, so 90 seconds
        // would give "1.5:30".
        float nSeconds = 0f;
        string nMinuteString = (nSeconds / 60f).ToString();
        string nSecondString = (nSeconds % 60f).ToString();
        return string.Format("{0}:{1}", nMinuteString, nSecondString);
    }

    /// <summary>
    /// Sets the item button message.
    /// </summary>
    /// <param name="vAble">if set to <c>true</c> [v able].</param>
    void SetItemButtonMessage(bool vAble = true)
    {
        // The item's own object must carry a UIButtonMessage.
        gameObject.GetComponent<UIButtonMessage>().enabled = vAble;
    }

    /// <summary>
    /// Called when [show result].
    /// </summary>
    void OnShowResult()
    {

    }
}
