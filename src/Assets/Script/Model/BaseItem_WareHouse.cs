/*
 * Builds the display values for warehouse car-part entries and user task rows in the NGUI menus,
 * and is the base class for the item scripts that show them. Car-part lookups search the shop list
 * that WareHouseMessageCenter holds for a carPk, and owned counts come from AppUserDataManager's
 * current parts list. The progress and state helpers compare the owned count with the entry's
 * carparts target to choose the progress text and the tag sprite. Task helpers turn TaskModel
 * string fields into progress text, tag sprites and localized reward text. Text is read through
 * XMLTools, so its document must already be loaded.
 */
using UnityEngine;
using System.Collections;
using ASGameCore.Sound;
using ASGameCore.Language;

public class BaseItem_WareHouse : MonoBehaviour
{
    /// <summary>
    /// Holds mCarPartShopObject, which the lookups below cast to CCarPartShopList; subclasses pass
    /// this reference on to the dialogs they open.
    /// </summary>
    public WareHouseMessageCenter WareHouseMessageCenter;
    /// <summary>
    /// Tag sprite names for a car-part entry; GetCurrentStateByNumber* returns Synthesis when
    /// enough parts are owned and NotSet otherwise.
    /// </summary>
    public string StringTagStateSpriteName_NotSet = "icon_uncompose";
    public string StringTagStateSpriteName_Synthesis = "icon_compose";
    public string StringTagStateSpriteName_Receive = "icon_get";
    public string StringTagStateSpriteName_NotFinish = "icon_unfinished";

    /// <summary>
    /// Sprite names that SetPicBackGround picks by TaskModel.prizeType; Sprite_WenHao is used for
    /// any unrecognised type.
    /// </summary>
    public string Sprite_WenHao = "item_wenhao";
    public string Sprite_Speed = "itemStartboots";
    public string Sprite_ItemShiled = "itemShiled";
    public string Sprite_itemAddgasoline = "itemAddgasoline";
    public string Sprite_gem = "itemDiemond01";
    public string Sprite_copilot = "item_allgirl";
    public string Sprite_carparts = "item_part";
    public string Sprite_car = "item_allcar";
    public string Sprite_gold = "itemCoin";
    public string Sprite_tili = "itemHeart";
    
    [HideInInspector]
    public string XML_PATH_WenHao = "MenuSceneStr/item_wenhao";
    [HideInInspector]
    public string XML_PATH_Speed = "MenuSceneStr/itemStartboots";
    [HideInInspector]
    public string XML_PATH_ItemShiled = "MenuSceneStr/itemShiled";
    [HideInInspector]
    public string XML_PATH_itemAddgasoline="MenuSceneStr/itemAddgasoline";
    [HideInInspector]
    public string XML_PATH_gem = "MenuSceneStr/gem";
    [HideInInspector]
    public string XML_PATH_copilot = "MenuSceneStr/copilot";
    [HideInInspector]
    public string XML_PATH_carparts = "MenuSceneStr/carparts";
    [HideInInspector]
    public string XML_PATH_car = "MenuSceneStr/car";
    [HideInInspector]
    public string XML_PATH_gold = "MenuSceneStr/gold";
    [HideInInspector]
    public string XML_PATH_tili = "MenuSceneStr/tili";
    [HideInInspector]
    public string XML_PATH_prop = "MenuSceneStr/prop";


    [HideInInspector]
    public string XML_PATH_CanGetReward = "MenuSceneStr/CanGetReward";
    [HideInInspector]
    public string XML_PATH_CreateContinue = "MenuSceneStr/CreateContinue";
    [HideInInspector]
    public string XML_PATH_GotReWard = "MenuSceneStr/GotReWard";
    [HideInInspector]
    public string XML_PATH_Finish = "MenuSceneStr/Finish";
    
    [HideInInspector]
    public string GreenTag = "icon_green";
    [HideInInspector]
    public string BlueTag = "icon_blue";
    [HideInInspector]
    public string OrangeTag = "icon_orange";
    [HideInInspector]
    public string GaryTag = "icon_gary";

    [HideInInspector]
    public readonly string GoldPic = "icon_coins_01";
    [HideInInspector]
    public readonly string GemPic = "icon_diamond_01";



	#region 显示方法
	private object GetCarPartListShopFromHttpServiceMember()
    {
		// Returns the message center's shop object with no null checks; GetCurrentCarPartShopInfo
		// casts it to CCarPartShopList.
		return WareHouseMessageCenter.mCarPartShopObject;
    }
	
	#region base数据结构

	/// <summary>
	/// 根据外部获得的用户UserCarPk获得对应的Model
	/// </summary>
    /// <param name="vCurrentUserCarPK">外部获得的用户UserCarPk</param>
    /// <returns>用户CarPart 类</returns>
    private object  GetCurrentCarPartShopInfo(string vCurrentUserCarPK)
    {
        // Linear search on carPk. With no match the loop stops on the last entry, so that entry is
        // returned; an empty list returns the newly constructed model.
        CCarPartShopList gCarPartshoplist = (CCarPartShopList)GetCarPartListShopFromHttpServiceMember();
        int nCount = 0;
        MyCarPartShopModel model = new MyCarPartShopModel();

        for (nCount = 0; nCount < gCarPartshoplist.ListCount; nCount++)
        {
            model = (MyCarPartShopModel)gCarPartshoplist.ListMyCarPartShopModel[nCount];
            if (vCurrentUserCarPK.Equals(model.carPk))
            {
                break;
            }
        }
        return model;
    }

    private object GetCarPartShopListItemObject(string vStrCarPk)
    {
        // Same search as GetCurrentCarPartShopInfo, but it logs and returns null when the message
        // center or its shop object is missing. With no match the last entry is returned.
        string vReturnCarPk = string.Empty;

        if (WareHouseMessageCenter == null)
        {
            Debug.LogError("[BaseWareHouseDialog][GetCarPartShopListItemObject] WareHouseMessageCenter is Null");
            return null;
        }

        if (WareHouseMessageCenter.mCarPartShopObject == null)
        {
            Debug.LogError("[BaseWareHouseDialog][GetCarPartShopListID] mCarPartShopObject is Null");
            return null;
        }

        CCarPartShopList gCarPartshoplist = (CCarPartShopList)WareHouseMessageCenter.mCarPartShopObject;

        MyCarPartShopModel model = new MyCarPartShopModel();

        for (int nCount = 0; nCount < gCarPartshoplist.ListCount; nCount++)
        {
            model = (MyCarPartShopModel)gCarPartshoplist.ListMyCarPartShopModel[nCount];

            if (vStrCarPk.Equals(model.carPk))
            {
                break;
            }
        }
        return model;
    }
    #endregion

    #region 拼图界面
    /// <summary>
	/// 根据外部输入的ID获得Car的名字
	/// </summary>
    /// <param name="vCurrentUseCarPk">用户ID</param>
    /// <returns>小车的名字</returns>
	public string GetCarNameByUserCarPK(string vCurrentUseCarPk)
    {
        // The name and the getters below all run a fresh linear search of the shop list for each
        // call.
        MyCarPartShopModel model = (MyCarPartShopModel)GetCarPartShopListItemObject(vCurrentUseCarPk);

        return model.carInfo.name;
    }

    /// <summary>
    /// 根据用户ID获得用户拥有的CarPart数量
    /// </summary>
    /// <param name="vCurrentUseCarPk"></param>
    /// <returns></returns>
    public int GetCarPartsNumByUserCarPk(string vCurrentUseCarPk)
    {
        MyCarPartShopModel model = (MyCarPartShopModel)GetCarPartShopListItemObject(vCurrentUseCarPk);
        // carparts is the target part count; the progress and combine checks compare the owned
        // count against it.
        return model.carparts;
    }

    public string GetNoteByUserCarPk(string vCurrentUseCarPk)
    {
        MyCarPartShopModel model = (MyCarPartShopModel)GetCarPartShopListItemObject(vCurrentUseCarPk);
        return model.note;
    }

	private object GetCarInfo(string vCurrentUseCarPk)
	{
        MyCarPartShopModel model = (MyCarPartShopModel)GetCarPartShopListItemObject(vCurrentUseCarPk);
        // Returns the entry's carInfo as object; the stat getters cast it to CarModel and read its
        // property block or rank.
        return model.carInfo;
	}
	
	public int GetCarSpeedByUserCarPk(string vCurrentUseCarPk)
	{
		CarModel Model = (CarModel) GetCarInfo(vCurrentUseCarPk);
        return Model.property.maxSpeed;
	}
    /// <summary>
    /// 重设Sprite的Position, 不改variable.
    /// </summary>
    /// <param name="vSprite">要重设的Sprite</param>
    /// <param name="vec3">重设的位置</param>
    public void ReSetSpritePos(ref UISprite vSprite, Vector3 vec3)
    {
        // Moves the sprite only within its parent's local space.
        vSprite.transform.localPosition = vec3;
    }

    public void SetPriceSprite(ref UILabel vlabel, ref UISprite vSprite, MyCarPartShopModel vModel)
    {
        // Example: gold 0 and gem 50 shows the gem icon with label "50"; gold 0 and gem 0 sets the
        // label to "0" and hides the icon.
        if (IsShowPrice(vModel))
        {
            vSprite.gameObject.SetActive(true);
            if (IsGold(vModel))
            {
                 _baseFunction_SetSpriteName(ref vSprite, GoldPic, true);
               	
            }
            else
            {
                 _baseFunction_SetSpriteName(ref vSprite, GemPic, true);     
            }

            _baseFunction_SetLabelText(ref vlabel, GetPrice(vModel));
        }
        else
        {
            _baseFunction_SetLabelText(ref vlabel, "0");
            vSprite.gameObject.SetActive(false);
        }
    }

    private bool IsGold(MyCarPartShopModel vModel)
    {
        // Any nonzero gold counts as a gold price, even when gem is also set.
        return vModel.gold != 0 ? true : false;
    }

    public string GetPrice(MyCarPartShopModel vModel)
    {
        return IsGold(vModel)?vModel.gold.ToString() :vModel.gem.ToString();
    }

    public bool IsShowPrice(MyCarPartShopModel vModel)
    {
        // A price is shown when either currency is nonzero.
        return (vModel.gem!=0||vModel.gold!=0)?true:false;
    }

	public int GetCarAttackByUserCarPk(string vCurrentUseCarPk)
	{
		CarModel Model = (CarModel) GetCarInfo(vCurrentUseCarPk);
        return Model.property.attack;
	}

	public int GetCarHpByUserCarPk(string vCurrentUseCarPk)
	{
		CarModel Model = (CarModel) GetCarInfo(vCurrentUseCarPk);
        return Model.property.hp;
	}

	public int GetCarOilByUserCarPk(string vCurrentUseCarPk)
	{
        CarModel Model = (CarModel)GetCarInfo(vCurrentUseCarPk);
        return Model.property.defense;
	}

	public int GetCarRankByUserCarPk(string vCurrentUseCarPk)
	{
		CarModel Model = (CarModel) GetCarInfo(vCurrentUseCarPk);
        return Model.rank;
	}
	#endregion

	#region Label相关方法
	/// <summary>
	/// 设置Lable值时,如果传过来的数据为空,
	/// 则显示"",如果不为空则显示数据
	/// </summary>
	/// <param name="vLab">要显示数据的Label</param>
	/// <param name="vData">需要设置的数据</param>
	public void _baseFunction_SetLabelText(ref UILabel vLab, string vData)
	{
		// A null value becomes an empty string, so the label never keeps its previous text.
		vLab.text = (vData == null) ? string.Empty : vData;
	}

    public string ParseIntToString(int nData)
    {
        return nData.ToString();
    }

    public int ParseStringToInt(string vStr)
    {
        try
        {
            // An empty string gives 0. Text that int.Parse rejects is logged and gives -1, so "12"
            // becomes 12, "" becomes 0 and "abc" becomes -1.
            if (vStr == string.Empty || vStr.Equals(string.Empty) || vStr == null)
            {
                return 0;
            }
            return int.Parse(vStr);
        }
        catch (System.Exception e)
        {
            Debug.LogError("Parse string Error:" + vStr);
            Debug.LogError("\nError Info" + e.ToString());
        }

        return -1;
    }
	#endregion

	#region 设置Sprite

	public void _baseFunction_SetSpriteName (ref UISprite vSprite,string vData,bool isMakePixelPrefect = true)
	{
		// A null or empty name leaves the sprite as it was, and MakePixelPerfect is skipped too.
		if ((vData == null) || (vData.Equals(string.Empty)))
		{
			return;
		}
		vSprite.spriteName = vData;
        if (isMakePixelPrefect)
        {
            // Resizes the sprite to the native pixel size of its new atlas image.
            vSprite.MakePixelPerfect();
        }
	}
	#endregion
    #endregion

    #region Funciton

    private ArrayList GetCurrentUserList()
    {
        // Owned parts for the current user; the lookups below cast each entry to MyCarPartModel.
        return AppUserDataManager.curUserCarPartsList().getList();
    }

    public string GetCurrentUserCarPartsNumber(string vCarPk)
    {
        // Returns the num of the first owned entry whose carPk matches, as text. It returns an
        // empty string when the list is null or nothing matches.
        ArrayList mWareHouseList = GetCurrentUserList();
        string vReturnString = string.Empty;
        if (mWareHouseList == null)
        {
            return vReturnString;
        }
        else
        {
            MyCarPartModel m_CarPart = new MyCarPartModel();
            for (int i = 0; i < mWareHouseList.Count;i++ )
            {
                m_CarPart = null;
                m_CarPart = (MyCarPartModel)mWareHouseList[i];
                if (m_CarPart.carPk.Equals(vCarPk))
                {
                    vReturnString =  m_CarPart.num.ToString();
                    break;
                }
            }
        }
        return vReturnString;
    }

    /// <summary>
    /// 判定用户数量是否为小于或等于0
    /// </summary>
    /// <param name="vCarPk"></param>
    /// <returns></returns>
    public bool IsUserCarPartNumberEqualZero(string vCarPk)
    {
        // True only for the exact text "0" or an empty string, which means no owned entry. Any
        // other text, including a negative number, gives false.
        string vCarPartNumber = GetCurrentUserCarPartsNumber(vCarPk);

        if (vCarPartNumber.Equals("0"))
        {
            return true;
        }
        else if (vCarPartNumber == string.Empty)
        {
            return true;
        }
        else if (vCarPartNumber == null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// 获得用户的CarPart ID
    /// </summary>
    /// <param name="vCarPk"></param>
    /// <returns></returns>
    public string GetCurrentUserCarPartsID(string vCarPk)
    {
        // Returns the id of the first owned entry with this carPk, or an empty string.
        ArrayList mWareHouseList = GetCurrentUserList();
        string vReturnString = string.Empty;
        if (mWareHouseList == null)
        {
            return vReturnString;
        }
        else
        {
            MyCarPartModel m_CarPart = new MyCarPartModel();
            for (int i = 0; i < mWareHouseList.Count; i++)
            {
                m_CarPart = null;
                m_CarPart = (MyCarPartModel)mWareHouseList[i];
                if (m_CarPart.carPk.Equals(vCarPk))
                {
                    vReturnString = m_CarPart.id;
                    break;
                }
            }
        }
        return vReturnString;
    }

    /// <summary>
    /// 根据输入的CarPk, 获得Item's currentProgress.
    /// </summary>
    /// <param name="vCurrentCarPk">外部传入的CarPK</param>
    /// <returns>显示用户拥有CarPart与合成CarPart数目的字符串</returns>
	public string GetCurrentProgress(string vCurrentCarPk,bool IsShowChinese = true)
	{
        // A missing owned entry is shown as "0". The format receives the owned count as {0} and
        // the shop entry's carparts target as {1}, so owning 3 of 8 passes "3" and "8".
        string vCurrentCount = GetCurrentUserCarPartsNumber(vCurrentCarPk);
	
		if (vCurrentCount.Equals(string.Empty) || vCurrentCount == string.Empty)
		{
			vCurrentCount = "0";
		}

        if (!IsShowChinese)
        {
            // Non-Chinese display uses only the text after the colon, and only when the text
            // contains exactly one colon; otherwise it returns an empty string.
            string[] vProgressParts = XMLTools.ReadItemText("MenuSceneStr/CurrentProgress").Split(':');
            if (vProgressParts.Length == 2)
            {
                return string.Format(vProgressParts[1], vCurrentCount,
                                ParseIntToString(GetCarPartsNumByUserCarPk(vCurrentCarPk)));
            }
            return string.Empty;
        }
		return string.Format(XMLTools.ReadItemText("MenuSceneStr/CurrentProgress"), vCurrentCount,
						ParseIntToString(GetCarPartsNumByUserCarPk(vCurrentCarPk)));
	}

    /// <summary>
    /// 根据输入的CarPk, 获得Item's currentProgress.
    /// </summary>
    /// <param name="vModel">外部传入的Model</param>
    /// <returns>显示用户拥有CarPart与合成CarPart数目的字符串</returns>
    public string GetCurrentProgressByModel(MyCarPartShopModel vModel, bool IsShowChinese = true)
    {
        // Same as GetCurrentProgress, but the target comes straight from the model instead of a
        // shop-list search.
        string vCurrentCount = GetCurrentUserCarPartsNumber(vModel.carPk);

        if (vCurrentCount.Equals(string.Empty) || vCurrentCount == string.Empty)
        {
            vCurrentCount = "0";
        }

        if (!IsShowChinese)
        {
            string[] vProgressParts = XMLTools.ReadItemText("MenuSceneStr/CurrentProgress").Split(':');
            if (vProgressParts.Length == 2)
            {
                return string.Format(vProgressParts[1], vCurrentCount,
                                vModel.carparts.ToString());
            }
            return string.Empty;
        }
        return string.Format(XMLTools.ReadItemText("MenuSceneStr/CurrentProgress"), vCurrentCount,
                        vModel.carparts.ToString());
    }

	/// <summary>
	/// 判断用户的CarPart数量是否已经大于可以合成的CarPart数量
	/// </summary>
	/// <param name="vCurrentCarPk">外部传入的CarPk</param>
	/// <returns>是否大于可以合成的CarPart数量</returns>
	public bool IsCarPartsNumMoreThanCanCombinedNumber(string vCurrentCarPk)
	{
		// Example: owning "5" with a target of 5 gives 0 >= 0, which is true; an empty owned count
		// parses to 0, so a target of 10 gives -10, which is false.
		int CarPartsNum = GetCarPartsNumByUserCarPk(vCurrentCarPk);
		string vCurCarPartNum = GetCurrentUserCarPartsNumber(vCurrentCarPk);

		int CurCarPartsNum = ParseStringToInt(vCurCarPartNum);
		if (CurCarPartsNum - CarPartsNum >= 0)
		{
			return true;
		}
		return false;
	}


    /// <summary>
    /// 判断用户的CarPart数量是否已经大于可以合成的CarPart数量
    /// </summary>
    /// <param name="vModel">外部传入的Model</param>
    /// <returns>是否大于可以合成的CarPart数量</returns>
    public bool IsCarPartsNumMoreThanCanCombinedNumberByModel(MyCarPartShopModel vModel)
    {
        // Uses the model's carparts as the target, so no shop-list lookup or message center is
        // needed.
        int CarPartsNum = vModel.carparts;
        string vCurCarPartNum = GetCurrentUserCarPartsNumber(vModel.carPk);

        int CurCarPartsNum = ParseStringToInt(vCurCarPartNum);
        if (CurCarPartsNum - CarPartsNum >= 0)
        {
            return true;
        }
        return false;
    }

	
    public string GetCurrentStateByNumber(string vCurrentCarPk)
    {
        // The result is only a sprite name, and it is applied by _baseFunction_SetSpriteName.
        if (IsCarPartsNumMoreThanCanCombinedNumber(vCurrentCarPk))
        {
            return StringTagStateSpriteName_Synthesis;
        }

        return this.StringTagStateSpriteName_NotSet;
    }

    public string GetCurrentStateByNumberByModel(MyCarPartShopModel vModel)
    {
        if (IsCarPartsNumMoreThanCanCombinedNumberByModel(vModel))
        {
            return StringTagStateSpriteName_Synthesis;
        }

        return this.StringTagStateSpriteName_NotSet;
    }

    public void CheckAndSetGameObjectActive(ref GameObject vObject)
    {
        // Calls SetActive only when the object is inactive.
        if (!vObject.activeSelf)
        {
            vObject.SetActive(true);
        }
    }

    #region UserTaskItem
    public void SetUserTaskProgress(ref UILabel vlable, TaskModel vmodel)
    {
        // Both counts are numeric strings. Example: taskNum "10" with finishNum "12" shows
        // "10/10", which caps the display; finishNum "3" shows "3/10".
        string vNum = vmodel.taskNum;
        string finishNum = vmodel.finishNum;
        int vInNum = ParseStringToInt(vNum);
        int vFinishNum = ParseStringToInt(finishNum);

        if (vFinishNum >= vInNum)
        {
            _baseFunction_SetLabelText(ref vlable, string.Format("{0}/{1}", vNum, vNum));
        }
        else
        {
            _baseFunction_SetLabelText(ref vlable, string.Format("{0}/{1}", finishNum, vNum));
        }
    }

    public bool IsFinishTask(TaskModel vmodel)
    {
        // A task counts as finished only when isFinish is exactly "99".
        return (vmodel.isFinish.Equals("99"))?true:false;
    }

    public bool IsGotReward(TaskModel vmodel)
    {
        // Any reward value other than "N" counts as already claimed.
        return (vmodel.reward.Equals("N")) ? false : true;
    }

    public void SetTaskTag(ref UISprite vSprite, ref UILabel vlable, TaskModel vmodel)
    {
        // Finished and unclaimed shows green with CanGetReward. Finished and claimed shows gray
        // with GotReWard. Unfinished shows orange with CreateContinue.
        if (IsFinishTask(vmodel))
        {
            //已经完成Task
            if (!IsGotReward(vmodel))
            {
                _baseFunction_SetSpriteName(ref vSprite, GreenTag, true);
                _baseFunction_SetLabelText(ref vlable, XMLTools.ReadItemText(XML_PATH_CanGetReward));

            }
            else
            {
                _baseFunction_SetSpriteName(ref vSprite, GaryTag, true);
                _baseFunction_SetLabelText(ref vlable, XMLTools.ReadItemText(XML_PATH_GotReWard));
            }
        }
        else
        {
            //没有完成Task
            _baseFunction_SetSpriteName(ref vSprite, OrangeTag, true);
            _baseFunction_SetLabelText(ref vlable,XMLTools.ReadItemText(XML_PATH_CreateContinue));
        }

    }

    public void SetPicBackGround(ref UISprite vSprite, TaskModel vmodel)
    {
        string vStrSpriteName=string.Empty;
        // For "prop" prizes, prizePk is used directly as the sprite name; an empty prizePk leaves
        // the sprite unchanged.
        switch(vmodel.prizeType)
        {
            case "car":
                vStrSpriteName= Sprite_car;
                break;

            case "copilot":
                vStrSpriteName= Sprite_copilot;
                break;

            case "carparts":
                vStrSpriteName= Sprite_carparts;
                break;

            case "gem":
                vStrSpriteName= Sprite_gem;
                break;

            case "gold":
                vStrSpriteName= Sprite_gold;
                break;

            case "tili":
                vStrSpriteName= Sprite_tili;
                break;

            case "prop":
                vStrSpriteName=GetTaskPk(vmodel);
                break;

            default:
                vStrSpriteName=Sprite_WenHao;
                break;
        }


        _baseFunction_SetSpriteName(ref vSprite, vStrSpriteName, true);

    }

    private string GetTaskPk(TaskModel vmodel)
    {
        return vmodel.prizePk;
    }

    
    public string GetReward(TaskModel vmodel)
    {
        string vStrReturnValue=string.Empty;
        // Chooses a localized template by prizeType, with the WenHao text as the fallback.
        switch (vmodel.prizeType)
        {
            case "car":
                vStrReturnValue = XMLTools.ReadItemText(XML_PATH_car);
                break;

            case "copilot":
                vStrReturnValue = XMLTools.ReadItemText(XML_PATH_copilot);
                break;

            case "carparts":
                vStrReturnValue = XMLTools.ReadItemText(XML_PATH_carparts);
                break;

            case "gem":
                vStrReturnValue = XMLTools.ReadItemText(XML_PATH_gem);
                break;

            case "gold":
                vStrReturnValue = XMLTools.ReadItemText(XML_PATH_gold);
                break;

            case "tili":
                vStrReturnValue = XMLTools.ReadItemText(XML_PATH_tili);
                break;

            case "prop":
                vStrReturnValue = XMLTools.ReadItemText(XML_PATH_prop);
                break;

            default:
                vStrReturnValue = XMLTools.ReadItemText(XML_PATH_WenHao);
                break;
        }
        string vStrValue = vmodel.prizeNum;

        // prizeNum is placed into the template's {0} placeholder; a template with no placeholder
        // comes back unchanged.
        return string.Format(vStrReturnValue, vStrValue);
    }
    #endregion

    #endregion
}
