/*
 * Shows the price of a random copilot draw and starts that draw. InitDialog stores the offer's toy
 * pk and sets the price text and currency sprite through a temporary BaseItem_Copilot.
 * OnRandomClick pops the dialog and requests a draw for the stored pk, and the reply is routed to
 * the configured object and method name.
 */
using UnityEngine;

public class RandomCopilotDialog : MonoBehaviour {
    public Vector3 GoldOrGemPos;
    public HttpService_BuyShopCopilotRandomItem HttpService_BuyShopCopilotRandomItem;
    public GameObject HttpServiceSendMessageObject;
    public string HttpServiceSendMessageFunctionName;
    public UILabel Price;
    public UISprite PricePic;
    
    private ShopCopilotItemListModel _Model;
    
    /// <summary>
    /// Stays empty until InitDialog runs, and GetToyPk4WrongData exposes it.
    /// </summary>
    private string m_ToyInfo_Pk = string.Empty;
    
    public void InitDialog(System.Object vObject)
    {
        if(this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
        }
        
        _Model = new ShopCopilotItemListModel();
        _Model = null;            
        // vObject must be a ShopCopilotItemListModel with toyInfo set, because the next line
        // dereferences the cast result.
        _Model = vObject as ShopCopilotItemListModel;
        m_ToyInfo_Pk = _Model.toyInfo.pk;
        
        BaseItem_Copilot _BaseItem_Copilot = new BaseItem_Copilot();
        
        // The reset comes before the price text changes, so the final layout call starts from the
        // configured position.
        _BaseItem_Copilot.ReSetSpritePos( ref PricePic, GoldOrGemPos );
        _BaseItem_Copilot._baseFunction_SetLabelText(ref Price, _BaseItem_Copilot.CheckToyInfoPrice(_Model.toyInfo));
        _BaseItem_Copilot._baseFunction_SetSpriteName(ref PricePic, _BaseItem_Copilot.GetSpriteNameAboutGoldOrGem(_Model), false);
        
        BaseItem _BaseItem = new BaseItem();
        _BaseItem.DynamicPosForLabelAndSprite(ref Price, ref PricePic, 3f);
    }
    
    private void OnCloseDialog()
    {
        Debug.Log("[RandomCopilotDialog][OnCloseDialog]");
        BaseStackSequences_Controller.DoCloseObjectStatic();
    }
    
    private void OnRandomClick()
    {
        Debug.Log("[RandomCopilotDialog][OnRandomClick]");
        BaseStackSequences_Controller.DoCloseObjectStatic();

        // The pop and the type assignment happen before the null check. With no message object,
        // the dialog just closes and no request goes out.
        HttpService_BuyShopCopilotRandomItem.HttpType = HttpRandomType.Copilot;
        if (HttpServiceSendMessageObject == null)
        {
            return;
        }
        HttpService_BuyShopCopilotRandomItem.InitHttpService_BuyShopCopilotRandomItem( HttpServiceSendMessageObject
                                                                                     , HttpServiceSendMessageFunctionName );
        HttpService_BuyShopCopilotRandomItem.loadBuyShopRandomCopilotItemList( m_ToyInfo_Pk );
    }

    public string GetToyPk4WrongData() { return m_ToyInfo_Pk; }

}
