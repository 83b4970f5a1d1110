/*
 * Shared base component for copilot list items and panels that turns shop models and owned-copilot
 * models into label text, sprite names and rows of stars. ShowStar clones bright and dark star
 * prefabs into a UIGrid and keeps the clones in a list, so the next ShowStar call or DataRecovery
 * can destroy them. Effect lookups choose between a copilot's e1 and e2 effects by checking
 * whether the current car's pk is listed in e2, then read a single property string from the chosen
 * effect. Current user and car data come from AppUserDataManager, and localized strings come from
 * XMLTools.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.Collections.Generic;

public class BaseItem_Copilot : MonoBehaviour
{
	public UIGrid CloneItemInGrid;

	public GameObject BrightStarPrefabObject;

	public GameObject DarkStarPrefabObject;

	/// <summary>
	/// Frame sprite names chosen by copilot color in the GetSpriteNameAboutCopilotBackGroundColor
	/// methods; the plain set is used when isBig is true and the _Panel set otherwise.
	/// </summary>
	public string CopilotGirlBackGroundSpriteLevel0 = "frame_Sgirl_G";

	public string CopilotGirlBackGroundSpriteLevel1 = "frame_Sgirl_B";

	public string CopilotGirlBackGroundSpriteLevel2 = "frame_Sgirl_P";

	public string CopilotGirlBackGroundSpriteLevel3 = "frame_Sgirl_Y";

	public string CopilotGirlBackGroundSpriteLevel0_Panel = "frame_girl_G";

	public string CopilotGirlBackGroundSpriteLevel1_Panel = "frame_girl_B";

	public string CopilotGirlBackGroundSpriteLevel2_Panel = "frame_girl_P";

	public string CopilotGirlBackGroundSpriteLevel3_Panel = "frame_girl_Y";

	public string BonusPicSpriteGold = "icon_coins_01";

	public string BonusPicSpriteGem = "icon_diamond_01";

	/// <summary>
	/// Star clones created by ShowStar. DataRecovery destroys them and sets this list to null, so
	/// ShowStar must recreate the list before adding to it.
	/// </summary>
	private List<GameObject> ListCloneObject = new List<GameObject>();

	/// <summary>
	/// Hex colors without a leading '#'. _baseFunction_SetLabelTextAndColor wraps text in NGUI
	/// [RRGGBB]...[-] color markup using these values.
	/// </summary>
	public string LabelGreenColor = "42FF00";

	public string LabelYellowColor = "FED268";

	public float ItemStarScale = 1f;

	public float PanelStarScale = 1f;

	/// <summary>
	/// Total number of stars drawn: indices below the bright count get the bright prefab and the
	/// rest get the dark one.
	/// </summary>
	public int StarCount = 5;

	/// <summary>
	/// Rebuilds the star row. A missing grid or a BrightStar of 0 logs an error and returns early,
	/// leaving the old stars in place. A negative count, such as the -1 from a failed
	/// ParseStringToInt, passes the check and draws every star dark. With BrightStar 3 and
	/// StarCount 5, indices 0–2 are bright and 3–4 are dark; a count above StarCount draws all five
	/// bright and nothing more.
	/// </summary>
	public void ShowStar(int BrightStar, float fStarScale = 1f)
	{
		if (CloneItemInGrid == null)
		{
			UnityEngine.Debug.LogError("[BaseItem_Copilot][ShowStar] is Null!!!");
			return;
		}
		if (BrightStar == 0)
		{
			UnityEngine.Debug.LogError("[BaseItem_Copilot][ShowStar] BrightStar count is 0!!!");
			return;
		}
		// Destroys the previous clones first so repeated calls do not stack extra stars. This also
		// nulls the list, which is why the list is recreated just below.
		DataRecovery();
		if (ListCloneObject == null)
		{
			ListCloneObject = new List<GameObject>();
		}
		int num = BrightStar;
		for (int i = 0; i < StarCount; i++)
		{
			GameObject gameObject = null;
			gameObject = ((i >= BrightStar) ? ((GameObject)UnityEngine.Object.Instantiate(DarkStarPrefabObject)) : ((GameObject)UnityEngine.Object.Instantiate(BrightStarPrefabObject)));
			// The scale is applied to the grid itself rather than to each star. It is set to the
			// same value on every pass.
			CloneItemInGrid.transform.localScale = new Vector3(fStarScale, fStarScale, 1f);
			gameObject.transform.parent = CloneItemInGrid.transform;
			// Sizes the star sprite to its atlas dimensions; the next two lines then reset z to 0
			// so the star sits in the grid's plane.
			gameObject.GetComponent<UISprite>().MakePixelPerfect();
			Vector3 localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0f);
			gameObject.transform.localPosition = localPosition;
			ListCloneObject.Add(gameObject);
		}
		// Asks the UIGrid to lay out its new children on its next update.
		CloneItemInGrid.repositionNow = true;
	}

	/// <summary>
	/// Destroys every tracked star object, drops the list, and flags the grid to re-layout its
	/// remaining children.
	/// </summary>
	public void DataRecovery()
	{
		if (ListCloneObject != null)
		{
			int count = ListCloneObject.Count;
			for (int i = 0; i < count; i++)
			{
				UnityEngine.Object.Destroy(ListCloneObject[i]);
			}
			ListCloneObject.Clear();
			ListCloneObject = null;
		}
		CloneItemInGrid.repositionNow = true;
	}

	/// <summary>
	/// Returns -1 on any parse failure after logging it. ShowStar treats that -1 as a star count.
	/// </summary>
	public int ParseStringToInt(string str)
	{
		try
		{
			return int.Parse(str);
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogError("Parse Error:" + ex.ToString());
			return -1;
		}
	}

	/// <summary>
	/// Only drops the references; unlike DataRecovery, it leaves the star objects alive under the
	/// grid.
	/// </summary>
	public void DeleteCloneList()
	{
		if (ListCloneObject != null)
		{
			ListCloneObject.Clear();
			ListCloneObject = null;
		}
	}

	public void _baseFunction_SetLabelText(ref UILabel vLab, string vData)
	{
		vLab.text = vData;
	}

	/// <summary>
	/// Builds "label:amount", showing the gem amount when gem is nonzero and the gold price
	/// otherwise. For example, gem 0 with price 500 gives "&lt;SellingPrice text&gt;:500".
	/// </summary>
	public string _baseFunction_GetBonusValue_Shop(ShopCopilotItemListModel vModel)
	{
		string arg = XMLTools.ReadItemText("MenuSceneStr/SellingPrice");
		string arg2 = string.Empty;
		if (vModel.gem == 0)
		{
			arg2 = vModel.price.ToString();
		}
		else
		{
			arg2 = vModel.gem.ToString();
		}
		return string.Format("{0}:{1}", arg, arg2);
	}

	/// <summary>
	/// A null or empty name leaves the sprite unchanged, so callers can pass unmapped names safely.
	/// </summary>
	public void _baseFunction_SetSpriteName(ref UISprite vSprite, string vData, bool isMakePixelPrefect = true)
	{
		if (vData != null && !vData.Equals(string.Empty))
		{
			vSprite.spriteName = vData;
			if (isMakePixelPrefect)
			{
				vSprite.MakePixelPerfect();
			}
		}
	}

	/// <summary>
	/// An item counts as gold whenever gem is 0, the same rule used by
	/// _baseFunction_GetBonusValue_Shop and GetSpriteNameAboutGoldOrGem.
	/// </summary>
	public bool isGold(ShopCopilotItemListModel vModel)
	{
		if (vModel.gem == 0)
		{
			return true;
		}
		return false;
	}

	public string GetSpriteNameAboutGoldOrGem(ShopCopilotItemListModel vModel)
	{
		if (vModel.gem == 0)
		{
			return BonusPicSpriteGold;
		}
		return BonusPicSpriteGem;
	}

	/// <summary>
	/// Maps color 1 to the Level3 sprite, 2 to Level1, 3 to Level0 and 4 to Level2. Any other value
	/// returns an empty string, which _baseFunction_SetSpriteName ignores.
	/// </summary>
	public string GetSpriteNameAboutCopilotBackGroundColor(ShopCopilotItemListModel vModel, bool isBig = true)
	{
		string result = string.Empty;
		switch (vModel.copilotInfo.color)
		{
		case 1:
			result = ((!isBig) ? CopilotGirlBackGroundSpriteLevel3_Panel : CopilotGirlBackGroundSpriteLevel3);
			break;
		case 2:
			result = ((!isBig) ? CopilotGirlBackGroundSpriteLevel1_Panel : CopilotGirlBackGroundSpriteLevel1);
			break;
		case 3:
			result = ((!isBig) ? CopilotGirlBackGroundSpriteLevel0_Panel : CopilotGirlBackGroundSpriteLevel0);
			break;
		case 4:
			result = ((!isBig) ? CopilotGirlBackGroundSpriteLevel2_Panel : CopilotGirlBackGroundSpriteLevel2);
			break;
		}
		return result;
	}

	/// <summary>
	/// Same color-to-sprite mapping as the shop overload, applied to owned-copilot models.
	/// </summary>
	public string GetSpriteNameAboutCopilotBackGroundColor_MyCopilot(MyCopilotItemListModel vModel, bool isBig = true)
	{
		string result = string.Empty;
		switch (vModel.copilotInfo.color)
		{
		case 1:
			result = ((!isBig) ? CopilotGirlBackGroundSpriteLevel3_Panel : CopilotGirlBackGroundSpriteLevel3);
			break;
		case 2:
			result = ((!isBig) ? CopilotGirlBackGroundSpriteLevel1_Panel : CopilotGirlBackGroundSpriteLevel1);
			break;
		case 3:
			result = ((!isBig) ? CopilotGirlBackGroundSpriteLevel0_Panel : CopilotGirlBackGroundSpriteLevel0);
			break;
		case 4:
			result = ((!isBig) ? CopilotGirlBackGroundSpriteLevel2_Panel : CopilotGirlBackGroundSpriteLevel2);
			break;
		}
		return result;
	}

	/// <summary>
	/// A copilot is bound to a car only when carId is non-null, non-empty and not "0".
	/// </summary>
	public bool isBindingCopilot(MyCopilotItemListModel vModel)
	{
		if (vModel.carId == null)
		{
			return false;
		}
		if (vModel.carId.Equals(string.Empty))
		{
			return false;
		}
		string text = vModel.carId.ToString();
		if (text.Equals("0"))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Compares carId with the current car's id. Unlike isBindingCopilot, this does not reject an
	/// empty or "0" carId.
	/// </summary>
	public bool isCarCopilotIDEqualCurrentCarID(MyCopilotItemListModel vModel)
	{
		if (vModel.carId == null)
		{
			return false;
		}
		string text = vModel.carId.ToString();
		string id = AppUserDataManager.curUserDataInfo().curCarModel.id;
		return text.Equals(id) ? true : false;
	}

	/// <summary>
	/// A bound copilot shows the localized in-service text plus the bound car's name in yellow; an
	/// unbound one shows the idle text in green.
	/// </summary>
	public void CurrentCopilotState(ref UILabel vState, MyCopilotItemListModel vModel)
	{
		if (isBindingCopilot(vModel))
		{
			string text = XMLTools.ReadItemText("MenuSceneStr/InService");
			text += GetCurrentCopilotBindingCarName(vModel);
			_baseFunction_SetLabelTextAndColor(ref vState, text, LabelYellowColor);
		}
		else
		{
			_baseFunction_SetLabelTextAndColor(ref vState, XMLTools.ReadItemText("MenuSceneStr/Idle"), LabelGreenColor);
		}
	}

	public string GetCurrentCarPk()
	{
		return AppUserDataManager.curUserDataInfo().curCarModel.pk;
	}

	public string GetCurrentCarID()
	{
		return AppUserDataManager.curUserDataInfo().curCarModel.id;
	}

	public string GetCurrentUserID()
	{
		return AppUserDataManager.curUserId;
	}

	public string GetCurrentCarName()
	{
		return AppUserDataManager.curUserDataInfo().curCarModel.name;
	}

	private CarPropertyModel GetCurrentCarProperty()
	{
		return AppUserDataManager.curUserDataInfo().curCarModel.property;
	}

	/// <summary>
	/// Returns e2 only when isNeedShowEffect2 is true and the current car's pk is in e2's
	/// carPkList; otherwise it returns e1. A missing e2 is logged but still falls back to e1.
	/// </summary>
	private CopilotEffectDetailModel GetCurrentCarPkIndetailEffect(ShopCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectDetailModel copilotEffectDetailModel = vModel.copilotInfo.effect.e2;
		CopilotEffectDetailModel result = vModel.copilotInfo.effect.e1;
		if (copilotEffectDetailModel == null)
		{
			UnityEngine.Debug.LogError("e2 Effect is Null!!!");
		}
		if (isNeedShowEffect2 && copilotEffectDetailModel != null && isCurrentCarPkInThisDetailModel(copilotEffectDetailModel))
		{
			return copilotEffectDetailModel;
		}
		return result;
	}

	private CopilotEffectDetailModel GetCurrentCarPkIndetailEffect_MyCopilot(MyCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectDetailModel copilotEffectDetailModel = vModel.copilotInfo.effect.e2;
		CopilotEffectDetailModel result = vModel.copilotInfo.effect.e1;
		if (copilotEffectDetailModel == null)
		{
			UnityEngine.Debug.LogError("e2 Effect is Null!!!");
		}
		if (isNeedShowEffect2 && copilotEffectDetailModel != null && isCurrentCarPkInThisDetailModel(copilotEffectDetailModel))
		{
			return copilotEffectDetailModel;
		}
		return result;
	}

	/// <summary>
	/// Linear scan of the list. string.Equals(object) matches only entries that are strings with
	/// identical text. A null list is logged and counts as no match.
	/// </summary>
	public bool isCurrentCarPkInThisDetailModel(CopilotEffectDetailModel vModel)
	{
		ArrayList carPkList = vModel.carPkList;
		if (carPkList == null)
		{
			UnityEngine.Debug.LogError("[isCurrentCarPkInThisDetailModel] vcarPKList is Null!!");
			return false;
		}
		int count = carPkList.Count;
		string currentCarPk = GetCurrentCarPk();
		for (int i = 0; i < count; i++)
		{
			if (currentCarPk.Equals(carPkList[i]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The property getters below return an empty string when the chosen effect has no carProperty
	/// or the requested field is null.
	/// </summary>
	private CopilotEffectCarPropertyModel GetPropertyForCurrentCarPk(ShopCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		return GetCurrentCarPkIndetailEffect(vModel, isNeedShowEffect2).carProperty;
	}

	public string GetPropertyAboutEffectSpeed(ShopCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectCarPropertyModel propertyForCurrentCarPk = GetPropertyForCurrentCarPk(vModel, isNeedShowEffect2);
		if (propertyForCurrentCarPk == null || propertyForCurrentCarPk.maxSpeed == null)
		{
			return string.Empty;
		}
		string result = propertyForCurrentCarPk.maxSpeed.ToString();
		return result;
	}

	public string GetPropertyAboutEffectSpeed(MyCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectCarPropertyModel copilotEffectCarPropertyModel = GetCurrentCarPkIndetailEffect_MyCopilot(vModel, isNeedShowEffect2).carProperty;
		if (copilotEffectCarPropertyModel == null || copilotEffectCarPropertyModel.maxSpeed == null)
		{
			return string.Empty;
		}
		string result = copilotEffectCarPropertyModel.maxSpeed;
		return result;
	}

	public string GetPropertyAboutEffectAttack(ShopCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectCarPropertyModel propertyForCurrentCarPk = GetPropertyForCurrentCarPk(vModel, isNeedShowEffect2);
		if (propertyForCurrentCarPk == null || propertyForCurrentCarPk.attack == null)
		{
			return string.Empty;
		}
		string result = propertyForCurrentCarPk.attack.ToString();
		return result;
	}

	public string GetPropertyAboutEffectAttack(MyCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectCarPropertyModel copilotEffectCarPropertyModel = GetCurrentCarPkIndetailEffect_MyCopilot(vModel, isNeedShowEffect2).carProperty;
		if (copilotEffectCarPropertyModel == null || copilotEffectCarPropertyModel.attack == null)
		{
			return string.Empty;
		}
		string result = copilotEffectCarPropertyModel.attack;
		return result;
	}

	public string GetPropertyAboutEffectHP(ShopCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectCarPropertyModel propertyForCurrentCarPk = GetPropertyForCurrentCarPk(vModel, isNeedShowEffect2);
		if (propertyForCurrentCarPk == null || propertyForCurrentCarPk.hp == null)
		{
			return string.Empty;
		}
		string result = propertyForCurrentCarPk.hp.ToString();
		return result;
	}

	public string GetPropertyAboutEffectOil(ShopCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectCarPropertyModel propertyForCurrentCarPk = GetPropertyForCurrentCarPk(vModel, isNeedShowEffect2);
		if (propertyForCurrentCarPk == null || propertyForCurrentCarPk.defense == null)
		{
			return string.Empty;
		}
		string result = propertyForCurrentCarPk.defense.ToString();
		return result;
	}

	public string GetPropertyAboutEffectHP(MyCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectCarPropertyModel copilotEffectCarPropertyModel = GetCurrentCarPkIndetailEffect_MyCopilot(vModel, isNeedShowEffect2).carProperty;
		if (copilotEffectCarPropertyModel == null || copilotEffectCarPropertyModel.hp == null)
		{
			return string.Empty;
		}
		string result = copilotEffectCarPropertyModel.hp;
		return result;
	}

	public string GetPropertyAboutEffectOil(MyCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectCarPropertyModel copilotEffectCarPropertyModel = GetCurrentCarPkIndetailEffect_MyCopilot(vModel, isNeedShowEffect2).carProperty;
		if (copilotEffectCarPropertyModel == null || copilotEffectCarPropertyModel.defense == null)
		{
			return string.Empty;
		}
		string result = copilotEffectCarPropertyModel.defense;
		return result;
	}

	/// <summary>
	/// A score of "0" is treated as no bonus and yields an empty string; any other value is shown
	/// as a percentage.
	/// </summary>
	public string GetPropertyAboutEffectScore(MyCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectCarPropertyModel copilotEffectCarPropertyModel = GetCurrentCarPkIndetailEffect_MyCopilot(vModel, isNeedShowEffect2).carProperty;
		if (copilotEffectCarPropertyModel == null || copilotEffectCarPropertyModel.fenshu == null)
		{
			return string.Empty;
		}
		if (copilotEffectCarPropertyModel.fenshu.ToString().Equals("0"))
		{
			return string.Empty;
		}
		return CalculateScorePercent(copilotEffectCarPropertyModel.fenshu);
	}

	/// <summary>
	/// Same rule as the owned-copilot overload, using the shop model's effect.
	/// </summary>
	public string GetPropertyAboutEffectScore(ShopCopilotItemListModel vModel, bool isNeedShowEffect2 = true)
	{
		CopilotEffectCarPropertyModel propertyForCurrentCarPk = GetPropertyForCurrentCarPk(vModel, isNeedShowEffect2);
		if (propertyForCurrentCarPk == null || propertyForCurrentCarPk.fenshu == null)
		{
			return string.Empty;
		}
		if (propertyForCurrentCarPk.fenshu.ToString().Equals("0"))
		{
			return string.Empty;
		}
		return CalculateScorePercent(propertyForCurrentCarPk.fenshu);
	}

	/// <summary>
	/// Multiplies the parsed fraction by 100 and appends '%'. For example, "0.5" gives "50%". An
	/// unparseable string is silently treated as 0 and gives "0%".
	/// </summary>
	private string CalculateScorePercent(string vStrScore)
	{
		string result = string.Empty;
		float result2 = 0f;
		try
		{
			result2 = float.Parse(vStrScore);
		}
		catch (Exception)
		{
		}
		result2 *= 100f;
		result = string.Format("{0}%", result2.ToString());
		return result;
	}

	/// <summary>
	/// Uses the same e1/e2 choice as the property getters, with e2 allowed.
	/// </summary>
	public string GetNoteAboutEffect(MyCopilotItemListModel vModel)
	{
		CopilotEffectDetailModel copilotEffectDetailModel = GetCurrentCarPkIndetailEffect_MyCopilot(vModel);
		if (copilotEffectDetailModel == null || copilotEffectDetailModel.note == null)
		{
			return string.Empty;
		}
		UnityEngine.Debug.Log("[GetNoteAboutEffect]:" + copilotEffectDetailModel.note);
		return copilotEffectDetailModel.note;
	}

	/// <summary>
	/// Returns the copilot's own note, not the note of the chosen effect. Both the null-model and
	/// null-copilotInfo cases log the same message.
	/// </summary>
	public string GetNoteAboutModel(MyCopilotItemListModel vModel)
	{
		if (vModel == null)
		{
			UnityEngine.Debug.LogError("[BaseItem_Copilot][GetNoteAboutModel] vModel is null!!!");
			return string.Empty;
		}
		if (vModel.copilotInfo == null)
		{
			UnityEngine.Debug.LogError("[BaseItem_Copilot][GetNoteAboutModel] vModel is null!!!");
			return string.Empty;
		}
		return vModel.copilotInfo.note;
	}

	public string GetNoteAboutEffect(ShopCopilotItemListModel vModel)
	{
		CopilotEffectDetailModel copilotEffectDetailModel = GetCurrentCarPkIndetailEffect(vModel);
		if (copilotEffectDetailModel == null || copilotEffectDetailModel.note == null)
		{
			return string.Empty;
		}
		UnityEngine.Debug.Log("[GetNoteAboutEffect]:" + copilotEffectDetailModel.note);
		return copilotEffectDetailModel.note;
	}

	public string GetNoteAboutModel(ShopCopilotItemListModel vModel)
	{
		if (vModel == null)
		{
			UnityEngine.Debug.LogError("[BaseItem_Copilot][GetNoteAboutModel] vModel is null!!!");
			return string.Empty;
		}
		if (vModel.copilotInfo == null)
		{
			UnityEngine.Debug.LogError("[BaseItem_Copilot][GetNoteAboutModel] vModel is null!!!");
			return string.Empty;
		}
		return vModel.copilotInfo.note;
	}

	public string GetPriceAboutEffect(ShopCopilotItemListModel vModel)
	{
		UnityEngine.Debug.Log("[GetPriceAboutEffect]:" + vModel.price.ToString());
		return vModel.price.ToString();
	}

	/// <summary>
	/// Formats vData as a bonus, so "20" becomes "+20". A value of "0" returns an empty string so
	/// that no bonus is shown.
	/// </summary>
	public string GetPropertyAddition(string strCurrentUserProperty, string vData)
	{
		string text = vData;
		if (text.Equals("0"))
		{
			return string.Empty;
		}
		return string.Format("+{0}", text);
	}

	/// <summary>
	/// Multiplies the current value by the vData factor, so "200" and "1.5" give "300". Unparseable
	/// inputs count as 0.
	/// </summary>
	private string CalculateProperty(string strCurrentUserProperty, string vData)
	{
		float num = ParseStringToFloat(vData);
		float num2 = ParseStringToFloat(strCurrentUserProperty);
		num2 *= num;
		return num2.ToString();
	}

	private float ParseStringToFloat(string vStr)
	{
		float result = 0f;
		try
		{
			result = float.Parse(vStr);
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogError("Parse Error!!!!" + ex.ToString());
		}
		return result;
	}

	/// <summary>
	/// For example, ("Idle", "42FF00") gives "[42FF00]Idle[-]".
	/// </summary>
	public void _baseFunction_SetLabelTextAndColor(ref UILabel vLab, string vData, string strColor = "42FF00")
	{
		vLab.text = string.Format("[{0}]{1}[-]", strColor, vData);
	}

	public string GetCurrentUserCarId()
	{
		return AppUserDataManager.curUserDataInfo().curCarModel.id;
	}

	/// <summary>
	/// Returns an empty string when the copilot is unbound or its carId is not found in the user's
	/// car list.
	/// </summary>
	public string GetCurrentCopilotBindingCarName(MyCopilotItemListModel vModel)
	{
		string result = string.Empty;
		if (isBindingCopilot(vModel))
		{
			string carId = vModel.carId;
			if (AppUserDataManager.curUserCarList().getCarModelById(carId) == null)
			{
				return result;
			}
			result = AppUserDataManager.curUserCarList().getCarModelById(carId).name;
		}
		return result;
	}

	/// <summary>
	/// Returns true only when type is exactly "toy"; a null or empty type returns false.
	/// </summary>
	public bool IsTypeEqualRandomAboutCopilot(ShopItemListModel vMode)
	{
		if (vMode.type == null || vMode.type == string.Empty)
		{
			return false;
		}
		bool result = false;
		if (vMode.type == "toy")
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Uses the same precedence as shop items: the gem amount when nonzero, otherwise the gold
	/// price.
	/// </summary>
	public string CheckToyInfoPrice(ShopToyInfoModel vModel)
	{
		return (vModel.gem != 0) ? vModel.gem.ToString() : vModel.price.ToString();
	}

	public void ReSetSpritePos(ref UISprite vSprite, Vector3 vec3)
	{
		vSprite.transform.localPosition = vec3;
	}

	/// <summary>
	/// When dropGem is non-empty and not "0", shows the gem icon with dropGem; otherwise shows the
	/// gold icon with dropPrice. In both cases the label is colored FED268, then the label and
	/// sprite are repositioned through BaseItem.DynamicPosForLabelAndSprite with 10 passed as the
	/// spacing argument.
	/// </summary>
	public void SetFireCopilotPriceAndSetPriceSprite(ref UISprite vSprite, ref UILabel vLabel, MyCopilotItemListModel vModel)
	{
		BaseItem baseItem = new BaseItem();
		if (!baseItem.IsObjectTypeNull(vModel) && !baseItem.IsObjectTypeNull(vModel.copilotInfo))
		{
			if (!string.IsNullOrEmpty(vModel.copilotInfo.dropGem) && !vModel.copilotInfo.dropGem.Equals("0"))
			{
				if (vSprite != null)
				{
					_baseFunction_SetSpriteName(ref vSprite, BonusPicSpriteGem);
				}
				if (vLabel != null)
				{
					_baseFunction_SetLabelTextAndColor(ref vLabel, vModel.copilotInfo.dropGem, "FED268");
				}
				baseItem.DynamicPosForLabelAndSprite(ref vLabel, ref vSprite, 10f);
			}
			else
			{
				if (vSprite != null)
				{
					_baseFunction_SetSpriteName(ref vSprite, BonusPicSpriteGold);
				}
				if (vLabel != null)
				{
					_baseFunction_SetLabelTextAndColor(ref vLabel, vModel.copilotInfo.dropPrice, "FED268");
				}
				baseItem.DynamicPosForLabelAndSprite(ref vLabel, ref vSprite, 10f);
			}
		}
	}
}
