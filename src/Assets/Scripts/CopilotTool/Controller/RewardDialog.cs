/*
 * Shows the outcome of a random draw, held in a CUserBugRandomItem passed to InitRewardDialog.
 * That method reads the reward count and draw type, then starts a chain of timed Invoke steps: the
 * gift is shown, a white cover fades out, the reward object drops in from 200 units above, and
 * finally the buttons are enabled and the reward is filled in. Try Again steps through the
 * remaining rewards by lowering RewardCount. Once one reward is left, it clears the data, asks
 * HttpService_BuyShopCopilotRandomItem for a new draw under the same mToyInfo_Pk, and hides the
 * dialog. When bWrongData is set, a thank-you car and a failure text take the place of the reward.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Reward dialog.
/// </summary>
public class RewardDialog : RewardDialogLogic {
	
    public GameObject CopilotObject;
    public GameObject CopilotHeadObject;
    public RandomCopilotDialog RandomCopilotDialog;
    public UILabel NoteOrCopilotName;
    public UIAtlas CopilotAtlas;
    public UIAtlas CarAtlas;
    public UISprite CopilotBackGround;
    public UISprite CopilotHead;
    public UISprite RewardGoldPic;
    public UISprite TryAgainSprite;
    
    /// <summary>
    /// Factor applied to CopilotHead's x and y scale each time a car or a part is shown; for
    /// example, a scale of 1 with 1.5 becomes 1.5.
    /// </summary>
    public float CarZoomScale;


    #region Online HttpService
    /// <summary>
    /// The http service buy shop copilot random item.
    /// </summary>
    public HttpService_BuyShopCopilotRandomItem HttpService_BuyShopCopilotRandomItem;

    /// <summary>
    /// Reply target and method name handed to the HTTP service when Try Again requests a new draw.
    /// </summary>
    public GameObject HttpServiceSendMessageObject;

    public string HttpServiceSendMessageFunctionName;

    #endregion
    
    public MainController MainController;

    #region Animation parm
    public GameObject GiftObject;
    public float Animation_GiftContinueTime;
    public float Animation_BlackGroundContinueTime;
    public UISprite Animation_WhiteSprite;
    public GameObject RewardGoldPicGameObject;
    public GameObject ThankYouCar;
    public GameObject BoxTop;
    public GameObject ButtonGrop;
    /// <summary>
    /// Position that ReSetGiftObject puts BoxTop back to.
    /// </summary>
    public Vector3 BoxTopPosBackUp;
    #endregion

    /// <summary>
    /// The reward count.
    /// </summary>
    private int RewardCount;

    /// <summary>
    /// The count number.
    /// </summary>
    private int CountNumber;

    /// <summary>
    /// The user bug random copilot item.
    /// </summary>
    private CUserBugRandomItem _CUserBugRandomCopilotItem;

    /// <summary>
    /// The m toy info_ pk.
    /// </summary>
    private string mToyInfo_Pk;
    
    /// <summary>
    /// The box top position.
    /// </summary>
    private Vector3 BoxTopPos = Vector3.zero;

    /// <summary>
    /// Copied from the draw result. The HTTP service sets it when the reply's action is something
    /// other than a gold or gem shortage, and it switches the animation and text to the failure
    /// view.
    /// </summary>
    private bool bWrongData = false;

    #region Local Data
    /// <summary>
    /// The model.
    /// </summary>
    private MyCopilotItemListModel _model;
    /// <summary>
    /// The car model.
    /// </summary>
    private CarModel _CarModel;
    /// <summary>
    /// The type of the random.
    /// </summary>
    private CurrentRandomDrawType RandomType;
    /// <summary>
    /// The car part model.
    /// </summary>
    private MyCarPartModel _CarPartModel;
    #endregion
    
    /// <summary>
    /// Inits the reward dialog.
    /// </summary>
    /// <param name="objectValue">Object value.</param>
    public void InitRewardDialog(System.Object objectValue)
    {
        
        // objectValue must be a CUserBugRandomItem; its bWrongData picks both the sound and the
        // branch below.
        _CUserBugRandomCopilotItem = (CUserBugRandomItem)objectValue;
        bWrongData = _CUserBugRandomCopilotItem.bWrongData;
        RewardCount = 0;
        if (bWrongData == false)
        {
            MySound.mySound.playActionMusic(1);
            RewardCount = GetTotalNumberAboutReward(_CUserBugRandomCopilotItem);
            // CountNumber starts one below RewardCount and indexes part rewards from the end; for
            // example, 3 rewards give CountNumber 2.
            CountNumber = RewardCount;
            CountNumber -= 1;
            SwitchTryAgainOrNextOneSpriteName(ref TryAgainSprite, RewardCount);
            
            // Only the first reward, at index 0, is loaded here. Gold needs no model, and the
            // default case loads nothing.
            RandomType = CheckRandomType(_CUserBugRandomCopilotItem);
            switch (RandomType)
            {
                case CurrentRandomDrawType.Copilot:
                {
                    _model = new MyCopilotItemListModel();
                    _model = null;
                    _model = (MyCopilotItemListModel)GetIArrayListObjectByIndex(_CUserBugRandomCopilotItem, CurrentRandomDrawType.Copilot, 0);
                    break;
                }
                case CurrentRandomDrawType.Car:
                {
                    _CarModel = new CarModel();
                    _CarModel = null;                    
                    _CarModel = (CarModel)GetIArrayListObjectByIndex(_CUserBugRandomCopilotItem, CurrentRandomDrawType.Car, 0);
                    break;
                }
                case CurrentRandomDrawType.Part:
                {
                    _CarPartModel = new MyCarPartModel();
                    _CarPartModel = null;                    
                    _CarPartModel = (MyCarPartModel)GetIArrayListObjectByIndex(_CUserBugRandomCopilotItem, CurrentRandomDrawType.Part, 0);
                    break;
                }
                default:
                {
                    break;
                }
            }
            // Kept on both branches so that Try Again can request another draw of the same kind.
            mToyInfo_Pk = _CUserBugRandomCopilotItem.mToyInfo_Pk;
        }
        else
        {
            MySound.mySound.playActionMusic(7);
            mToyInfo_Pk = _CUserBugRandomCopilotItem.mToyInfo_Pk;
        }
        // The dialog's content appears only when the Invoke chain started here reaches
        // ShowGoldOrCopilot.
        PlayAnimation();
    }
    
    /// <summary>
    /// Raises the finish click event.
    /// </summary>
    private void OnFinishClick()
    {
        // Reset the gift visuals so the next opening starts from the closed box.
        ReSetGiftObject();
        this.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Raises the try again click event.
    /// </summary>
    private void OnTryAgainClick()
    {
        ReSetGiftObject();
        // RewardCount counts the rewards not yet passed. With 3 rewards, the first click shows
        // index 2, the second shows index 1, and the third requests a new draw.
        if (RewardCount > 1)
        {
            switch (RandomType)
            {
                case CurrentRandomDrawType.Gold:
                {
                    FillUIAboutGold(_CUserBugRandomCopilotItem);
                    break;
                }
                // For parts, the reward is picked inside FillUIAboutCopilot by CountNumber, not by
                // RewardCount.
                case CurrentRandomDrawType.Part:
                {
                    FillUIAboutCopilot();
                    break;
                }
                case CurrentRandomDrawType.Car:
                {
                    int _CarPartModelIndex = RewardCount - 1;
                    _CarModel = (CarModel)GetIArrayListObjectByIndex(_CUserBugRandomCopilotItem, CurrentRandomDrawType.Car, _CarPartModelIndex);
                    FillUIAboutCopilot();
                    break;
                }
                case CurrentRandomDrawType.Copilot:
                {
                    _model = (MyCopilotItemListModel)GetIArrayListObjectByIndex(_CUserBugRandomCopilotItem, CurrentRandomDrawType.Copilot, RewardCount - 1);
                    FillUIAboutCopilot();
                    break;
                }
                default:
                {
                    break;
                }
            }
            RewardCount--;
        }
        else
        {
            // Drop the current draw before asking the service for the next one; the reply arrives
            // through HttpServiceSendMessageObject.
            _model = null;
            _CUserBugRandomCopilotItem = null;
            _CarModel = null;
            _CarPartModel = null;

            DataRecovery();
            // The service is rebound to the configured reply target before loading, and the dialog
            // hides right after the request is sent.
            HttpService_BuyShopCopilotRandomItem.InitHttpService_BuyShopCopilotRandomItem(HttpServiceSendMessageObject
                                                                                         , HttpServiceSendMessageFunctionName);
            HttpService_BuyShopCopilotRandomItem.loadBuyShopRandomCopilotItemList(mToyInfo_Pk);
            this.gameObject.SetActive(false);
        }
        // Runs on both branches: with the lowered count, or with the unchanged one just before the
        // dialog hides.
        SwitchTryAgainOrNextOneSpriteName(ref TryAgainSprite, RewardCount);
    }
    
    /// <summary>
    /// Fills the UIA bout copilot.
    /// </summary>
    private void FillUIAboutCopilot()
    {
        // Hide the gold and thank-you views so only the copilot, car or part view shows.
        RewardGoldPicGameObject.SetActive(false);
        RewardGoldPic.gameObject.SetActive(false);
        ThankYouCar.SetActive(false);

        CopilotObject.SetActive(true);

        DataRecovery();
        
        Vector3 hitPoint = Vector3.zero;
        ArrayList AryData;
        MyCarPartModel vMyCarPartModel;
        switch (RandomType)
        {
            case CurrentRandomDrawType.Car:
            {
                _baseFunction_SetLabelText(ref NoteOrCopilotName, _CarModel.name);
                ShowStar(ParseStringToInt(_CarModel.rank.ToString()), 1);

                CopilotHead.atlas = CarAtlas;
                _baseFunction_SetSpriteName(ref CopilotHead, _CarModel.pk);

                // x and y are multiplied by CarZoomScale while z is kept; for example, (1,1,1)
                // with 1.5 becomes (1.5,1.5,1).
                hitPoint = CopilotHead.transform.localScale;
                hitPoint = new Vector3(hitPoint.x * CarZoomScale, hitPoint.y * CarZoomScale, hitPoint.z);
                CopilotHead.transform.localScale = hitPoint;

                _baseFunction_SetSpriteName(ref CopilotBackGround, CopilotGirlBackGroundSpriteLevel1_Panel);

                // The user's car list is pushed to MainController only when the draw carried one
                // and a MainController is assigned.
                if ((_CUserBugRandomCopilotItem.userCarList != null) && (MainController != null))
                {
                    MainController.updateCarListByCarModelList(_CUserBugRandomCopilotItem.userCarList);
                }
                break;
            }
            case CurrentRandomDrawType.Copilot:
            {
                _baseFunction_SetLabelText(ref NoteOrCopilotName, _model.copilotInfo.name);
                ShowStar(ParseStringToInt(_model.copilotInfo.star), 1);

                CopilotHead.atlas = CopilotAtlas;
                _baseFunction_SetSpriteName(ref CopilotHead, _model.copilotInfo.head);
                _baseFunction_SetSpriteName(ref CopilotBackGround, GetSpriteNameAboutCopilotBackGroundColor_MyCopilot(_model));
                break;
            }
            case CurrentRandomDrawType.Part:
            {
                // Each part display takes index CountNumber and then lowers it, so 3 part rewards
                // are shown at indexes 2, 1 and 0.
                AryData = GetArrayListData();
                vMyCarPartModel = (MyCarPartModel)_baseGetArrayItemObjectByIndex(ref AryData, CountNumber);
                // The name is set only when carpartsInfo exists; the sprite is still chosen by
                // carPk either way.
                if (vMyCarPartModel.carpartsInfo != null)
                {
                    _baseFunction_SetLabelText(ref NoteOrCopilotName, vMyCarPartModel.carpartsInfo.name);
                }
                CopilotHead.atlas = CarAtlas;
                _baseFunction_SetSpriteName(ref CopilotHead, vMyCarPartModel.carPk);

                hitPoint = CopilotHead.transform.localScale;
                hitPoint = new Vector3(hitPoint.x * CarZoomScale, hitPoint.y * CarZoomScale, hitPoint.z);
                CopilotHead.transform.localScale = hitPoint;

                _baseFunction_SetSpriteName(ref CopilotBackGround, CopilotGirlBackGroundSpriteLevel1_Panel);
                CountNumber = CountNumber - 1;
                break;
            }
            default:
            {
                break;
            }
        }
    }
    
    /// <summary>
    /// Fills the UIA bout gold.
    /// </summary>
    /// <param name="vModel">V model.</param>
    private void FillUIAboutGold(CUserBugRandomItem vModel)
    {
        RewardGoldPicGameObject.SetActive(false);
        ThankYouCar.SetActive(false);

        // Swap the copilot view for the gold picture.
        CopilotObject.SetActive(false);
        RewardGoldPic.gameObject.SetActive(true);
        SetNote(vModel, ref NoteOrCopilotName);

    }
    #region Animation
    /// <summary>
    /// Plaies the animation.
    /// </summary>
    private void PlayAnimation()
    {
        // The buttons stay hidden until ShowGoldOrCopilot runs at the end of the chain.
        ButtonGrop.SetActive(false);
        
        RewardGoldPicGameObject.SetActive(false);
        ThankYouCar.SetActive(false);
        StartGiftAnimation();
        // Timeline with gift time G and cover time B = 1: at G the scale step ends, at G+1 the
        // white cover fades, at G+1.1 the gift hides, at G+1.8 the reward drops in, and at G+2.4
        // the buttons and content appear.
        Invoke("AnimationScaleFinish", Animation_GiftContinueTime);
    }
    
    /// <summary>
    /// Starts the gift animation.
    /// </summary>
    private void StartGiftAnimation()
    {
        GiftObject.SetActive(true);
    }
    
    /// <summary>
    /// Stops the gift animation.
    /// </summary>
    private void StopGiftAnimation()
    {
        // Plays the sound and hides the gift; it is called from AutoStopGiftAnimation.
        MySound.mySound.playActionMusic(6);
        GiftObject.SetActive(false);
    }
    
    /// <summary>
    /// Animations the scale finish.
    /// </summary>
    private void AnimationScaleFinish()
    {
        Invoke("AnimationShowBlackGround", Animation_BlackGroundContinueTime);
        // The gift hides 0.1 s after the white cover appears, so the cover is already showing when
        // the gift goes.
        Invoke("AutoStopGiftAnimation", (Animation_BlackGroundContinueTime + 0.1f));
    }
    
    /// <summary>
    /// Autos the index of the stop gift ani mation.
    /// </summary>
    private void AutoStopGiftAnimation()
    {
        StopGiftAnimation();
    }
    
    /// <summary>
    /// Animations the show black ground.
    /// </summary>
    private void AnimationShowBlackGround()
    {
        ShowWhiteBlackGround();
    }
    
    /// <summary>
    /// Shows the white black ground.
    /// </summary>
    private void ShowWhiteBlackGround()
    {
        Animation_WhiteSprite.gameObject.SetActive(true);
        // Fade the alpha from its current value to 0 over B seconds; ReSetGiftObject puts it back
        // to 1.
        TweenAlpha.Begin(Animation_WhiteSprite.gameObject, Animation_BlackGroundContinueTime, 0);
        
        Invoke("MovingRewardGoldPicOrCopilotHeadObject", (Animation_BlackGroundContinueTime - 0.2f));
    }
    
    /// <summary>
    /// Movings the reward gold pic or copilot head object.
    /// </summary>
    private void MovingRewardGoldPicOrCopilotHeadObject()
    {
        if (bWrongData == false)
        {
            Vector3 _Temp = Vector3.zero;
            switch (RandomType)
            {
                case CurrentRandomDrawType.Car:
                case CurrentRandomDrawType.Copilot:
                case CurrentRandomDrawType.Part:
                {
                    _Temp = CopilotHeadObject.transform.localPosition;
                    // Start 200 units above the current local position and tween to the local
                    // origin, so the object falls into place over B - 0.2 seconds.
                    CopilotHeadObject.transform.localPosition = new Vector3(_Temp.x, (_Temp.y + 200.0f), _Temp.z);
                    CopilotHeadObject.SetActive(true);
                    TweenPosition.Begin(CopilotHeadObject, (Animation_BlackGroundContinueTime - 0.2f), Vector3.zero);
                    break;
                }
                case CurrentRandomDrawType.Gold:
                {
                    _Temp = RewardGoldPicGameObject.transform.localPosition;
                    RewardGoldPicGameObject.transform.localPosition = new Vector3(_Temp.x, (_Temp.y + 200.0f), _Temp.z);
                    RewardGoldPicGameObject.SetActive(true);
                    TweenPosition.Begin(RewardGoldPicGameObject, (Animation_BlackGroundContinueTime - 0.2f), Vector3.zero);
                    break;
                }
                default:
                {
                    break;
                }
            }
        }
        else
        {
            // The thank-you car makes the same 200-unit drop on the failure path.
            Vector3 _Temp = ThankYouCar.transform.localPosition;
            ThankYouCar.transform.localPosition = new Vector3(_Temp.x, (_Temp.y + 200.0f), _Temp.z);
            ThankYouCar.SetActive(true);
            TweenPosition.Begin(ThankYouCar, (Animation_BlackGroundContinueTime - 0.2f), Vector3.zero);
        }
        // The content is filled 0.2 s before the drop tween ends.
        Invoke("ShowGoldOrCopilot", (Animation_BlackGroundContinueTime - 0.4f));    
    }
    
    /// <summary>
    /// Shows the gold or copilot.
    /// </summary>
    private void ShowGoldOrCopilot()    
    {
        // The buttons are enabled on both the reward and the failure path.
        ButtonGrop.SetActive(true);       
        if (bWrongData == false)
        {
            switch (RandomType)
            {
                case CurrentRandomDrawType.Car:
                case CurrentRandomDrawType.Copilot:
                case CurrentRandomDrawType.Part:
                {
                    FillUIAboutCopilot();
                    break;
                }
                case CurrentRandomDrawType.Gold:
                {
                    FillUIAboutGold(_CUserBugRandomCopilotItem);
                    break;
                }
                default:
                {
                    break;
                }
            }
        }
        else
        {
            // Failure shows only a localized text; no reward view is filled.
            _baseFunction_SetLabelText(ref NoteOrCopilotName, XMLTools.ReadItemText("MenuSceneStr/RecruitmentFailure"));
        }
        // Refreshes the shown user info once the result is on screen.
        MainController.setUserInfo();
    }
    
    
    /// <summary>
    /// Res the index of the set gift ob.
    /// </summary>
    private void ReSetGiftObject()
    {
        // Return the cover, box lid, name label and copilot view to their starting state so the
        // next draw's animation begins the same way.
        Animation_WhiteSprite.alpha = 1;
        Animation_WhiteSprite.gameObject.SetActive(false);
        
        BoxTop.transform.localPosition = BoxTopPosBackUp;
        BoxTop.transform.localRotation = new Quaternion(0, 0, 0, 0);
        
        NoteOrCopilotName.text = string.Empty;
        CopilotObject.SetActive(false);
        DataRecovery();
    }

#endregion
    
}
