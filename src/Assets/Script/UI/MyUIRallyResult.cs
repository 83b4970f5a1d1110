/*
 * Runs the result panel shown after a race or mission. showResult takes the rewards, score,
 * ranking message, picked-up items and mission result, fills the labels, places the buttons and
 * starts one of four panel animations. Gold, diamond and experience then animate through
 * ValueController components on the labels and the slider, which onShowResultAnimFinish2Do starts.
 * It relies on the user snapshots and reward amounts that showResult stores, so showResult must
 * run first. For each level gained, the experience bar fills to full once through a
 * completion-callback chain, then stops at the new level's fraction.
 */
using UnityEngine;
using System.Collections;

public class MyUIRallyResult : MonoBehaviour {
    public MyUI uicontroller;
    public UILabel goldLabel;
    public UISprite goldIcon;
    public GameObject jingYanProgresPovit;
    public UISlider jingYanProgres;
    public Transform jingYanProgresBg;
    public UILabel prevLvLabel;
    public UILabel nextLvLabel;
    public UILabel jingYanPer;
    public UILabel scoreLabel;
    public UILabel scoreTitLabel;
    public UILabel diamondLabel; //砖石
    public UISprite diamondIcon;

    public GameObject contentOjb;
    public GameObject contentOjbPovit;
    public GameObject titlePOjb;
    public GameObject winTitleOjb;
    public GameObject winTitleRotaOjb;
    public GameObject lostTitleOjb;
    public GameObject lostTitleRotaOjb;

    public GameObject upLevelTitleOjb;
    public GameObject upLevelTitleRotaScaleObj;
    public UISprite upPaimingMsgBg;
    public UILabel upPaimingMsgLabel;
    public UILabel upPaimingMsgTitLabel;
    public MyUIGameResultUserLevelUp userlevelUp;

    public GameObject zlp;
    public GameObject note;
    public UILabel noteContent;
    public UIGrid zlpGrid;
    public MyUIGameResult uiGameResult;

    public Transform backBtn;
    public Transform shareBtn;
    public UILabel shareTipLabel;

    public MyUIGameSharePageController sharePageCtrl;

    /// <summary>
    /// Level and experience before the race, taken from GameInfo.curGameUserInfo in showResult.
    /// </summary>
    private UserInfoModel oldUserInfo;
    /// <summary>
    /// Current user model after the race, read from AppUserDataManager in showResult.
    /// </summary>
    private UserInfoModel nowInfo;

    private MyGameSounder mGameSound;

    /// <summary>
    /// Target totals for the gold, experience and diamond animations, set by showResult.
    /// </summary>
    private int addGold;
    private int addExp;
    private int addDiamond;

    /// <summary>
    /// Level-ups still to animate on the bar, reduced by one after each full fill.
    /// </summary>
    private int delLevel;
    /// <summary>
    /// Level-ups already animated, added to the levels shown on the labels and in the popup.
    /// </summary>
    private int delLevelLabel;

    /// <summary>
    /// X position of the back button when the share button is shown beside it; otherwise the back
    /// button is centred at 0.
    /// </summary>
    public float fubenModeBackBtnPosX = -110;

    // Use this for initialization
    void Awake()
    {
        // Looked up once; later sound calls assume the scene contains a MyGameSounder.
        mGameSound = (MyGameSounder)FindObjectOfType(typeof(MyGameSounder));
    }

    void Start()
    {
        // Speed multipliers: values above 1 play a clip faster, values below 1 slower.
        gameObject.animation["UI_Game_ResultRallyPaimingUpAnimClip"].speed = 1.2f;
        gameObject.animation["UI_Game_ResultNormalAnimClip"].speed = 1.2f;
        winTitleOjb.animation["UI_Game_ResultWinTitAnimClip"].speed = 0.5f;
        winTitleRotaOjb.animation["UI_Game_RotaLoopRAnimClip"].speed = 0.4f;
        lostTitleOjb.animation["UI_Game_ResultLostTitAnimClip"].speed = 0.7f;

        upLevelTitleOjb.animation["UI_Game_RallyPaimingUpShowAnimClip"].speed = 0.5f;
        upLevelTitleRotaScaleObj.animation["UI_Game_RotaLoopRAndScaleAnimClip"].speed = 0.3f;
    }

    private float valueAnimT = 1;      //奖励值变化动画时间
    private float expValueAnimT = 1;   //经验值及升级动画时间//

    void OnDisable()
    {
        // Hides the animated containers while the panel is off, so the next play method turns them
        // on again.
        setAnimObjActive(false);
    }

    private void setAnimObjActive(bool active)
    {

        contentOjb.SetActive(active);
        upLevelTitleOjb.SetActive(active);
        winTitleOjb.SetActive(active);
        lostTitleOjb.SetActive(active);
        titlePOjb.SetActive(active);
    }

    private void playRallyAnim()
    {
        setAnimObjActive(true);

        // Rally layout: the level-up popup sits at y 100 and the content at the origin. The three
        // titled variants use y 50 and move the content down 50 to make room for the title.
        userlevelUp.transform.localPosition = new Vector3(userlevelUp.transform.localPosition.x, 100, userlevelUp.transform.localPosition.z);
        contentOjbPovit.transform.localPosition = Vector3.zero;
        gameObject.animation.Play("UI_Game_ResultNormalAnimClip");
    }

    private void playMissionWinAnim()
    {
        setAnimObjActive(true);

        userlevelUp.transform.localPosition = new Vector3(userlevelUp.transform.localPosition.x, 50, userlevelUp.transform.localPosition.z);
        contentOjbPovit.transform.localPosition = new Vector3(0, -50, 0);
        gameObject.animation.Play("UI_Game_ResultRallyPaimingUpAnimClip");
        winTitleOjb.animation.Play();
        winTitleRotaOjb.animation.Play();
    }

    private void playMissionLostAnim()
    {
        setAnimObjActive(true);
        userlevelUp.transform.localPosition = new Vector3(userlevelUp.transform.localPosition.x, 50, userlevelUp.transform.localPosition.z);
        contentOjbPovit.transform.localPosition = new Vector3(0, -50, 0);
        gameObject.animation.Play("UI_Game_ResultRallyPaimingUpAnimClip");
        lostTitleOjb.animation.Play();
    }
    private void playUpPaimingAnim()
    {
        setAnimObjActive(true);
        userlevelUp.transform.localPosition = new Vector3(userlevelUp.transform.localPosition.x, 50, userlevelUp.transform.localPosition.z);
        contentOjbPovit.transform.localPosition = new Vector3(0, -50, 0);
        gameObject.animation.Play("UI_Game_ResultRallyPaimingUpAnimClip");
        upLevelTitleOjb.animation.Play();
        upLevelTitleRotaScaleObj.animation.Play();
    }

    /// <summary>
    /// Counts gold and diamond up from the 0 set in showResult to their totals over valueAnimT
    /// seconds. setIconPos runs on each integer step, so the icons follow the widening text. The
    /// experience animation starts in the same call.
    /// </summary>
    private void onShowResultAnimFinish2Do()
    {
        goldLabel.GetComponent<ValueController>().onIntValUpdateEvent = setIconPos;
        goldLabel.GetComponent<ValueController>().setValue(valueAnimT, addGold);
        diamondLabel.GetComponent<ValueController>().onIntValUpdateEvent = setIconPos;
        diamondLabel.GetComponent<ValueController>().setValue(valueAnimT, addDiamond);


        showExpAnima();



    }

    /// <summary>
    /// Fraction of the old level already filled: 1 - (next - exp) / (next - cur). Example: cur 100,
    /// next 200, exp 150 gives 1 - 50/100 = 0.5. Returns 0 without a snapshot.
    /// </summary>
    private float getOldExpProgres()
    {
        if (oldUserInfo != null)
        {
            float rv = 1 - (((oldUserInfo.nextLevelJingyan - oldUserInfo.jingyan) * 1.0f) / ((oldUserInfo.nextLevelJingyan - oldUserInfo.curLevelJingyan) * 1.0f));
            return rv;
        }
        return 0;
    }

    /// <summary>
    /// Same formula on the current user; it is the final bar position after a level-up.
    /// </summary>
    private float getNewExpProgres()
    {
        if (nowInfo != null)
        {
            float rv = 1 - (((nowInfo.nextLevelJingyan - nowInfo.jingyan) * 1.0f) / ((nowInfo.nextLevelJingyan - nowInfo.curLevelJingyan) * 1.0f));
            return rv;
        }
        return 0;
    }

    /// <summary>
    /// Used when no level was gained: the old fraction plus the earned experience over the old
    /// level's span. Example: 0.5 + 30/100 = 0.8.
    /// </summary>
    private float getNowExpProgres()
    {
        if (oldUserInfo != null)
        {
            float rv = getOldExpProgres() + ((addExp * 1.0f) / ((oldUserInfo.nextLevelJingyan - oldUserInfo.curLevelJingyan) * 1.0f));
            return rv;
        }
        return 0;
    }

    /// <summary>
    /// Fills from the slider's current value to full, and calls playExpUpAnimFinish on completion.
    /// _fValue is synced first so the tween starts where the bar is.
    /// </summary>
    private void playExpUpAnim()
    {
        jingYanProgres.GetComponent<ValueController>().onFloatValCompleteEvent = playExpUpAnimFinish;
        jingYanProgres.GetComponent<ValueController>()._fValue = jingYanProgres.sliderValue;
        jingYanProgres.GetComponent<ValueController>().setValue(expValueAnimT, 1);
    }

    /// <summary>
    /// One level finished. Example: old level 3, new level 5, so delLevel is 2. The first call sets
    /// delLevelLabel to 1, fills again to full, and leaves delLevel at 1. The second call sets
    /// delLevelLabel to 2, clears the callback, fills to getNewExpProgres, and leaves delLevel at
    /// 0.
    /// </summary>
    private void playExpUpAnimFinish()
    {
        delLevelLabel++;
        setBetweenLvLabel(oldUserInfo.level + delLevelLabel, nowInfo.level + delLevelLabel);
        updateExpItemPos();
        playUpAima();
        // Empties the bar and syncs _fValue so the next fill starts from zero, not from full.
        jingYanProgres.sliderValue = 0;
        jingYanProgres.GetComponent<ValueController>()._fValue = jingYanProgres.sliderValue;
        if (delLevel > 1)
        {

            jingYanProgres.GetComponent<ValueController>().setValue(expValueAnimT, 1);
        }
        else
        {
            float perVal = getNewExpProgres();
            // Cleared so the final partial fill does not start another level-up step.
            jingYanProgres.GetComponent<ValueController>().onFloatValCompleteEvent = null;
            jingYanProgres.GetComponent<ValueController>()._fValue = jingYanProgres.sliderValue;
            jingYanProgres.GetComponent<ValueController>().setValue(expValueAnimT, perVal);
        }
        delLevel--;
    }

    private void playUpAima()
    {

        // Popup and sound show the level reached so far, old level plus delLevelLabel.
        if (nowInfo != null && nowInfo.level > oldUserInfo.level)
        {
            mGameSound.PlayUserLevelUpSound();
            userlevelUp.showUserLevelUp((oldUserInfo.level + delLevelLabel).ToString());
        }
    }

    private void showExpAnima()
    {

        // Both snapshots must be set by showResult here; they are dereferenced without a check.
        if (nowInfo.level > oldUserInfo.level)
        {
            delLevel = nowInfo.level - oldUserInfo.level;
            playExpUpAnim();
        }
        else
        {
            float perVal = getNowExpProgres();
            jingYanProgres.GetComponent<ValueController>()._fValue = jingYanProgres.sliderValue;
            jingYanProgres.GetComponent<ValueController>().setValue(expValueAnimT, perVal);

        }
    }

    private void setBetweenLvLabel(int prevL, int nextL)
    {
        prevLvLabel.text = "Lv " + prevL.ToString();
        nextLvLabel.text = "Lv " + nextL.ToString();
    }

    /// <summary>
    /// Puts the previous-level label at 0. The bar goes 10 units past that label's drawn width
    /// (scale.x times relativeSize.x), and the next label 10 units past the bar's end, whose width
    /// comes from the background's x scale. Example: label 60, background 200 gives the bar at 70
    /// and the next label at 280.
    /// </summary>
    private void updateExpItemPos()
    {
        prevLvLabel.gameObject.transform.localPosition = Vector3.zero;
        float posOffeset = prevLvLabel.transform.localScale.x * prevLvLabel.relativeSize.x;
        jingYanProgresPovit.gameObject.transform.localPosition = new Vector3(posOffeset + 10, jingYanProgresPovit.gameObject.transform.localPosition.y, jingYanProgresPovit.gameObject.transform.localPosition.z);
        posOffeset = posOffeset + 20 + jingYanProgresBg.localScale.x;
        nextLvLabel.gameObject.transform.localPosition = new Vector3(posOffeset, nextLvLabel.gameObject.transform.localPosition.y, nextLvLabel.gameObject.transform.localPosition.z);


    }

    void setExpPer(float v)
    {
        // Slider callback; rounds up, so 0.423 shows as 43%.
        jingYanPer.text = Mathf.CeilToInt(v * 100).ToString() + "%";
    }

    private void setIconPos()
    {

        // Each icon sits 10 units right of its label's drawn width, which changes as the counter
        // grows.
        float posOffeset = goldLabel.transform.localScale.x * goldLabel.relativeSize.x;
        goldIcon.gameObject.transform.localPosition = new Vector3(posOffeset + 10, goldIcon.gameObject.transform.localPosition.y, goldIcon.gameObject.transform.localPosition.z);
        posOffeset = diamondLabel.transform.localScale.x * diamondLabel.relativeSize.x;
        diamondIcon.gameObject.transform.localPosition = new Vector3(posOffeset + 10, diamondIcon.gameObject.transform.localPosition.y, diamondIcon.gameObject.transform.localPosition.z);

    }

    /// <summary>
    /// missionResult 0 shows the share tip plus the ranking or normal animation. 1 plays the win
    /// title and sound, 2 the lost title and sound. Any other positive value starts no animation.
    /// </summary>
    public void showResult(int goldStr, int diamondStr, int jingyanStr, int scoreStr, string paimingUpMsgTit, string paimingUpMsg, bool isPaimingUp, int changeLevel, ArrayList pickupItemsList, string userNewLevel, int missionResult = 0)
    {
        // 硬币
        if (goldLabel != null)
        {
            addGold = goldStr;
            // Counters restart from zero, and their ValueController is reset to match, before
            // onShowResultAnimFinish2Do counts them up.
            goldLabel.text = "0";
            goldLabel.GetComponent<ValueController>()._iValue = 0;
        }

        if (jingYanProgres != null)
        {
            addExp = jingyanStr;
            nowInfo = AppUserDataManager.curUserDataInfo().userModel;
            if (GameInfo.curGameUserInfo != null)
            {
                // If the game snapshot is null, oldUserInfo keeps whatever it held before, and the
                // next lines dereference it.
                oldUserInfo = GameInfo.curGameUserInfo;
            }
            // Hooked before sliderValue is set so the percent label shows the starting fraction.
            jingYanProgres.onValueChange = setExpPer;
            jingYanProgres.sliderValue = getOldExpProgres();
            setBetweenLvLabel(oldUserInfo.level, oldUserInfo.level + 1);
            updateExpItemPos();
        }


        //钻石
        if (diamondLabel != null)
        {
            addDiamond = diamondStr;
            diamondLabel.text = "0";
            diamondLabel.GetComponent<ValueController>()._iValue = 0;
        }

        //积分
        if (scoreLabel != null)
        {
            scoreLabel.text = scoreStr.ToString();
        }

        setIconPos();

        // Fuben mode always centres the back button and hides sharing. Otherwise sharing appears
        // only when both WeChat flags are true; if either is false, the back button is centred and
        // sharing hidden.
        if (GameInfo.curGameModeType == GameInfo.GameModeType.Fuben)
        {
            backBtn.localPosition = new Vector3(0, backBtn.localPosition.y, backBtn.localPosition.z);
            shareBtn.gameObject.SetActive(false);
        }
        else
        {
            if (GameInfo.curIsOpenWeChatCompititionModule == false || GameInfo.ManualCloseWeChatCompititionModule == false)
            {
                backBtn.localPosition = new Vector3(0, backBtn.localPosition.y, backBtn.localPosition.z);
                shareBtn.gameObject.SetActive(false);
            }
            else
            {
                backBtn.localPosition = new Vector3(fubenModeBackBtnPosX, backBtn.localPosition.y, backBtn.localPosition.z);
                shareBtn.gameObject.SetActive(true);
            }
        }


        // Without a ranking change the message labels keep their previous text.
        if (isPaimingUp)
        {
            upPaimingMsgTitLabel.text = paimingUpMsgTit;
            upPaimingMsgLabel.text = paimingUpMsg;
        }

        // No item list shows a random tip note instead of the item grid.
        if ((ArrayList)pickupItemsList == null)
        {
            setNoteContent();
        }
        else
        {
            showResultGetedItems(pickupItemsList);
        }

        if (missionResult > 0)
        {
            if (missionResult == 1)
            {
                playMissionWinAnim();
                mGameSound.PlayGameWinSound();
            }
            else if (missionResult == 2)
            {
                playMissionLostAnim();
                mGameSound.PlayGameLoseSound();
            }
        }
        else
        {
            // The share tip text is only loaded for non-mission results.
            string tipsStr = XMLTools.ReadItemText("GameSceneStr/FinishGameShareTips");
            shareTipLabel.text = tipsStr;
            if (isPaimingUp)
            {
                playUpPaimingAnim();
            }
            else
            {
                playRallyAnim();
            }
        }
    }

    private void setNoteContent()
    {
        note.SetActive(true);
        zlp.transform.parent.gameObject.SetActive(false);
        noteContent.text = getTipsContent();
    }

    /// <summary>
    /// Levels 2 to 9 read Tips1. Every other level, including 1, 10 and 20 or more, reads Tips2
    /// through either branch. Random.Range with ints excludes the upper bound, so any index is
    /// valid; an empty or missing list returns an empty string.
    /// </summary>
    private string getTipsContent()
    {
        string[] tipsList = null;
        if (AppUserDataManager.curUserDataInfo().userModel.level > 1 && AppUserDataManager.curUserDataInfo().userModel.level < 10)
        {
            tipsList = XMLTools.ReadItemsText("GameSceneStr/FinishGameRandomTips/Tips1/Tip");
        }
        else if (AppUserDataManager.curUserDataInfo().userModel.level > 10 && AppUserDataManager.curUserDataInfo().userModel.level < 20)
        {
            tipsList = XMLTools.ReadItemsText("GameSceneStr/FinishGameRandomTips/Tips2/Tip");
        }
        else
        {
            tipsList = XMLTools.ReadItemsText("GameSceneStr/FinishGameRandomTips/Tips2/Tip");
        }
        if (tipsList == null || tipsList.Length == 0)
        {
            return string.Empty;
        }
        return tipsList[Random.Range(0, tipsList.Length)];
    }

    /// <summary>
    /// Fills pooled result items in order. The count is the smaller of the pool size and the pickup
    /// list, so extra pickups are not shown.
    /// </summary>
    private void showResultGetedItems(ArrayList pickupItemsList)
    {
        note.SetActive(false);
        zlp.transform.parent.gameObject.SetActive(true);
        if ((ArrayList)pickupItemsList == null)
        {
            return;
        }
        ArrayList itemList = uiGameResult.resultItems;
        int len = uiGameResult.resultItems.Count < pickupItemsList.Count ? uiGameResult.resultItems.Count : pickupItemsList.Count;
        for (int i = 0; i < len; i++)
        {
            GameObject item = itemList[i] as GameObject;

            MyUIResultItemProperty itemP = item.GetComponent<MyUIResultItemProperty>();
            MyResultFromServerGoodsListItem props = pickupItemsList[i] as MyResultFromServerGoodsListItem;
            // Each pooled item moves under the grid with its position and scale reset, and the
            // grid is re-laid out after each move.
            item.transform.parent = zlp.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;

            zlpGrid.Reposition();
            item.SetActive(true);
            // 客户端和服务器图片名字对应不上的处理

            itemP.label.text = props.num.ToString();
            itemP.name.text = props.name.ToString();
            // A prop uses the server-given sprite name; known types use fixed sprites. An unknown
            // type keeps the sprite name left from earlier use.
            if (props.type == "prop")
            {
                itemP.icon.spriteName = props.pk;
            }
            else if (props.type == "carparts")
            {
                itemP.icon.spriteName = "item_part";
            }
            else if (props.type == "car")
            {
                itemP.icon.spriteName = "item_allcar";
            }
            else if (props.type == "copilot")
            {
                itemP.icon.spriteName = "item_allgirl";
            }
            else if (props.type == "goods")
            {
                itemP.icon.spriteName = "icon_gift";
            }

            // Falls back to the part icon when the atlas lacks the chosen sprite.
            if (itemP.icon.GetAtlasSprite() == null)
            {
                itemP.icon.spriteName = "item_part";
            }

            itemP.icon.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Back button hands the click to the UI controller's setGameStop, if a controller is assigned.
    /// </summary>
    private void resultBackBtnOnClick(GameObject obj)
    {
        if (uicontroller != null)
        {
            uicontroller.setGameStop(obj);
        }
    }

    private void resultShareBtnOnClick(GameObject obj)
    {
        showSharePage();
    }

    /// <summary>
    /// Loads the share page once under this panel's parent at z -200 and caches its controller.
    /// Each call passes the controller and the score text.
    /// </summary>
    private void showSharePage()
    {

        if (sharePageCtrl == null)
        {

            GameObject sharePageObj = uicontroller.loadPanelObj("UI/UI_Game_Share", transform.parent);
            sharePageObj.transform.localPosition = new Vector3(0, 0, -200);
            if (sharePageObj != null)
            {
                sharePageCtrl = sharePageObj.GetComponent<MyUIGameSharePageController>();
            }
        }
        sharePageCtrl.uicontroller = uicontroller;
        sharePageCtrl.show(scoreLabel.text);
    }


}
