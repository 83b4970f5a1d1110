/*
 * Shows one owned copilot card and opens the matching character dialog when a card is clicked.
 * InitMyCopilot stores the model and fills name, level-requirement text, state, background, stars
 * and head sprite through BaseItem_Copilot helpers. OnMyCopilotClick reads the model from the
 * clicked object's own MyCopilot component, not from this instance. It chooses a view, conflict or
 * normal-use dialog from that model's binding.
 */
using UnityEngine;



public class MyCopilot : BaseItem_Copilot
{
    public UILabel CopilotName;

    public UILabel CopilotLevel;

    public UILabel State;

    public UISprite CopilotBackGround;

    public UISprite CopilotCharacter;

    private MyCopilotItemListModel _Model;

    [HideInInspector]
    public CopilotCharacterDialogView CopilotCharacterDialogView_View;

    [HideInInspector]
    public CopilotCharacterDialogView CopilotCharacterDialogView_Use;


    public MyCopilotItemListModel Model
    {
        get { return _Model; }
        set { _Model = value; }
    }

    public void InitMyCopilot(MyCopilotItemListModel vModel)
    {
        // A null model is logged, and both the card and Model stay as they were.
        if (vModel == null)
        {
            Debug.LogError("[BuyShopCopilot][InitBuyShopCopilot] vListModel is Null!!!");
            return;
        }
        _Model = vModel;

        _baseFunction_SetLabelText(ref CopilotName, vModel.copilotInfo.name);

        // The localized format string receives needUserLevel as its first argument.
        _baseFunction_SetLabelText(ref CopilotLevel, string.Format(XMLTools.ReadItemText("MenuSceneStr/CopilotNeedUserLevle"), vModel.copilotInfo.needUserLevel));

        CurrentCopilotState(ref State, vModel);
        _baseFunction_SetSpriteName(ref CopilotBackGround, GetSpriteNameAboutCopilotBackGroundColor_MyCopilot(vModel,true),true);

        ShowStar(ParseStringToInt(vModel.copilotInfo.star), ItemStarScale);

        _baseFunction_SetSpriteName(ref CopilotCharacter, vModel.copilotInfo.head, true);
    }

    public void OnMyCopilotClick(GameObject vobject)
    {
        MyCopilot vMyCopilotObject = vobject.GetComponent<MyCopilot>();
        if (vMyCopilotObject == null)
        {
            Debug.LogError("[MyCopilot][OnMyCopilotClick] vobject is Null or Error!!!");
            return;
        }

        // Three outcomes. Bound with isCarCopilotIDEqualCurrentCarID true opens the view dialog
        // with UseCopilotType.Null and false. Bound otherwise opens the use dialog as Conflict.
        // Unbound opens the use dialog as NormalAlarm.
        if (isBindingCopilot(vMyCopilotObject.Model))
        {
            if (isCarCopilotIDEqualCurrentCarID(vMyCopilotObject.Model))
            {
                if (CopilotCharacterDialogView_View == null)
                {
                    return;
                }

                // The dialog is pushed on the panel stack before it is activated and filled.
                BaseStackSequences_Controller.DoShowObjectStatic(CopilotCharacterDialogView_View.gameObject);

                CopilotCharacterDialogView_View.gameObject.SetActive(true);
                CopilotCharacterDialogView_View.InitMyCopilotViewDialog(vMyCopilotObject.Model, UseCopilotType.Null, false);
            }
            else 
            {
                if (CopilotCharacterDialogView_Use == null)
                {
                    return;
                }

                BaseStackSequences_Controller.DoShowObjectStatic(CopilotCharacterDialogView_Use.gameObject);

                CopilotCharacterDialogView_Use.gameObject.SetActive(true);
                CopilotCharacterDialogView_Use.InitMyCopilotViewDialog(vMyCopilotObject.Model, UseCopilotType.Conflict, true);
            }
            
        }
        else 
        {
            if (CopilotCharacterDialogView_Use == null)
            {
                return;
            }

            BaseStackSequences_Controller.DoShowObjectStatic(CopilotCharacterDialogView_Use.gameObject);

            CopilotCharacterDialogView_Use.gameObject.SetActive(true);
            CopilotCharacterDialogView_Use.InitMyCopilotViewDialog(vMyCopilotObject.Model, UseCopilotType.NormalAlarm, true);
        }
    }
}
