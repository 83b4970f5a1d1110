/*
 * Fills a copilot detail dialog from one of two models: a shop offer through InitViewDialog, or an
 * owned copilot through InitMyCopilotViewDialog. Each init writes the name, level, stars, stat
 * bonuses and note into NGUI labels and sprites using helpers inherited from BaseItem_Copilot. The
 * model it receives is kept in a field, and the later buy, use and fire handlers build their
 * request parameters from that stored model, so the matching init must run first. Closing pops the
 * dialog through BaseStackSequences_Controller after DataRecovery. Firing a copilot first shows a
 * confirmation on UIController, and that confirmation's Ok callback sends the fire request.
 */
using UnityEngine;

public class CopilotCharacterDialogView : BaseItem_Copilot {    
    public UILabel CopilotName;
    public UILabel CopilotLevel;
    public UILabel Speed;
    public UILabel Attack;
    public UILabel HP;
    public UILabel Oil;
    public UILabel Score;
    public UILabel Note;
    public UILabel Price;
    public UISprite GoldOrGem;
    public UISprite CopilotBackGround;
    public UISprite CopilotCharacterPic;
    /// <summary>
    /// Each init resets the currency sprite to this position before DynamicPosForLabelAndSprite
    /// places it beside the price.
    /// </summary>
    public Vector3 GoldOrGemPos;
    /// <summary>
    /// Passed to ShowStar along with the parsed star count.
    /// </summary>
    public float StarGridScale = 1f;
    public enum_CurrentCopilotDialogViewType DialogType;
    
    public HttpService_BuyShopCopilot              HttpService_BuyShopCopilot;
    public HttpService_UseCurrentCopilot           HttpService_UseCurrentCopilot;
    public HttpService_FireCopilot                 HttpService_FireCopilot;
    public UIButtonMessage UserButtonMessage;
    public MCCDialogManagement_CopilotUse          MCCDialogManagement_CopilotUse;
    
    /// <summary>
    /// Set by either init method to this same GameObject's component, and OnUserItemDialog hides
    /// its GameObject.
    /// </summary>
    private CopilotCharacterDialogView _CopilotCharacterDialogView;
    /// <summary>
    /// Shop offer stored by InitViewDialog and read by OnBuyItemDialog to fill the purchase
    /// request.
    /// </summary>
    private ShopCopilotItemListModel DialogViewModel;
    /// <summary>
    /// Owned copilot stored by InitMyCopilotViewDialog and read by the use, show-use-dialog and
    /// fire handlers.
    /// </summary>
    private MyCopilotItemListModel MyCopilotItemModel;
    /// <summary>
    /// Forwarded unchanged to MCCDialogManagement_CopilotUse.ShowDialog.
    /// </summary>
    private UseCopilotType _mType;
    
    public UIController UIController;
    public MessageCenter_MyCopilotAndBuyCopilot    MessageCenter_MyCopilotAndBuyCopilot;
    
    public GameObject FireCopilotObject;
    public string FireCopilotColor;
    public UILabel FirePriceLabel;
    public UISprite FirePriceSprite;
    /// <summary>
    /// The fire price sprite is reset to this position before each owned-copilot fill.
    /// </summary>
    public Vector3 FirePriceSpritePos;
    
    /// <summary>
    /// On a null model it only logs, so the fields from any earlier init stay as they were.
    /// </summary>
    public void InitViewDialog(ShopCopilotItemListModel vModel)
    {
        // need to null check
        if (vModel == null)
        {
            Debug.LogError("[BuyShopCopilot][InitBuyShopCopilot] vListModel is Null!!!");
            return;
        }

        _CopilotCharacterDialogView = gameObject.GetComponent<CopilotCharacterDialogView>();
        DialogViewModel = vModel;
        
        // The reset comes before any text is set so that the layout call at the end always starts
        // from the configured position.
        ReSetSpritePos(ref GoldOrGem, GoldOrGemPos);
        
        _baseFunction_SetLabelText(ref CopilotName, vModel.name);
        _baseFunction_SetLabelText(ref CopilotLevel, vModel.copilotInfo.needUserLevel);
        _baseFunction_SetLabelText(ref Price, _baseFunction_GetBonusValue_Shop(vModel));
        _baseFunction_SetSpriteName(ref GoldOrGem, GetSpriteNameAboutGoldOrGem(vModel));
        _baseFunction_SetSpriteName(ref CopilotBackGround, GetSpriteNameAboutCopilotBackGroundColor(vModel));
        _baseFunction_SetSpriteName(ref CopilotCharacterPic, vModel.copilotInfo.head);
        ShowStar(ParseStringToInt(vModel.copilotInfo.star), StarGridScale);

        // Each stat label gets its bonus text in the hex color 42FF00.
        this._baseFunction_SetLabelTextAndColor(ref Speed, GetPropertyAboutEffectSpeed(vModel), "42FF00");
        this._baseFunction_SetLabelTextAndColor(ref Attack, GetPropertyAboutEffectAttack(vModel), "42FF00");
        this._baseFunction_SetLabelTextAndColor(ref HP, GetPropertyAboutEffectHP(vModel), "42FF00");
        this._baseFunction_SetLabelTextAndColor(ref Oil, GetPropertyAboutEffectOil(vModel), "42FF00");
        this._baseFunction_SetLabelTextAndColor(ref Score, GetPropertyAboutEffectScore(vModel), "42FF00");
        _baseFunction_SetLabelText(ref Note, GetNoteAboutModel(vModel));       

        BaseItem _BaseItem = new BaseItem();
        // Runs last because it lays out the price label and currency sprite, so it must see the
        // final price text.
        _BaseItem.DynamicPosForLabelAndSprite(ref Price, ref GoldOrGem, 10f);
    }

    /// <summary>
    /// Same fill as InitViewDialog, but for an owned copilot, with no price row and with a fire
    /// button.
    /// </summary>
    public void InitMyCopilotViewDialog(MyCopilotItemListModel vModel, UseCopilotType vType, bool isShowDialog = false)
    {
        // need to null check
        if (vModel == null)
        {
            Debug.LogError("[BuyShopCopilot][InitBuyShopCopilot] vListModel is Null!!!");
            return;
        }

        _CopilotCharacterDialogView = gameObject.GetComponent<CopilotCharacterDialogView>();
        MyCopilotItemModel = vModel;
        _mType = vType;

        _baseFunction_SetLabelText(ref CopilotName, vModel.copilotInfo.name);
        _baseFunction_SetLabelText(ref CopilotLevel, vModel.copilotInfo.needUserLevel);
        _baseFunction_SetSpriteName(ref CopilotBackGround, GetSpriteNameAboutCopilotBackGroundColor_MyCopilot(vModel));
        _baseFunction_SetSpriteName(ref CopilotCharacterPic, vModel.copilotInfo.head);
        ShowStar(ParseStringToInt(vModel.copilotInfo.star), StarGridScale);

        // When the copilot's car does not match the current car, the bonuses use the default
        // overloads. Otherwise every bonus getter gets true as its second argument.
        if (isCarCopilotIDEqualCurrentCarID(MyCopilotItemModel) == false)
        {
            this._baseFunction_SetLabelTextAndColor(ref Speed, GetPropertyAboutEffectSpeed(vModel), "42FF00");
            this._baseFunction_SetLabelTextAndColor(ref Attack, GetPropertyAboutEffectAttack(vModel), "42FF00");
            this._baseFunction_SetLabelTextAndColor(ref HP, GetPropertyAboutEffectHP(vModel), "42FF00");
            this._baseFunction_SetLabelTextAndColor(ref Oil, GetPropertyAboutEffectOil(vModel), "42FF00");
            this._baseFunction_SetLabelTextAndColor(ref Score, GetPropertyAboutEffectScore(vModel), "42FF00");
        }
        else
        {
            this._baseFunction_SetLabelTextAndColor(ref Speed, GetPropertyAboutEffectSpeed(vModel, true), "42FF00");
            this._baseFunction_SetLabelTextAndColor(ref Attack, GetPropertyAboutEffectAttack(vModel, true), "42FF00");
            this._baseFunction_SetLabelTextAndColor(ref HP, GetPropertyAboutEffectHP(vModel, true), "42FF00");
            this._baseFunction_SetLabelTextAndColor(ref Oil, GetPropertyAboutEffectOil(vModel, true), "42FF00");
            this._baseFunction_SetLabelTextAndColor(ref Score, GetPropertyAboutEffectScore(vModel, true), "42FF00");
        }
        _baseFunction_SetLabelText(ref Note, GetNoteAboutModel(vModel));

        // select or use event
        if (UserButtonMessage != null)
        {
            // Rewires the button's message so that clicking it calls
            // OnUserButtonClickAndShowDialog on its target.
            UserButtonMessage.functionName = "OnUserButtonClickAndShowDialog";
        }

        // Only this owned-copilot path turns the fire button on, and CloseFireButton turns it off
        // again.
        if(FireCopilotObject != null)
        {
            if (FireCopilotObject.activeSelf == false)
            {
                FireCopilotObject.SetActive(true);
            }
            
            // The sprite is reset before the fire price and sprite are set and positioned from the
            // owned model.
            ReSetSpritePos(ref FirePriceSprite, FirePriceSpritePos);

            SetFireCopilotPriceAndSetPriceSprite(ref FirePriceSprite, ref FirePriceLabel, MyCopilotItemModel);
        }
    }

    public void CloseFireButton()
    {
        // This does nothing when no fire object is assigned or when it is already hidden.
        if ( (FireCopilotObject != null) && (FireCopilotObject.activeSelf == true) )
        {
            FireCopilotObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Order: restore data, hide the fire button, then pop this dialog off the stack.
    /// </summary>
    public void OnCloseDialog()
    {
        DataRecovery();
        CloseFireButton();
        BaseStackSequences_Controller.DoCloseObjectStatic();
    }
    
    /// <summary>
    /// The fire button is not hidden here. After the pop, the flag is passed straight to the list
    /// reload on the message center.
    /// </summary>
    public void OnCloseDialogAndReLoadList(bool isNeedToReadMemory)
    {
        DataRecovery();
        BaseStackSequences_Controller.DoCloseObjectStatic();
        MessageCenter_MyCopilotAndBuyCopilot.OnMyCopilotButtonClick( isNeedToReadMemory );
    }

    public void OnBuyItemDialog()
    {
        CopilotTool _CopilotTool = new CopilotTool(UIController);
        // Nothing happens when this check returns true: no request is sent and the dialog stays
        // open.
        if(_CopilotTool.CheckCopilotCountMoreThanNumber() == false)
        {
            DataRecovery();
            CBuyShopCopilotItem _Parm = new CBuyShopCopilotItem();
            _Parm.user_id = GetCurrentUserID();
            // A purchase is always for a single copilot. Only the gold field or only the gem field
            // is filled, depending on isGold.
            _Parm.num = "1";
            _Parm.id = DialogViewModel.id;
            if (isGold(DialogViewModel) == true)
            {
                _Parm.gold = DialogViewModel.price.ToString();
            }
            else
            {
                _Parm.gem = DialogViewModel.gem.ToString();
            }
            _Parm.Copilotpk = DialogViewModel.pk;
            // The request is sent before the dialog is popped, and this class handles no reply.
            HttpService_BuyShopCopilot.loadBuyShopCopilotItemList(_Parm);
            BaseStackSequences_Controller.DoCloseObjectStatic();
        }
    }

    public void OnUserButtonClickAndShowDialog()
    {
        // This dialog is popped first, then the use dialog is pushed and activated. The use dialog
        // gets this GameObject as its parent and is filled from the stored owned model and type.
        BaseStackSequences_Controller.DoCloseObjectStatic();
        BaseStackSequences_Controller.DoShowObjectStatic(MCCDialogManagement_CopilotUse.gameObject);
        if (MCCDialogManagement_CopilotUse.gameObject.activeSelf == false)
        {
            MCCDialogManagement_CopilotUse.gameObject.SetActive(true);
        }
        MCCDialogManagement_CopilotUse.ParentObject = gameObject;
        MCCDialogManagement_CopilotUse.ShowDialog(MyCopilotItemModel, _mType);
    }

    public void OnUserItemDialog()
    {
        DataRecovery();
        CUseCopilotItem _Parm = new CUseCopilotItem();
        _Parm.carId = GetCurrentCarID();
        _Parm.userId = GetCurrentUserID();
        _Parm.copilotId = MyCopilotItemModel.id;
        HttpService_UseCurrentCopilot.loadUseCurrentCopilot(_Parm);
        // This hides the dialog's own GameObject directly rather than popping the stack.
        _CopilotCharacterDialogView.gameObject.SetActive(false);
    }

    public void OnFireCopilotButtonClick(GameObject vObject)
    {
        if (UIController == null)
        {
            // Without a UIController no confirmation can be shown, so the fire request is never
            // sent.
            return;
        }
        // The callbacks are registered before showCheckingUI, so that Ok leads to
        // OnFireCopilotHttpService and Cancel leads to OnCancel.
        UIController.retryCheckingBtnActionEvent = OnFireCopilotHttpService;
        UIController.exitCheckingBtnActionEvent = OnCancel;

        var needChangeFirePrice = XMLTools.ReadItemText("MenuSceneStr/FireCopilotContent");
        var FireCopilotTitle_Str = XMLTools.ReadItemText("MenuSceneStr/FireCopilotTitle");
        UIController.showCheckingUI(needChangeFirePrice, 3, 2
            , new string[] { "Ok", "Cancel" }, FireCopilotTitle_Str);
    }
    
    private void OnFireCopilotHttpService()
    {
        CCFireCopilot _Parm = new CCFireCopilot();
        // Identifies the copilot to fire by both its id and its pk from the owned model.
        _Parm.strCopilotID = MyCopilotItemModel.id;
        _Parm.strCopilotPk = MyCopilotItemModel.pk;
        HttpService_FireCopilot.OnRunNetService(_Parm);
    }

    private void OnCancel()
    {
        UIController.hideCheckingUI();
    }
}
