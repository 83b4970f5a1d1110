/*
 * Shop list entry for a copilot that can be bought. InitBuyShopCopilot fills in the name, required
 * level, price, currency icon, color frame, stars and head sprite from the model, then stores the
 * model. On click, the model is read from the clicked object's BuyShopCopilot component and
 * CopilotCharacterDialogView is opened in Buy mode with that model.
 */
using UnityEngine;

public class BuyShopCopilot : BaseItem_Copilot {
    public UILabel CopilotName;
    public UILabel CopilotLevel;
    public UILabel Price;
    public UISprite GoldOrGem;
    public UISprite CopilotBackGround;
    public UISprite CopilotCharacter;
    private ShopCopilotItemListModel _Model;

    public ShopCopilotItemListModel Model
    {
        get
        {
            return _Model;
        }
        set
        {
            _Model = value;
        }
    }
    /// <summary>
    /// Hidden from the inspector, so it must be assigned from code; OnBuyShopCopilotClick
    /// dereferences it.
    /// </summary>
    [HideInInspector]
    public CopilotCharacterDialogView CopilotCharacterDialogView = null;

    public void InitBuyShopCopilot(ShopCopilotItemListModel vModel)
    {
        if (vModel == null)
        {
            UnityEngine.Debug.LogError("[BuyShopCopilot][InitBuyShopCopilot] vListModel is Null!!!");
            return;
        }
        _Model = vModel;
        _baseFunction_SetLabelText(ref CopilotName, vModel.name);
        // The localized format string receives needUserLevel as its {0} argument.
        _baseFunction_SetLabelText(ref CopilotLevel, string.Format(XMLTools.ReadItemText("MenuSceneStr/CopilotNeedUserLevle"), vModel.copilotInfo.needUserLevel));
        _baseFunction_SetLabelText(ref Price, _baseFunction_GetBonusValue_Shop(vModel));
        _baseFunction_SetSpriteName(ref GoldOrGem, GetSpriteNameAboutGoldOrGem(vModel), false);
        _baseFunction_SetSpriteName(ref CopilotBackGround, GetSpriteNameAboutCopilotBackGroundColor(vModel), true);
        // The star count is stored as a string; a parse failure gives -1, which draws every star
        // dark.
        ShowStar(ParseStringToInt(vModel.copilotInfo.star), ItemStarScale);
        _baseFunction_SetSpriteName(ref CopilotCharacter, vModel.copilotInfo.head, true);
    }

    public void OnBuyShopCopilotClick(GameObject vobject)
    {
        // Uses the model of the clicked object, which need not be this component's own model.
        BuyShopCopilot vTowBuyShopCopilot = vobject.GetComponent<BuyShopCopilot>();
        if (vTowBuyShopCopilot == null)
        {
            UnityEngine.Debug.LogError("[BuyShopCopilot][OnBuyShopCopilotClick] vobject is Null or Error!!!");
            return;
        }
        // Shows the dialog through the stack controller and activates it if it is still inactive,
        // before setting the dialog type and model.
        BaseStackSequences_Controller.DoShowObjectStatic(CopilotCharacterDialogView.gameObject);
        if (!CopilotCharacterDialogView.gameObject.activeSelf)
        {
            CopilotCharacterDialogView.gameObject.SetActive(true);
        }
        CopilotCharacterDialogView.DialogType = enum_CurrentCopilotDialogViewType.Buy;
        CopilotCharacterDialogView.InitViewDialog(vTowBuyShopCopilot.Model);
        
    }
}
