/*
 * Fills and shows a purchase confirmation box for a car or a shop item, and wires its buttons by
 * setting their UIButtonMessage method names. Buy invokes onShopConfirmWindowBuyBtnOnClickEvent,
 * which the caller assigns, then hides the box. Cancel only hides it. The title inserts the item
 * name into a format string read through XMLTools.
 */
using UnityEngine;

public class ShopConfirmController : MonoBehaviour
{
    public GameObject shopConfirmBody;
    public UILabel shopConfirmTit;
    public UILabel shopConfirmPrice;
    public GameObject shopConfirmBuyBtn;
    public GameObject shopConfirmCancelBtn;
    public UISprite shopConfirmPriceIcon;
    public MyTools.MyDelegateVoidVoid onShopConfirmWindowBuyBtnOnClickEvent;

    private void shopConfirmBuyBtnOnClick(GameObject obj)
    {
        // The callback stays assigned after use, so a later buy fires it again unless the caller
        // replaces it.
        if (this.onShopConfirmWindowBuyBtnOnClickEvent != null)
        {
            this.onShopConfirmWindowBuyBtnOnClickEvent();
        }
        this.shopConfirmBody.SetActive(false);
    }

    private void shopConfirmCancelBtnOnClick(GameObject obj)
    {
        this.shopConfirmBody.SetActive(false);
    }

    public void setShopConfirmWindow(CarModel model)
    {
        this.shopConfirmBody.SetActive(true);
        // Car prices are always shown with the coin icon.
        this.shopConfirmCancelBtn.GetComponent<UIButtonMessage>().functionName = "shopConfirmCancelBtnOnClick";
        this.shopConfirmPrice.text = model.price.ToString();
        this.shopConfirmPriceIcon.spriteName = "shop_coin";
        this.shopConfirmPriceIcon.MakePixelPerfect();
        string format = XMLTools.ReadItemText("MenuSceneStr/ShopBuyTipsStr");
        this.shopConfirmTit.text = string.Format(format, model.name);
        this.shopConfirmBuyBtn.GetComponent<UIButtonMessage>().functionName = "shopConfirmBuyBtnOnClick";
    }

    public void setShopConfirmWindow(ShopItemListModel model)
    {
        this.shopConfirmBody.SetActive(true);
        this.shopConfirmCancelBtn.GetComponent<UIButtonMessage>().functionName = "shopConfirmCancelBtnOnClick";
        // The checks run money, gem, price, and each one overwrites the last, so price wins over
        // gem and gem over money. E.g. money 6 with gem 60 shows 60 and the diamond icon. If all
        // three are zero, the previous text and icon remain.
        if (model.money > 0)
        {
            this.shopConfirmPrice.text = model.money.ToString();
            this.shopConfirmPriceIcon.spriteName = "shop_rmb";
        }
        if (model.gem > 0)
        {
            this.shopConfirmPrice.text = model.gem.ToString();
            this.shopConfirmPriceIcon.spriteName = "icon_diamond";
        }
        if (model.price > 0)
        {
            this.shopConfirmPrice.text = model.price.ToString();
            this.shopConfirmPriceIcon.spriteName = "shop_coin";
        }
        this.shopConfirmPriceIcon.MakePixelPerfect();
        string format = XMLTools.ReadItemText("MenuSceneStr/ShopBuyTipsStr");
        this.shopConfirmTit.text = string.Format(format, model.name);
        this.shopConfirmBuyBtn.GetComponent<UIButtonMessage>().functionName = "shopConfirmBuyBtnOnClick";
    }
}
