/*
 * Fills the car detail panel for either an owned car or a shop item. setCarInfo stores both models
 * and animates four stat labels and bars through ValueController. It then places the tuning-level
 * icon and level text after the car name and sets up the action button and price by item kind.
 * btnOnClick later reads the stored models to route a press, so setCarInfo must run first.
 * Optional copilot bonuses appear as "+" suffixes on the stat labels.
 */
using UnityEngine;

public class CarInfoPanelController : MonoBehaviour
{
    public UIController uiController;

    public UISlider carHP;
    public UISlider carSPE;
    public UISlider carAGI;
    public UISlider carYouliang;

    public UILabel HPLabel;
    public UILabel SPELabel;
    public UILabel AGILabel;
    public UILabel youliangLabel;

    public UILabel carName;

    public UIButton sjBtn;
    public UISprite sjBtnBg;
    public UISprite sjBtnTit;
    public float sjBtnTitPosOffsetY;

    //jiage
    public UISprite priceIcon;
    public UILabel priceLabel;

    public Color upCarColor;

    public Color priceBuyColor;
    public Color priceRewardColor;

    public UILabel gzLevel,
                   gzLevelTit;
    public UISprite carGZIcon;

    private CarModel curCarModel;
    private ShopCarItemListModel curShopCarModel;

    /// <summary>
    /// duration is passed to every ValueController call as the animation time. The models are
    /// stored before any check, so btnOnClick sees them even when filling is skipped. If any of the
    /// three bars or the name label is missing, all filling is skipped but the panel is still
    /// activated. A null cModel instead returns before activation.
    /// </summary>
    public void setCarInfo(float duration, CarModel cModel, ShopCarItemListModel sModel, CopilotEffectCarPropertyModel cPModel)
    {
        this.curCarModel = cModel;
        this.curShopCarModel = sModel;
        if (this.carHP && this.carSPE && this.carAGI && this.carName)
        {
            if (cModel == null)
            {
                Debug.LogWarning("display model is Null!!!!");
                return;
            }

            // When property data is missing, all four stats fall back to 0 so the labels and bars
            // still update, and a warning names the car.
            int cHP, cMaxSpeed, cAttack, cDefense;
            if (cModel.property != null)
            {
                cHP = cModel.property.hp;
                cMaxSpeed = cModel.property.maxSpeed;
                cAttack = cModel.property.attack;
                cDefense = cModel.property.defense;
            }
            else
            {
                cHP = 0;
                cMaxSpeed = 0;
                cAttack = 0;
                cDefense = 0;
                Debug.LogWarning("cur show carModel property obj is null!!!" + cModel.name);
            }
            string cName = cModel.name;
            Debug.Log("car hp :" + cHP + " car spe :" + cMaxSpeed + " car att :" + cAttack + " car gaizhuang :" + cModel.gaizhuangLevel);
            // Without a copilot model each label gets the bare value. With one, each of the four
            // bonus strings is checked on its own, and a non-empty one is passed as "+" plus its
            // text; for example, an hp bonus of "50" is passed as "+50".
            if (cPModel == null)
            {
                this.HPLabel.GetComponent<ValueController>().setValue(duration, cHP);
                this.SPELabel.GetComponent<ValueController>().setValue(duration, cMaxSpeed);
                this.AGILabel.GetComponent<ValueController>().setValue(duration, cAttack);
                this.youliangLabel.GetComponent<ValueController>().setValue(duration, cDefense);
            }
            else
            {
                Debug.LogWarning(cPModel.hp + "__" + cPModel.attack + "__" + cPModel.defense + "__" + cPModel.maxSpeed);
                if (cPModel.hp != string.Empty && cPModel.hp != null)
                {
                    string uDigital = cPModel.hp;
                    this.HPLabel.GetComponent<ValueController>().setValue(duration, cHP, "+" + uDigital.ToString());
                }
                else
                {
                    this.HPLabel.GetComponent<ValueController>().setValue(duration, cHP);
                }

                if (cPModel.maxSpeed != string.Empty && cPModel.maxSpeed != null)
                {
                    string uDigital = cPModel.maxSpeed;
                    this.SPELabel.GetComponent<ValueController>().setValue(duration, cMaxSpeed, "+" + uDigital.ToString());
                }
                else
                {
                    this.SPELabel.GetComponent<ValueController>().setValue(duration, cMaxSpeed);
                }

                if (cPModel.attack != string.Empty && cPModel.attack != null)
                {
                    string uDigital = cPModel.attack;
                    this.AGILabel.GetComponent<ValueController>().setValue(duration, cAttack, "+" + uDigital.ToString());
                }
                else
                {
                    this.AGILabel.GetComponent<ValueController>().setValue(duration, cAttack);
                }


                if (cPModel.defense != string.Empty && cPModel.defense != null)
                {
                    string uDigital = cPModel.defense;
                    this.youliangLabel.GetComponent<ValueController>().setValue(duration, cDefense, "+" + uDigital.ToString());
                }
                else
                {
                    this.youliangLabel.GetComponent<ValueController>().setValue(duration, cDefense);
                }
            }
            // Each bar gets its stat divided by a fixed divisor: hp 1500 / 3000 gives 0.5, speed
            // 175 / 350 gives 0.5 and defense 40 / 80 gives 0.5. The ratio is not clamped here.
            this.carHP.GetComponent<ValueController>().setValue(duration, cHP / 3000.0f);
            this.carSPE.GetComponent<ValueController>().setValue(duration, cMaxSpeed / 350.0f);
            this.carAGI.GetComponent<ValueController>().setValue(duration, cAttack / 3000.0f);
            this.carYouliang.GetComponent<ValueController>().setValue(duration, cDefense / 80.0f);

            this.carName.GetComponent<ValueController>().setValue(cName);

            //重新设置icon位置
            float posOffsetX = carName.transform.localScale.x * carName.relativeSize.x;
            // Levels 0 to 3 each pick a sprite; any other value leaves the icon's previous sprite
            // in place.
            switch (cModel.gaizhuangLevel)
            {
                case 0:
                    this.carGZIcon.spriteName = "icon_G_0";
                    break;
                case 1:
                    this.carGZIcon.spriteName = "icon_B_1";
                    break;
                case 2:
                    this.carGZIcon.spriteName = "icon_P_2";
                    break;
                case 3:
                    this.carGZIcon.spriteName = "icon_Y_3";
                    break;
                default:
                    break;
            }
            // The icon, title and level text are chained along x from the name label's rendered
            // width (scale.x times relativeSize.x). A width of 120 puts the icon at 125, the title
            // at 185 and the level text at 245.
            this.carGZIcon.transform.localPosition = new Vector3(posOffsetX+5, 0, 0);
            gzLevelTit.transform.localPosition = new Vector3(this.carGZIcon.transform.localPosition.x + 60, 0, 0);
            // Shows level over maxLevel, for example "7/10".
            this.gzLevel.text = cModel.level + "/" + cModel.maxLevel;
            this.gzLevel.transform.localPosition = new Vector3(this.gzLevelTit.transform.localPosition.x + 60, 0, 0);
             
            // A non-null shop model is a shop entry; null means a car the player owns.
            if (sModel != null)
            {
                // A non-null toyInfo counts as a toy even when type says otherwise. The title is
                // moved to y sjBtnTitPosOffsetY, and the price is read from toyInfo rather than
                // from the item itself.
                if (sModel.type == "toy" || (sModel as ShopCarItemListModel).toyInfo != null)
                {
                    this.sjBtnTit.transform.localPosition = new Vector3(this.sjBtnTit.transform.localPosition.x, this.sjBtnTitPosOffsetY, this.sjBtnTit.transform.localPosition.z);
                    this.sjBtnTit.spriteName = "OT_CN_draw";
                    this.sjBtnTit.MakePixelPerfect();
                    this.sjBtnBg.spriteName = "button_yellow_26_66_17_24";
                    priceLabel.color = priceRewardColor;
                    // Coins take priority: price 500 with gem 20 shows 500 and the coin icon. If
                    // neither is positive, the label shows 0 and the icon keeps its last sprite
                    // but is still made visible.
                    int sPrice = 0;
                    if (sModel.toyInfo.price > 0)
                    {
                        sPrice = sModel.toyInfo.price;
                        this.priceIcon.spriteName = "icon_coins_01";
                    }
                    else if (sModel.toyInfo.gem > 0)
                    {
                        sPrice = sModel.toyInfo.gem;
                        this.priceIcon.spriteName = "icon_diamond_01";
                    }
                    this.priceIcon.gameObject.SetActive(true);
                    this.priceLabel.gameObject.SetActive(true);
                    this.priceLabel.GetComponent<ValueController>().setValue(duration, sPrice);
                }
                else if (sModel.type == "qidai")
                {
                    this.sjBtnTit.transform.localPosition = Vector3.zero;
                    this.sjBtnTit.spriteName = "OT_CN_comingsoon";
                    this.sjBtnTit.MakePixelPerfect();
                    this.sjBtnBg.spriteName = "button_gray_26_66_17_24";
                    this.priceLabel.gameObject.SetActive(false);
                    this.priceIcon.gameObject.SetActive(false);
                }
                else
                {
                    this.sjBtnTit.transform.localPosition = new Vector3(this.sjBtnTit.transform.localPosition.x, this.sjBtnTitPosOffsetY, this.sjBtnTit.transform.localPosition.z);
                    this.sjBtnTit.spriteName = "OT_CN_buy2";
                    this.sjBtnTit.MakePixelPerfect();
                    this.sjBtnBg.spriteName = "button_green_26_66_17_24";
                    priceLabel.color = priceBuyColor;
                    // Same coin-first rule as the toy branch, applied to the item's own price and
                    // gem fields.
                    int sPrice = 0;
                    if (sModel.price > 0)
                    {
                        sPrice = sModel.price;
                        this.priceIcon.spriteName = "icon_coins_01";
                    }
                    else if (sModel.gem > 0)
                    {
                        sPrice = sModel.gem;
                        this.priceIcon.spriteName = "icon_diamond_01";
                    }
                    this.priceIcon.gameObject.SetActive(true);
                    this.priceLabel.gameObject.SetActive(true);
                    this.priceLabel.GetComponent<ValueController>().setValue(duration, sPrice);
                }
                // Hides the tutorial tip at index 5 whenever a shop entry is displayed; the
                // owned-car branch leaves it as it is.
                this.uiController.teachTipsCtrl[5].gameObject.SetActive(false);
            }
            else
            {
                this.sjBtnTit.transform.localPosition = Vector3.zero;
                // At max level the title offers tuning unless gaizhuangLevel is already 3, and a
                // value above 3 leaves the previous sprite. Below max level it offers an upgrade.
                // btnOnClick decides only on level against maxLevel.
                if (curCarModel.level >= curCarModel.maxLevel){
                  if (curCarModel.gaizhuangLevel == 3){
                    this.sjBtnTit.spriteName = "OT_CN_lvmax"; 
                  }
                  else if (curCarModel.gaizhuangLevel <3){
                    this.sjBtnTit.spriteName = "OT_CN_repack"; 
                  }
                }else{
                  this.sjBtnTit.spriteName = "OT_CN_update"; 
                }
                this.sjBtnTit.MakePixelPerfect();
                this.sjBtnBg.spriteName = "button_blue_26_66_17_24";
                this.priceLabel.gameObject.SetActive(false);
                this.priceIcon.gameObject.SetActive(false);
            }
        }
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Routes the press using the models saved by setCarInfo. For a shop entry, a toy opens the
    /// random-car dialog, a "qidai" item does nothing and anything else opens the purchase
    /// confirmation. For an owned car, max level opens tuning and a lower level opens the upgrade
    /// view.
    /// </summary>
    void btnOnClick(GameObject obj)
    {
        if (this.curShopCarModel != null)
        {
            if (this.curShopCarModel.type == "toy" || this.curShopCarModel.toyInfo != null)
            {
                this.uiController.initShopRandomCarDialog(curShopCarModel);
            }
            else if (this.curShopCarModel.type == "qidai")
            {
                return;
            }
            else
            {
                this.uiController.initShopBuyCarConfirmPanel(this.curShopCarModel);
            }
        }
        else
        {
            if (this.curCarModel.level >= this.curCarModel.maxLevel)
            {
                this.uiController.showGaiZhuang();
            }
            else {
                this.uiController.showShengJi();
            }
            
        }
    }
}
