/*
 * Shop entry for a random "toy" copilot draw. InitRandomItem copies the toy's title, price and
 * stars from the model's toyInfo and stores the model; a model without toyInfo is rejected. On
 * click, CopilotTool checks the copilot count, and if the check fails the entry shows RandomDialog
 * and hands the stored model to its RandomCopilotDialog.
 */
using UnityEngine;

public class BuyShopCopilotRandomItem : BaseItem_Copilot {
    public GameObject RandomDialog = null;
    public string strToyInfo_PK = null;
    public string strToyInfoPrice = null;
    public string strTitle = null;
    public string strNote = null;
    public string strprizeType = null;
    
    public UILabel Title;
    public UILabel Note;
    public UILabel Price;
    public UISprite PricePic;

    private ShopCopilotItemListModel _Model = null;
    public UIController UIController;

    public void InitRandomItem(ShopCopilotItemListModel vmodel)
    {
        if (vmodel.toyInfo == null)
        {
            UnityEngine.Debug.LogError("[BuyShopCopilotRandomItem][InitRandomItem] vmodel's toyInfo is Null");
            return;
        }
        strToyInfo_PK = vmodel.toyInfo.pk;
        _Model = new ShopCopilotItemListModel();
        _Model = null;
        // After these three assignments, _Model holds the passed model, which OnItemClick later
        // hands to the dialog.
        _Model = vmodel;
        _baseFunction_SetLabelText(ref Title, vmodel.toyInfo.title);
        _baseFunction_SetLabelText(ref Price, CheckToyInfoPrice(vmodel.toyInfo));
        // The icon is chosen from the shop model's gem field, while the price text above comes
        // from toyInfo's gem and price.
        _baseFunction_SetSpriteName(ref PricePic, GetSpriteNameAboutGoldOrGem(vmodel), false);
        ShowStar(vmodel.toyInfo.star, ItemStarScale);
    }

    void OnItemClick()
    {
        CopilotTool vTool = new CopilotTool(UIController);
        // The dialog opens only when CheckCopilotCountMoreThanNumber returns false.
        if (!vTool.CheckCopilotCountMoreThanNumber())
        {
            object vmodel = _Model;
            BaseStackSequences_Controller.DoShowObjectStatic(RandomDialog);
            RandomDialog.GetComponent<RandomCopilotDialog>().InitDialog(vmodel);
        }
    }
}
