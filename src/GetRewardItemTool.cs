/*
 * Fills one reward row of UI (title, item picture, count, name and gold or gem icon) from a
 * ListRewardInfoModel, a TmpGetRewardItem or a GoodListModel. GetRewardItemTool keeps the resolved
 * reward kind in _mType. The CheckType overloads set it and the picture, count and icon setters
 * read it, so CheckType must run first. Every label and sprite write goes through a BaseItem
 * helper that InitBaseItem recreates if missing. GetRewardItem holds the widgets and calls the
 * setters in the needed order.
 */
using UnityEngine;

public class GetRewardItem : GetRewardItemTool
{
    public UILabel ItemTitle;

    public UISprite ItemPkSprite;

    public UILabel ItemCountLabel;

    public UISprite GoldOrGemSprite;

    public UILabel ItemName;

    public void InitGetRewardItem(ListRewardInfoModel vModel)
    {
        // The type is resolved first because SetItemPic, SetItemRewardCount and SetGoldOrGemSprite
        // all switch on it.
        CheckType(vModel);

        // The title is always the fixed ranking-competition text, not a value from the model.
        SetItemTitle(ref ItemTitle);
        SetItemPic(ref ItemPkSprite);
        SetItemRewardCount(vModel, ref ItemCountLabel);
        SetGoldOrGemSprite(ref GoldOrGemSprite);                        
            
    }

    // 还是写一个单独处理吧，要不然不太好看
    public void InitGetRewardItem(TmpGetRewardItem vItem)
    {
        // This overload never calls CheckType. Each setter branches on vItem.IsGold instead, so
        // _mType is left as it was.
        SetItemTitle(ref ItemTitle);
       
        SetFucking_ItemPK(ref ItemPkSprite, vItem);
        SetFucking_ItemCount(ref ItemCountLabel, vItem);
        SetFucking_GoldOrGemSprite(ref GoldOrGemSprite, vItem);
    }

    public void InitGetRewardItem(GoodListModel vItem)
    {
        // A null model leaves every widget unchanged.
        if (!IsListItemNull(vItem))
        {
            CheckType(vItem);
            
            // SetItemPk reads the _mType just set. prop, goods and tili have no picture case, so
            // they get an empty sprite name.
            SetItemPk(ref ItemPkSprite);
            SetItemTitle(ref ItemTitle,vItem);
            SetItemCount(ref ItemCountLabel, vItem);
            SetItemName(ref ItemName, vItem);
            // The icon is shown and set only for gold or gem; for every other type it is hidden.
            SetItemShowGoldOrGem(ref GoldOrGemSprite, vItem);
                          
        }
    }



}

public class GetRewardItemTool : MonoBehaviour 
{
    /// <summary>
    /// Reward kind shared between the CheckType overloads and the setters. It keeps its previous
    /// value when a CheckType call matches nothing.
    /// </summary>
    private GetRewardItemType _mType;

    /// <summary>
    /// Set by GetTotalCount.
    /// </summary>
    private int _TotalCount;

    #region Pic Name

    /// <summary>
    /// Sprite names for the small currency icon shown beside the count.
    /// </summary>
    [HideInInspector]
    public readonly string BonusPicSpriteGold = "icon_coins_01";
    [HideInInspector]
    public readonly string BonusPicSpriteGem = "icon_diamond_01";


    /// <summary>
    /// Sprite names for the main item picture, one per reward kind.
    /// </summary>
    [HideInInspector]
    public readonly string ItemPkGold = "itemCoin";
    [HideInInspector]
    public readonly string ItemPkGem = "itemDiemond01";
    [HideInInspector]
    public readonly string ItemPkCar = "item_allcar";
    [HideInInspector]
    public readonly string ItemPkCarPart = "item_part";

    [HideInInspector]
    public readonly string ItemPkCopiot = "item_allgirl";
    
    #endregion

    /// <summary>
    /// Shared helper for label and sprite writes; InitBaseItem recreates it if it is null.
    /// </summary>
    private BaseItem vTool = new BaseItem();

    #region Main Function To Call

    /// <summary>
    /// Picks only the first reward kind present, so a model with 100 gold and 2 cars is treated as
    /// gold. If none applies, _mType keeps its old value. vModel must not be null, since its fields
    /// are read directly.
    /// </summary>
    public void CheckType(ListRewardInfoModel vModel)
    {

        // Gold > Gem > Car > Copilot > CarPart

        if (!IsGoldNullOrZero(vModel))
        {
            //gold
            _mType = GetRewardItemType.Gold;
            return;
        }

        if (!IsGemNullOrZero(vModel))
        {
            _mType = GetRewardItemType.Gem;
            return;
        }

        if (!IsCarListNullorZero(vModel))
        {
            _mType = GetRewardItemType.Car;
            return;
        }

        if (!IsCopilotListNullorZero(vModel))
        {
            _mType = GetRewardItemType.Copilot;
            return;
        }

        if (!IsCarParListNullorZero(vModel))
        {
            _mType = GetRewardItemType.Carpart;
            return;
        }

    }

    public void SetItemTitle(ref UILabel vLable)
    {
        InitBaseItem();
        string vTitle = XMLTools.ReadItemText("MenuSceneStr/RankingCompetition");

        vTool._baseFunction_SetLabelText(ref vLable, vTitle);
    }

    public void SetItemPic(ref UISprite vsprite)
    {
        string spName = string.Empty;
        
        // Types without a case here (prop, goods, tili) leave spName empty.
        switch (_mType)
        {
            case GetRewardItemType.Gold:
                spName = ItemPkGold;
                break;
            case GetRewardItemType.Carpart:
                spName = ItemPkCarPart;
                break;
            case GetRewardItemType.Car:
                spName = ItemPkCar;
                break;
            case GetRewardItemType.Gem:
                spName = ItemPkGem;
                break;
            case GetRewardItemType.Copilot:
                spName = ItemPkCopiot;
                break;
        }

        InitBaseItem();
        vTool._baseFunction_SetSpriteName(ref vsprite, spName, true);

    }

    public void SetItemRewardCount(ListRewardInfoModel vModel, ref UILabel vLabel)
    {
        string vCount = string.Empty;

        // The count is the model's raw string for the chosen kind (for example prizeGoldNum for
        // gold) and is not parsed.
        vCount = GetRewardCount(vModel, _mType);

        InitBaseItem();
        vTool._baseFunction_SetLabelText(ref vLabel, vCount);
    }


    public void SetGoldOrGemSprite(ref UISprite vsprite)
    {
        // For any type other than gold or gem, the icon's GameObject is deactivated.
        if (IsGoldOrGem())
        {
            InitBaseItem();
            string xxx = IsGold() ? BonusPicSpriteGold : BonusPicSpriteGem;
            vTool._baseFunction_SetSpriteName(ref vsprite, xxx, true);
        }
        else
        {
            vsprite.gameObject.SetActive(false);
        }
    }

    
    #endregion

    #region Private Function

    /// <summary>
    /// True only for Gold and Gem.
    /// </summary>
    private bool IsGoldOrGem()
    {
        bool result = false;

        switch (_mType)
        {
            case GetRewardItemType.Gold:
            case GetRewardItemType.Gem:
                result = true;
                break;
            default:
                result = false;
                break;
        }

        return result;
    }

    private bool IsGold()
    {
        bool result = false;
        switch (_mType)
        {
            case GetRewardItemType.Gold:
                result = true;
                break;
            default:
                result = false;
                break;
        }

        return result;
    }

    public bool isListRewardInfoModelNull(ListRewardInfoModel vModel)
    {
        InitBaseItem();
        return vTool.IsObjectTypeNull<ListRewardInfoModel>(vModel);
    }

    private bool IsCarListNullorZero(ListRewardInfoModel vModel)
    {
        // A null list and an empty list both count as no reward.
        bool result = (vModel.prizeCarList == null) ? true : false;
        if (!result)
        {
            result = vModel.prizeCarList.Count == 0 ? true : false;
        }
        return result;
    }

    private bool IsCopilotListNullorZero(ListRewardInfoModel vModel)
    {
        bool result = (vModel.prizeCopilotList == null) ? true : false;
        if (!result)
        {
            result = vModel.prizeCopilotList.Count == 0 ? true : false;
        }
        return result;
    }

    private bool IsCarParListNullorZero(ListRewardInfoModel vModel)
    {
        bool result = (vModel.prizeCarpartsList == null) ? true : false;
        if (!result)
        {
            result = vModel.prizeCarpartsList.Count == 0 ? true : false;
        }
        return result;
    }

    public bool IsGoldNullOrZero(ListRewardInfoModel vModel)
    {
        // Amounts are strings. Null, empty and exactly "0" count as none, while "00" or " 0" count
        // as present.
        bool result = (string.IsNullOrEmpty(vModel.prizeGoldNum));
        if (!result)
        {
            result = (vModel.prizeGoldNum == "0") ? true : false;
        }
        return result;
    }

    public bool IsGemNullOrZero(ListRewardInfoModel vModel)
    {
        bool result = string.IsNullOrEmpty(vModel.prizeGemNum);
        if (!result)
        {
            result = vModel.prizeGemNum == "0" ? true : false;
        }
        return result;
    }


    /// <summary>
    /// Car and Part
    /// </summary>
    /// <param name="vModel"></param>
    private void GetCarCountByType(ListRewardInfoModel vModel)
    {

    }

    /// <summary>
    /// Returns an empty string for types without a case, such as prop or tili.
    /// </summary>
    private string GetRewardCount(ListRewardInfoModel vModel, GetRewardItemType vType)
    {
        string result = string.Empty;
        switch (vType)
        {
            case GetRewardItemType.Car:
                result = vModel.prizeCarNum;
                break;
            case GetRewardItemType.Carpart:
                result = vModel.prizeCarpartsNum;
                break;
            case GetRewardItemType.Copilot:
                result = vModel.prizeCopilotNum;
                break;
            case GetRewardItemType.Gold:
                result = vModel.prizeGoldNum;
                break;
            case GetRewardItemType.Gem:
                result = vModel.prizeGemNum;
                break;
            
        }

        return result;
    }

    private string GetRewardName(ListRewardInfoModel vModel, GetRewardItemType vType)
    {
        string result = string.Empty;
        switch (vType)
        {
            case GetRewardItemType.Car:
                result = vModel.prizeCarNum;
                break;
            case GetRewardItemType.Carpart:
                result = vModel.prizeCarpartsNum;
                break;
            case GetRewardItemType.Copilot:
                result = vModel.prizeCopilotNum;
                break;
            case GetRewardItemType.Gold:
                result = vModel.prizeGoldNum;
                break;
            case GetRewardItemType.Gem:
                result = vModel.prizeGemNum;
                break;
        }
        return result;
    }

    /// <summary>
    /// Counts each list entry plus one each for non-zero gold and gem. With 2 cars, 1 copilot, gold
    /// "50" and gem "0" the total is 4. A null model gives 0.
    /// </summary>
    private void GetTotalCount(ListRewardInfoModel vModel)
    {
        int vnum = 0;
        if (!isListRewardInfoModelNull(vModel))
        {

            if (!IsCarParListNullorZero(vModel))
            {
                vnum += vModel.prizeCarpartsList.Count;
            }
            if (!IsCopilotListNullorZero(vModel))
            {
                vnum += vModel.prizeCopilotList.Count;
            }
            if (!IsCarListNullorZero(vModel))
            {
                vnum += vModel.prizeCarList.Count;
            }

            if (!IsGoldNullOrZero(vModel))
            {
                vnum++;
            }

            if (!IsGemNullOrZero(vModel))
            {
                vnum++;
            }
            
        }

        _TotalCount = vnum;
        
    }

    /// <summary>
    /// Returns 0 for null, empty or unparsable text such as "12a". Any exception from int.Parse,
    /// including overflow, is swallowed.
    /// </summary>
    private int StringParseToInt(string vString)
    {
        int result = 0;

        if (!string.IsNullOrEmpty(vString))
        {
            try
            {
                result = int.Parse(vString);
            }
            catch (System.Exception)
            {
            }


        }
        return result;
    }

    /// <summary>
    /// Every setter calls this before touching vTool.
    /// </summary>
    private void InitBaseItem()
    {
        if(vTool == null)
        {
            vTool = new BaseItem();
        }
    }

    #endregion
    #region Fucking
    /// <summary>
    /// TmpGetRewardItem is treated as gold or gem only: IsGold true picks gold, false picks gem.
    /// </summary>
    public void SetFucking_ItemPK(ref UISprite vsprite,TmpGetRewardItem vTmp)
    {
        InitBaseItem();

        if (vTmp.IsGold)
        {
            vTool._baseFunction_SetSpriteName(ref vsprite, ItemPkGold, true);
        }
        else 
        {
            vTool._baseFunction_SetSpriteName(ref vsprite, ItemPkGem, true);
        }
    }

    public void SetFucking_ItemCount(ref UILabel vlabel,TmpGetRewardItem vTmp)
    {
        InitBaseItem();

        // The count text is shown unparsed, taken from strGoldCount or strGemCount depending on
        // IsGold.
        if (vTmp.IsGold)
        {
            vTool._baseFunction_SetLabelText( ref vlabel, vTmp.strGoldCount);
        }
        else 
        {
            vTool._baseFunction_SetLabelText(ref vlabel, vTmp.strGemCount);
        }
    }

    public void SetFucking_GoldOrGemSprite(ref UISprite vsprite,TmpGetRewardItem vTmp)
    {
        InitBaseItem();

        if (vTmp.IsGold)
        {
            vTool._baseFunction_SetSpriteName(ref vsprite, BonusPicSpriteGold,true);
        }
        else 
        {
            vTool._baseFunction_SetSpriteName(ref vsprite, BonusPicSpriteGem,true);
        }
    }



    #endregion

    #region CheckType
    /// <summary>
    /// Maps the server type string to _mType. Matching is exact and case-sensitive, so "Gold", an
    /// unknown string, or a null or empty type leaves _mType unchanged.
    /// </summary>
    public void CheckType(GoodListModel vItem)
    {
        if (!string.IsNullOrEmpty(vItem.type))
        {
          switch (vItem.type)
          {
              case "prop":
                  _mType = GetRewardItemType.prop;
                  break;
              case "carparts":
                  _mType = GetRewardItemType.Carpart;
                  break;
              case "car":
                  _mType = GetRewardItemType.Car;
                  break;
              case "copilot":
                  _mType = GetRewardItemType.Copilot;
                  break;
              case "goods":
                  _mType = GetRewardItemType.goods;
                  break;
              case "gem":
                  _mType = GetRewardItemType.Gem;
                  break;
              case "gold":
                  _mType = GetRewardItemType.Gold;
                  break;
              case "tili":
                  _mType = GetRewardItemType.tili;
                  break;
                
          }

         
          
        }
    }


    public bool IsListItemNull(GoodListModel vItem)
    {
        InitBaseItem();
        return vTool.IsObjectTypeNull<GoodListModel>(vItem);
    }


    public void SetItemPk(ref UISprite vsprite)
    {
        InitBaseItem();
        string _spriteName = string.Empty;
        switch (_mType)
        {
            case GetRewardItemType.Carpart:
                _spriteName = ItemPkCarPart;
                break;
            case GetRewardItemType.Copilot:
                _spriteName = ItemPkCopiot;
                break;
            case GetRewardItemType.Gem:
                _spriteName = ItemPkGem;
                break;
            case GetRewardItemType.Gold:
                _spriteName = ItemPkGold;
                break;
            case GetRewardItemType.Car:
                _spriteName = ItemPkCar;
                break;
        }

        vTool._baseFunction_SetSpriteName(ref vsprite, _spriteName, true);
    }

    public void SetItemTitle(ref UILabel vLabel, GoodListModel vItem)
    {
        InitBaseItem();
        // An empty title is skipped, so a reused label keeps its previous text.
        if (!string.IsNullOrEmpty(vItem.title))
        {
            vTool._baseFunction_SetLabelText(ref vLabel, vItem.title);
        }
    }


    public void SetItemCount(ref UILabel vLabel, GoodListModel vItem)
    {
        InitBaseItem();
        // A missing count shows "0" instead of leaving the old text.
        if (!string.IsNullOrEmpty(vItem.num))
        {
            vTool._baseFunction_SetLabelText(ref vLabel, vItem.num);
        }
        else 
        {
            vTool._baseFunction_SetLabelText(ref vLabel,"0");
        }
    }

    public void SetItemShowGoldOrGem(ref UISprite vsprite, GoodListModel vItem)
    {
        InitBaseItem();
        if (IsGoodListItemIsGoldOrGem(vItem))
        {
            // The icon is activated again here because the else branch, or an earlier row, may
            // have hidden it.
            if (!vsprite.gameObject.activeSelf)
            {
                vsprite.gameObject.SetActive(true);
            }
            string _spn = IsGoodListGold(vItem) ? BonusPicSpriteGold : BonusPicSpriteGem;
            vTool._baseFunction_SetSpriteName(ref vsprite, _spn,true);
        }
        else
        {
            vsprite.gameObject.SetActive(false);
        }
    }

    public void SetItemName(ref UILabel vlabel, GoodListModel vItem)
    {
        InitBaseItem();
        // An empty name is skipped, leaving the label's previous text.
        if (!string.IsNullOrEmpty(vItem.name))
        {
            vTool._baseFunction_SetLabelText(ref vlabel, vItem.name);
        }
    }

    private bool IsGoodListItemIsGoldOrGem(GoodListModel vItem)
    {
        InitBaseItem();
        bool _tbool = false;
        // Decides from _mType rather than vItem, so CheckType must already have run for this item.
        switch (_mType)
        {
            case GetRewardItemType.Gold:
            case GetRewardItemType.Gem:
                _tbool = true;
                break;
            default:
                _tbool = false;
                break;
        }
        return _tbool;
    }

    private bool IsGoodListGold(GoodListModel vItem)
    {
        InitBaseItem();
        bool _tbool = false;
        switch (_mType)
        {
            case GetRewardItemType.Gold:
                _tbool = true;
                break;
            default:
                _tbool = false;
                break;
        }
        return _tbool;
    }

    
    #endregion
}
