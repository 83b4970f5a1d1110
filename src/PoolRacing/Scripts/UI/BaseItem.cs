/*
 * Shared helpers for PK arena UI items, built around CompititionMatchItemModel and the current
 * user from AppUserDataManager. Most helpers first work out which side of a match the current user
 * is on by comparing the creator's userId with the current id. They then read the other side or
 * their own side for scores, names, car sprites and copilot bonuses. CheckState turns a match into
 * a PKMatchSate value, and CheckStateAndSetTag turns that state into label text and medal sprites.
 * SetBonusValue makes signed amounts from the same match checks. Several widget helpers skip empty
 * sprite names or active states that haven't changed.
 */
using UnityEngine;

/*
 * PK 竞技场各个Item与模块的基类 (ArenaItem, MyChallengeItem, BetModule, BuyPropsModule, CarInfoModule, CarPkModule ...)
 * 也可以直接 new BaseItem() 来使用其中关于 CompititionMatchItemModel 的判断函数
 */
public class BaseItem : MonoBehaviour
{
	public CompititionMatchItemModel	Model;

	// -1 表示没有错误
	[HideInInspector]
	public int							ErrorCount = -1;

	public string						XMLPath_BestScore = "MenuSceneStr/BestScore";
	public string						XMLPath_Bonus = "MenuSceneStr/Bonus";
	public string						XMLPath_MyScore = "MenuSceneStr/MyScore";
	public string						XMLPath_TaScore = "MenuSceneStr/TaScore";
	public string						XMLPath_WinBonus = "MenuSceneStr/WinBonus";
	public string						XMLPath_LoseBonus = "MenuSceneStr/LoseBonus";

	/// <summary>
	/// GetSpriteNameAboutGoldOrGem returns BetModule_Gem and BetModule_Gold for bonus pictures, and
	/// CheckStateAndSetTag uses MedalWin and MedalFailure.
	/// </summary>
	public string						BetModule_Gold = "icon_coins_01";
	public string						BetModule_Gem = "icon_diamond_01";
	public string						MedalWin = "win_icon";
	public string						MedalFailure = "lose_icon";

	// CarPkModule_Result 里面车名后面改装等级图片的原始位置
	public Vector3						BackUpCarPkModuleSpriteAndLabelPos = Vector3.zero;

	// 改装等级 0~3 对应的图片
	private static readonly string[]	CarModifyLevelSpriteNames = { "icon_G_0", "icon_B_1", "icon_P_2", "icon_Y_3" };

	#region 设置控件
	public void _baseFunction_SetLabelText(ref UILabel vLab, string vData)
	{
		vLab.text = vData;
	}

	/// <summary>
	/// Appends to the existing text, so calling it twice repeats vData.
	/// </summary>
	public void _baseFunction_AddLabelText(ref UILabel vLab, string vData)
	{
		vLab.text = vLab.text + vData;
	}

	/// <summary>
	/// A null or empty name leaves the sprite unchanged. MakePixelPerfect runs only after a real
	/// change, and only when asked.
	/// </summary>
	public void _baseFunction_SetSpriteName(ref UISprite vSprite, string vData, bool isMakePixelPrefect = true)
	{
		if(vData != null && !vData.Equals(string.Empty))
		{
			vSprite.spriteName = vData;
			if(isMakePixelPrefect)
			{
				vSprite.MakePixelPerfect();
			}
		}
	}

	/// <summary>
	/// Does nothing when the chosen side or its car is missing. An out-of-range modify level gives
	/// an empty name, which also leaves the sprite as it is.
	/// </summary>
	public void _baseFunction_SetCarModifyLevel(ref UISprite vSprite, CompititionMatchItemModel vModel, bool isArena, bool isMakePixelPrefect)
	{
		// 竞技场显示发起者的车，我的挑战显示对手的车
		CompititionMatchItemUserInfoModel tmpInfo = isArena ? vModel.createInfo : this.GetOtherSideInfo(vModel);
		if(tmpInfo == null || tmpInfo.carInfo == null)
		{
			return;
		}
		this._baseFunction_SetSpriteName(ref vSprite, this.GetModifyLevelSpriteName(tmpInfo.carInfo), isMakePixelPrefect);
	}

	/// <summary>
	/// Calls SetActive only when the state differs, and ignores a null object.
	/// </summary>
	public void SetGameObjectActive(ref GameObject vObject, bool isActive)
	{
		if(vObject != null && vObject.activeSelf != isActive)
		{
			vObject.SetActive(isActive);
		}
	}

	// 把图片放在Label文字的后面
	public void DynamicPosForLabelAndSprite(ref UILabel label, ref UISprite sprite, float offset)
	{
		if(label == null || sprite == null)
		{
			return;
		}
		// New x = label x + label scale x × relativeSize x + offset, and y and z are kept. For
		// example, a label at 10 with scale 20 and relative width 3 gives 70, and offset 5 makes
		// it 75.
		float x = label.transform.localPosition.x + label.transform.localScale.x * label.relativeSize.x + offset;
		Vector3 pos = sprite.transform.localPosition;
		sprite.transform.localPosition = new Vector3(x, pos.y, pos.z);
	}

	public void DynamicPosForLabelAndSprite(ref UILabel label, ref UISprite sprite, Vector3 backUpPos, float offset)
	{
		if(sprite != null)
		{
			// Restores the saved position first, so y and z come from backUpPos even if the sprite
			// was moved.
			sprite.transform.localPosition = backUpPos;
		}
		this.DynamicPosForLabelAndSprite(ref label, ref sprite, offset);
	}

	public void Re_SetSpritePos(ref UISprite vSprite)
	{
		if(vSprite != null)
		{
			vSprite.transform.localPosition = this.BackUpCarPkModuleSpriteAndLabelPos;
		}
	}

	public string ReadXml4Dynamic(string xmlPath, string vData)
	{
		string tmpText = XMLTools.ReadItemText(xmlPath);
		// If the text is missing, vData is returned unformatted; otherwise vData fills the {0}
		// slot.
		return tmpText == null ? vData : string.Format(tmpText, vData);
	}

	public bool IsObjectTypeNull<T>(T obj)
	{
		// For a non-nullable value type T this is always false.
		return obj == null;
	}
	#endregion

	#region 当前用户
	public CarModel GetCurrentCarModel()
	{
		return AppUserDataManager.curUserDataInfo().curCarModel;
	}

	public string GetCurrentUserName()
	{
		return AppUserDataManager.curUserDataInfo().userModel.name;
	}

	public string GetCurrentUserModifyLevelSpriteName()
	{
		return this.GetModifyLevelSpriteName(this.GetCurrentCarModel());
	}

	private string GetCurrentID()
	{
		return AppUserDataManager.curUserId;
	}

	private bool IsCreateUserEqualCurrentUser(CompititionMatchItemModel vModel)
	{
		// A missing creator counts as not the current user, so the current user is then treated as
		// the joiner.
		return vModel.createInfo != null && vModel.createInfo.userId == this.GetCurrentID();
	}
	#endregion

	#region 比赛双方
	private CompititionMatchItemUserInfoModel GetMyInfo(CompititionMatchItemModel vModel)
	{
		// Sides are chosen by comparing the creator id only. If the current user is neither side,
		// joinInfo is taken as theirs.
		return this.IsCreateUserEqualCurrentUser(vModel) ? vModel.createInfo : vModel.joinInfo;
	}

	private CompititionMatchItemUserInfoModel GetOtherSideInfo(CompititionMatchItemModel vModel)
	{
		// Mirror of GetMyInfo: the creator is the other side unless the current user created the
		// match.
		return this.IsCreateUserEqualCurrentUser(vModel) ? vModel.joinInfo : vModel.createInfo;
	}

	// isCreateUser: true 判断发起者，false 判断参与者
	public bool isUserDataNull(CompititionMatchItemModel vModel, bool isCreateUser)
	{
		CompititionMatchItemUserInfoModel tmpInfo = isCreateUser ? vModel.createInfo : vModel.joinInfo;
		// An empty userId counts as no user, the same as a null info.
		return tmpInfo == null || string.IsNullOrEmpty(tmpInfo.userId);
	}

	public bool isOtherSideUserDataNull(CompititionMatchItemModel vModel)
	{
		// When the current user is the creator this checks the joiner; otherwise it checks the
		// creator.
		return this.isUserDataNull(vModel, !this.IsCreateUserEqualCurrentUser(vModel));
	}

	// 对手还没有成绩
	public bool isOtherSideUserScoreNull(CompititionMatchItemModel vModel)
	{
		CompititionMatchItemUserInfoModel tmpInfo = this.GetOtherSideInfo(vModel);
		// A score of zero or below counts as no score.
		return tmpInfo == null || tmpInfo.userScore <= 0;
	}

	public string GetOtherSideUserID(CompititionMatchItemModel vModel)
	{
		CompititionMatchItemUserInfoModel tmpInfo = this.GetOtherSideInfo(vModel);
		// Without other-side info, this falls back to the model's pkUserId.
		return tmpInfo != null ? tmpInfo.userId : vModel.pkUserId;
	}

	public string GetOtherSideName(CompititionMatchItemModel vModel)
	{
		CompititionMatchItemUserInfoModel tmpInfo = this.GetOtherSideInfo(vModel);
		// Uses the same fallback with pkUserName, and returns an empty string instead of null.
		return tmpInfo != null ? tmpInfo.userName : (vModel.pkUserName ?? string.Empty);
	}

	public string GetOtherSideCarPK(CompititionMatchItemModel vModel)
	{
		CompititionMatchItemUserInfoModel tmpInfo = this.GetOtherSideInfo(vModel);
		return (tmpInfo != null && tmpInfo.carInfo != null) ? tmpInfo.carInfo.pk : string.Empty;
	}

	public string GetMyGrades(CompititionMatchItemModel vModel)
	{
		return this.GetGrades(this.GetMyInfo(vModel));
	}

	public string GetTaGrades(CompititionMatchItemModel vModel)
	{
		return this.GetGrades(this.GetOtherSideInfo(vModel));
	}

	private string GetGrades(CompititionMatchItemUserInfoModel vInfo)
	{
		// Shows '--' for missing info or a score of 0 or below. For example, 0 gives '--' and 1520
		// gives '1520'.
		return (vInfo == null || vInfo.userScore <= 0) ? "--" : vInfo.userScore.ToString();
	}

	public PKMatchUserType GetPKMatchType(CompititionMatchItemModel vModel)
	{
		// type is a string code. Anything other than '0' to '3', including null, maps to Error.
		switch(vModel.type)
		{
		case "0":      return PKMatchUserType.DefaultUser;

		case "1":      return PKMatchUserType.GamePlayer;

		case "2":      return PKMatchUserType.WeiChat;

		case "3":      return PKMatchUserType.WeiChatFriends;

		default:       return PKMatchUserType.Error;
		}
	}
	#endregion

	#region 比赛状态
	// 服务器没有给的状态补上默认值
	public void ReSetModelState(ref CompititionMatchItemModel vModel)
	{
		// Missing fields get defaults: not finished, stat 0, no winner, and reward not yet
		// received ('N'). This way the later comparisons on these four fields meet real strings.
		if(vModel.finish == null)		vModel.finish = "0";
		if(vModel.stat == null)			vModel.stat = "0";
		if(vModel.winUserId == null)	vModel.winUserId = string.Empty;
		if(vModel.winnerReward == null)	vModel.winnerReward = "N";
	}

	public bool IsMatchEnd(CompititionMatchItemModel vModel)
	{
		// Only the exact string '1' means finished.
		return vModel.finish == "1";
	}

	public bool IsCurrentUserWin(CompititionMatchItemModel vModel)
	{
		// An empty winner id never counts as a win, even if the current id is also empty.
		return !string.IsNullOrEmpty(vModel.winUserId) && vModel.winUserId == this.GetCurrentID();
	}

	public bool IsCreateUserWin(CompititionMatchItemModel vModel)
	{
		return vModel.createInfo != null && !string.IsNullOrEmpty(vModel.winUserId) && vModel.winUserId == vModel.createInfo.userId;
	}

	// 赢家已经领取了奖励
	public bool IsWinUserReceiveAwards(CompititionMatchItemModel vModel)
	{
		return vModel.winnerReward == "Y";
	}

	public bool IsCurrentUserCanGetBonus(CompititionMatchItemModel vModel)
	{
		// True only for a finished match that the current user won and whose reward flag is not
		// 'Y'.
		return this.IsMatchEnd(vModel) && this.IsCurrentUserWin(vModel) && !this.IsWinUserReceiveAwards(vModel);
	}

	public bool IsMatchFinishAndNoPlayerJoin(CompititionMatchItemModel vModel)
	{
		// The match is finished with no joiner, meaning joinInfo is null or the joiner id is
		// empty.
		return this.IsMatchEnd(vModel) && this.isUserDataNull(vModel, false);
	}

	// 别人指定向我发起的复仇挑战
	public bool isRevengeMode(CompititionMatchItemModel vModel)
	{
		return vModel.type == "1" && !string.IsNullOrEmpty(vModel.pkUserId) && vModel.pkUserId == this.GetCurrentID();
	}

	public PKMatchSate CheckState(CompititionMatchItemModel vModel)
	{
		if(this.IsMatchFinishAndNoPlayerJoin(vModel))
		{
			return PKMatchSate.NoJoin;
		}
		if(this.IsMatchEnd(vModel))
		{
			return this.IsCurrentUserWin(vModel) ? PKMatchSate.Win : PKMatchSate.Lose;
		}
		if(!this.IsCreateUserEqualCurrentUser(vModel) && this.isUserDataNull(vModel, false))
		{
			return PKMatchSate.Challenge;
		}
		CompititionMatchItemUserInfoModel tmpInfo = this.GetMyInfo(vModel);
		if(tmpInfo != null && tmpInfo.stat == "1")
		{
			return PKMatchSate.Continue;
		}
		return PKMatchSate.Wait;
	}

	// 我的挑战里面的状态文字与输赢奖牌
	public void CheckStateAndSetTag(ref UILabel vLabel, ref UISprite vSprite, CompititionMatchItemModel vModel)
	{
		PKMatchSate tmpState = this.CheckState(vModel);
		string tmpPath;
		switch(tmpState)
		{
		case PKMatchSate.Win:		tmpPath = "MenuSceneStr/PKMatchWinTit";	break;
		case PKMatchSate.Lose:		tmpPath = "MenuSceneStr/PKMatchLoseTit";	break;
		case PKMatchSate.NoJoin:	tmpPath = "MenuSceneStr/NoJoinUser_AutoFinishTitle";	break;
		case PKMatchSate.Challenge:	tmpPath = "MenuSceneStr/Challenge";		break;
		// The Continue text differs depending on whether the current user created the match.
		case PKMatchSate.Continue:	tmpPath = this.IsCreateUserEqualCurrentUser(vModel) ? "MenuSceneStr/CreateContinue" : "MenuSceneStr/JoinContinue";	break;
		default:					tmpPath = "MenuSceneStr/Wait";				break;
		}
		this._baseFunction_SetLabelText(ref vLabel, XMLTools.ReadItemText(tmpPath));

		bool isEnd = tmpState == PKMatchSate.Win || tmpState == PKMatchSate.Lose;
		// The medal is shown only for Win or Lose, and SetActive is called only when the state
		// changes.
		if(vSprite.gameObject.activeSelf != isEnd)
		{
			vSprite.gameObject.SetActive(isEnd);
		}
		if(isEnd)
		{
			this._baseFunction_SetSpriteName(ref vSprite, tmpState == PKMatchSate.Win ? this.MedalWin : this.MedalFailure, true);
		}
	}

	// 剩余时间 clearLeaveTime(秒) 转成 时:分:秒
	public string ChangeTime(CompititionMatchItemModel vModel)
	{
		// Negative times clamp to 0. For example, 3725 s gives 3725/3600 = 1 h, 125/60 = 2 min and
		// 5 s, so '01:02:05'.
		int tmpTime = Mathf.Max(0, vModel.clearLeaveTime);
		return string.Format("{0:D2}:{1:D2}:{2:D2}", tmpTime / 3600, tmpTime % 3600 / 60, tmpTime % 60);
	}
	#endregion

	#region 金币与宝石
	private bool IsGem(CompititionMatchItemModel vModel)
	{
		// A match counts as gem-based if either the entry gem or the prize gem is non-zero;
		// otherwise the gold fields are used.
		return vModel.gem != 0 || vModel.prizeGem != 0;
	}

	// 入场费用
	public string _baseFunction_GetBonusValue(CompititionMatchItemModel vModel)
	{
		return (this.IsGem(vModel) ? vModel.gem : vModel.gold).ToString();
	}

	// 奖池
	public string _baseFunction_GetTotalValue(CompititionMatchItemModel vModel)
	{
		return (this.IsGem(vModel) ? vModel.prizeGem : vModel.prizeGold).ToString();
	}

	public string GetTypeString(CompititionMatchItemModel vModel)
	{
		return XMLTools.ReadItemText(this.IsGem(vModel) ? "MenuSceneStr/Gem" : "MenuSceneStr/Gold");
	}

	// isBonusPic: 奖励的图片, 否则是价格的图片
	public string GetSpriteNameAboutGoldOrGem(CompititionMatchItemModel vModel, bool isBonusPic)
	{
		if(isBonusPic)
		{
			return this.IsGem(vModel) ? this.BetModule_Gem : this.BetModule_Gold;
		}
		// Price pictures use fixed sprite names, unlike the bonus pictures, which come from
		// fields.
		return this.IsGem(vModel) ? "icon_diamond" : "shop_coin";
	}

	// 结束了：赢了显示 +奖池，输了显示 -入场费用，没有人加入显示退回的入场费用；没有结束显示奖池
	public void SetBonusValue(ref UILabel vLabel, CompititionMatchItemModel vModel)
	{
		// For example, with prize 200 and entry 100: a win shows '+200', a loss '-100', finished
		// with no joiner '100', and a match still running '200'.
		string tmpValue = this._baseFunction_GetTotalValue(vModel);
		if(this.IsMatchFinishAndNoPlayerJoin(vModel))
		{
			tmpValue = this._baseFunction_GetBonusValue(vModel);
		}
		else if(this.IsMatchEnd(vModel))
		{
			tmpValue = this.IsCurrentUserWin(vModel) ? "+" + tmpValue : "-" + this._baseFunction_GetBonusValue(vModel);
		}
		this._baseFunction_SetLabelText(ref vLabel, tmpValue);
	}
	#endregion

	#region 车与副驾驶
	private string GetModifyLevelSpriteName(CarModel vCar)
	{
		// Levels outside 0 to 3, or a null car, give an empty name, which
		// _baseFunction_SetSpriteName ignores.
		if(vCar == null || vCar.gaizhuangLevel < 0 || vCar.gaizhuangLevel >= CarModifyLevelSpriteNames.Length)
		{
			return string.Empty;
		}
		return CarModifyLevelSpriteNames[vCar.gaizhuangLevel];
	}

	public string GetCarModifyLevelSpriteName(CompititionMatchItemModel vModel)
	{
		// Without the flag, the creator's car is used.
		return this.GetCarModifyLevelSpriteName(vModel, false);
	}

	public string GetCarModifyLevelSpriteName(CompititionMatchItemModel vModel, bool isJoinUser)
	{
		CompititionMatchItemUserInfoModel tmpInfo = isJoinUser ? vModel.joinInfo : vModel.createInfo;
		return tmpInfo == null ? string.Empty : this.GetModifyLevelSpriteName(tmpInfo.carInfo);
	}

	public string GetUserModifyLevelSpriteName(CompititionMatchItemModel vModel)
	{
		// Same as the one-argument overload: it always uses the creator's car.
		return this.GetCarModifyLevelSpriteName(vModel, false);
	}

	public string GetUserAddingSpeed(CompititionMatchItemModel vModel, bool isCreateUser)
	{
		CopilotEffectCarPropertyModel tmpProperty = this.GetCopilotProperty(vModel, isCreateUser);
		return this.GetAddingString(tmpProperty == null ? null : tmpProperty.maxSpeed);
	}

	public string GetUserAddingAttack(CompititionMatchItemModel vModel, bool isCreateUser)
	{
		CopilotEffectCarPropertyModel tmpProperty = this.GetCopilotProperty(vModel, isCreateUser);
		return this.GetAddingString(tmpProperty == null ? null : tmpProperty.attack);
	}

	public string GetUserAddingHp(CompititionMatchItemModel vModel, bool isCreateUser)
	{
		CopilotEffectCarPropertyModel tmpProperty = this.GetCopilotProperty(vModel, isCreateUser);
		return this.GetAddingString(tmpProperty == null ? null : tmpProperty.hp);
	}

	public string GetUserAddingDefense(CompititionMatchItemModel vModel, bool isCreateUser)
	{
		CopilotEffectCarPropertyModel tmpProperty = this.GetCopilotProperty(vModel, isCreateUser);
		return this.GetAddingString(tmpProperty == null ? null : tmpProperty.defense);
	}

	/// <summary>
	/// Null, empty or '0' give an empty string. For example, '15' gives '+15'.
	/// </summary>
	private string GetAddingString(string vData)
	{
		if(string.IsNullOrEmpty(vData) || vData.Equals("0"))
		{
			return string.Empty;
		}
		return string.Format("+{0}", vData);
	}

	// isCreateUser: 发起者的副驾驶加成，否则是当前用户当前车的副驾驶加成
	private CopilotEffectCarPropertyModel GetCopilotProperty(CompititionMatchItemModel vModel, bool isCreateUser)
	{
		// For the non-creator side this ignores vModel and uses the current user's current car
		// with that user's copilot list.
		if(!isCreateUser)
		{
			CarModel tmpCar = this.GetCurrentCarModel();
			return tmpCar == null ? null : AppUserDataManager.curUserCopilotList().getCopilotPropertyByCarPk(tmpCar.id, tmpCar.pk);
		}
		if(vModel == null || vModel.createInfo == null || vModel.createInfo.copilotInfo == null || vModel.createInfo.copilotInfo.effect == null)
		{
			return null;
		}
		CopilotEffectModel tmpEffect = vModel.createInfo.copilotInfo.effect;
		string tmpCarPk = vModel.createInfo.carInfo == null ? null : vModel.createInfo.carInfo.pk;
		// Effect e2 applies only when its car list contains the creator's car pk. Otherwise e1's
		// properties are used, or null if there is no e1.
		if(tmpEffect.e2 != null && tmpEffect.e2.carPkList != null && tmpEffect.e2.carPkList.Contains(tmpCarPk))
		{
			return tmpEffect.e2.carProperty;
		}
		return tmpEffect.e1 == null ? null : tmpEffect.e1.carProperty;
	}
	#endregion
}
