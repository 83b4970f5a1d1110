/*
 * Holds global static settings and state shared across the game. These include the current mode
 * and dungeon level, sound switches, scoring and difficulty values the server can set, lane
 * geometry and the weighted tables for paving the road. It also has helpers for converting between
 * lanes and x positions, making weighted random picks, adding up scores and converting units.
 * Nothing is per instance, so a value that one scene writes stays in place for the next.
 */
using System;
using UnityEngine;

//游戏的全局设置和状态
public class GameInfo {

	public enum GameModeType {
		Normal,
		Race,		//排位赛 (rally)
		Fuben,		//副本
		Compitition,	//PK 比赛
	}

	//路上的物品, 车, 特效的类型 (关卡文件里的 "type" 是这里的序号)
	public enum GoodsType {
		/// <summary>
		/// None is 0, and CargoController treats it as no reward. Members are matched by position
		/// with level file numbers, so inserting or reordering a member shifts the number of every
		/// later one.
		/// </summary>
		None,
		//金币, 道具
		MyGold,
		goldBar,
		MyHighSpeedItem,
		oil,
		Magnet,
		Unbeatable,
		ProtectShield,
		JumpBorad,
		bulletBox,
		healBox,
		giftBox,
		Tool_diamond,
		Tool_onAir_diamond,
		Tool_onTrackCentrl_diamond,
		ItemStartboots,
		ItemAddgasoline,
		box_Equipment,
		giftbox_Equipment,
		pumpkin_Errand,
		watermelon_Errand,
		TeachCheck_Shoot,
		Speed_line,
		//障碍
		WoodBox,
		roadblock,
		roadStone,
		car,
		bus,
		truck,
		van,
		//AI 车
		AI_car,
		AI_van,
		AI_bus,
		AI_truck,
		AI_car_van,
		AI_car_jumptrack,
		AI_jeep,
		AI_police,
		AI_taxi,
		AI_trailer,
		AI_ScrapCar_Trailer,
		TurnTrack_car,
		TurnTrack_van,
		TurnTrackNear_car,
		Throw_van,
		Static_AICar_big_green,
		Static_AICar_big_red,
		Static_AICar_small_green,
		Static_AICar_small_red,
		Static_AICar_jump,
		AICar_trailLight,
		//废车
		ScrapCar_AE86,
		ScrapCar_GOL,
		ScrapCar_SUV,
		ScrapCar_VW_VAN,
		ScrapCar_infiniti,
		ScrapCar_maserati,
		ScrapCar_minicooper,
		ScrapCar_pickup,
		ScrapCar_porsche,
		ScrapCar_smart,
		//关卡文件里按类别铺的类型
		TypePave_AICar_green,
		TypePave_AICar_big_green,
		TypePave_AICar_small_green,
		TypePave_AICar_red,
		TypePave_AICar_big_red,
		TypePave_AICar_small_red,
		TypePave_AICar_turnTrack,
		TypePave_AICar_turnTrackNear,
		TypePave_AICar_throwGoods,
		TypePave_AICar_jump,
		TypePave_Tool_more_gold,
		TypePave_Tool_little_gold,
		TypePave_Tool_more_onAir_gold,
		TypePave_Tool_little_onAir_gold,
		//特效, 碎片
		AddScore_Effect,
		CarThrowOff_Effect,
		/// <summary>
		/// HTExplosion returns its object to the pool under this key.
		/// </summary>
		Explosion_Effect,
		HitFire_Effect,
		Pow_Effect,
		PowGift_Effect,
		PowHealBox_Effect,
		Rocket_Effect,
		BoxParts_ThrowOff,
		PumpkinParts_ThrowOff,
		TankParts_ThrowOff,
		WatermelonParts_ThrowOff,
		//教学检查点: 左右变道, 加速 (射击的是 TeachCheck_Shoot)
		TeachCheck_TurnLeft,
		TeachCheck_TurnRight,
		TeachCheck_SpeedUp,
	}

	/// <summary>
	/// MagnetController pulls only items whose type is Gold or goldBar.
	/// </summary>
	public enum MyItemType {
		Gold,
		goldBar,
		diamond,
		HighSpeeder,
		Magnet,
		Unbeatable,
		ProtectShield,
		JumpBorad,
		bulletBox,
		healBox,
		giftBox,
		car_obstacle,
		Box_throwGoods,
		Pumpkin_throwGoods,
		Tank_throwGoods,
		Watermelon_throwGoods,
	}

	//副本教学提示
	public enum FubenTeach_Type {
		None,
		TurnTip_Left,
		TurnTip_Right,
		TurnLeft_SuccessHitTip,
		TurnLeft_FailHitTip,
		TurnRight_SuccessHitTip,
		TurnRight_FailHitTip,
		AddSpeedTip,
		ShootRocketTip,
		BrakeTip,
		DangeTip,
		HealthTip,
		JumpTip,
	}

	//------------------ 当前状态 ------------------
	public static GameModeType curGameModeType = GameModeType.Normal;
	public static int curFubenLevel = 1;
	/// <summary>
	/// When true, CargoController drops no reward for knocked-off cargo.
	/// </summary>
	public static bool IsTeachLevelCurFuben = false;
	public static FubenTeach_Type curFubenTeachType = FubenTeach_Type.None;
	public static UserInfoModel curGameUserInfo;
	public static CompititionMatchItemModel curCompititionPlayResultModel;
	public static string curCompititionModeIsJoinUser = "N";
	public static string curUserIsFinishTask = string.Empty;
	public static string curUserIsFirstPay = "0";
	public static bool curIsOpenWeChatCompititionModule = false;
	//手动关闭微信比赛模块: false 时微信比赛按钮和分享按钮都不显示
	public static bool ManualCloseWeChatCompititionModule = true;
	public static DateTime curOnGameCheckUserDateTime;
	public static float curOnGameDoCheckUserTimeStamp = 0;
	public static float menuLoadShopCarListTime = 0;
	public static float menuSetYouliangTime = 0;

	//声音
	public static bool isOpenGameBackSound = true;
	public static bool isOpenGameSoundOutSideBackGroundSound = true;
	public static float gameBackgroudAudioVolume = 1f;
	public static int currentPlaySoundCount = 0;

	//------------------ 服务器下发 (getDifficultyRate) ------------------
	public static int difficultyRate = 1;
	/// <summary>
	/// getDisScore multiplies distance by this; with the default 1, a distance of 250 scores 250.
	/// </summary>
	public static int disSingleScore = 1;
	/// <summary>
	/// getCoinScore multiplies coins by this; 12 coins score 120.
	/// </summary>
	public static int coinSingleScore = 10;
	public static int carSingleScore = 50;
	public static float raceLevelTime = 60f;
	public static float raceAddModulus = 1.2f;
	public static float raceSpeed = 60f;
	public static int[] userUseContinueAddOilItemNeedGemNo = {5, 10, 20};
	public static int[] userUseContinueHealItemNeedGemNo = {5, 10, 20};
	/// <summary>
	/// With the defaults the weights add up to 100, so no gift is picked 40% of the time and each
	/// of the other four is picked 30, 10, 10 or 10% of the time.
	/// </summary>
	public static float[] giftProportion = {40, 30, 10, 10, 10};	//与 arrGiftList 一一对应

	//------------------ 赛道 ------------------
	public static int trackWidth = 3;
	/// <summary>
	/// From -1 through 1 there are three lanes, at x = -3, 0 and 3 with trackWidth 3.
	/// getTrackIndexFromPos clamps to this range, and RandomGetOtherTrack counts lanes from it.
	/// </summary>
	public static int startTranckIndex = -1;
	public static int endTranckIndex = 1;
	public static float addHighWhenStartFly = 0.5f;

	//------------------ 铺路 ------------------
	public static float[] scenesLevelLength = {1000f, 3000f, 6000f};	//Environment/LevelSituationInfo/Level_1..3
	public static float addRaceDifficultLen = 1000f;
	public static int addRaceDifficultProportion = 1;
	public static int curLevelChangePaveMethodByCheckPointCount = 3;
	public static int passCheckPointAddScoreCoefficient = 10;
	public static float paveItemsDistance = 150f;
	public static float paveScrapCarDistance = 800f;
	public static float getUnbeatableEveyTimePaveSpecialSceneLen = 200f;
	/// <summary>
	/// Paired by position with paveItemProportion. GetRandomNumByProportion uses only the shorter
	/// length, so an entry with no weight is never picked; here goldBar gets 20 of 100.
	/// </summary>
	public static GoodsType[] arrPaveItemList = {
		GoodsType.goldBar, GoodsType.bulletBox, GoodsType.giftBox, GoodsType.healBox,
		GoodsType.Magnet, GoodsType.MyHighSpeedItem, GoodsType.Unbeatable,
	};
	public static float[] paveItemProportion = {20, 10, 15, 15, 15, 15, 10};
	public static GoodsType[] arrPaveAICarList = {GoodsType.AI_car, GoodsType.AI_van, GoodsType.AI_bus, GoodsType.AI_truck};
	/// <summary>
	/// Example pick: the total is 100; if r is 55, r is not below 40, so 40 is subtracted; the
	/// remaining 15 is below 30, so index 1, AI_van, is returned.
	/// </summary>
	public static float[] paveAICarProportion = {40, 30, 15, 15};
	public static GoodsType[] arrGiftList = {GoodsType.None, GoodsType.goldBar, GoodsType.healBox, GoodsType.Magnet, GoodsType.MyHighSpeedItem};
	/// <summary>
	/// Each name matches a ScrapCar_* member of GoodsType.
	/// </summary>
	public static string[] allScrapCarList = {
		"ScrapCar_AE86", "ScrapCar_GOL", "ScrapCar_SUV", "ScrapCar_VW_VAN", "ScrapCar_infiniti",
		"ScrapCar_maserati", "ScrapCar_minicooper", "ScrapCar_pickup", "ScrapCar_porsche", "ScrapCar_smart",
	};
	/// <summary>
	/// Stays null until some code assigns it.
	/// </summary>
	public static string[] arrCurLevelCanPaveScrapCar;
	public static float carFacadeMoveAddSpeedLow = 5f;
	public static float carFacadeMoveAddSpeedHeigh = 10f;
	public static float carFacadeMoveSpeedMax = 12f;
	public static float carOppositeMoveAddSpeedLow = 3f;
	public static float carOppositeMoveAddSpeedHeigh = 8f;
	public static float carOppositeMoveSpeedMin = 4f;

	//------------------ 车和道具 ------------------
	public static float[] allLevelAddSpeedCoefficient = {1.2f, 1.4f, 1.6f};
	public static float[] allComboLevelAddSpeedCoefficient = {1.05f, 1.1f, 1.15f, 1.2f};
	public static float[] allLevelUseGasCoefficient = {1f, 1.5f, 2f, 2.5f};
	/// <summary>
	/// In the units the conversion helpers use, 30 mph is about 13.41 m/s.
	/// </summary>
	public static float minSpeedWhenAddSpeed = 30f;	//英里/小时
	public static float K_CarFastDecelerateFactor = 20f;
	public static float K_CarSlowDecelerateFactor = 5f;
	public static float unbeatableTime = 5f;
	public static float sprintTime = 3f;
	public static float magentTime = 8f;
	public static float hitComboHoldTime = 3f;
	public static float healAddLifeProportion = 0.3f;
	public static int goldBarExchangeCoinProportion = 10;
	public static int startPlayerRocketNumber = 3;

	//------------------ 计算 ------------------
	public static int getTrackIndexFromPos(float posX)
	{
		// Divides by the lane width, rounds, then clamps. For example, x = 4 gives 1.33, which
		// rounds to lane 1, and x = -7 gives -2.33, which rounds to -2 and is clamped to -1.
		int index = Mathf.RoundToInt(posX / trackWidth);
		return Mathf.Clamp(index, startTranckIndex, endTranckIndex);
	}

	public static float getPosWithTrackIndex(int index)
	{
		// The reverse of getTrackIndexFromPos: lane -1 gives x = -3.
		return index * trackWidth;
	}

	//随机取另一条车道 (序号从 0 开始)
	public static int RandomGetOtherTrack(int index)
	{
		// Picks from count - 1 values and skips index, so the result never equals index. With 3
		// lanes and index 1, Range(0, 2) gives 0 or 1, and 1 becomes 2, so the result is 0 or 2.
		int count = endTranckIndex - startTranckIndex + 1;
		int other = UnityEngine.Random.Range(0, count - 1);
		if (other >= index)
			other++;
		return other;
	}

	//按比例随机, 返回 list 的序号
	public static int GetRandomNumByProportion(GoodsType[] list, float[] proportion)
	{
		// Only the first min(list, proportion) pairs take part; both arrays empty gives count 0
		// and a return of 0.
		int count = Mathf.Min(list.Length, proportion.Length);
		float total = 0;
		for (int i = 0; i < count; i++)
			total += proportion[i];
		// The float Range includes total. An r equal to total runs past every weight, and that
		// case is handled after the loop.
		float r = UnityEngine.Random.Range(0f, total);
		for (int i = 0; i < count; i++) {
			if (r < proportion[i])
				return i;
			r -= proportion[i];
		}
		// A roll equal to the total lands on the last index.
		return count > 0 ? count - 1 : 0;
	}

	public static int getDisScore(int dis)
	{
		return dis * disSingleScore;
	}

	public static int getCoinScore(int goldCount)
	{
		return goldCount * coinSingleScore;
	}

	public static int getTotalScore(int disScore, int coinScore, int hitScore, int checkPointScore)
	{
		// A plain sum of the four parts, with no extra weighting.
		return disScore + coinScore + hitScore + checkPointScore;
	}

	public static float Convert_Miles_Per_Hour_To_Meters_Per_Second(float mph)
	{
		// One mph is 0.44704 m/s, so 60 mph gives about 26.82 m/s; the next method divides by the
		// same factor.
		return mph * 0.44704f;
	}

	public static float Convert_Meters_Per_Second_To_Miles_Per_Hour(float mps)
	{
		return mps / 0.44704f;
	}

	public static float Convert_Meter_To_Miles(float meter)
	{
		// One mile is 1609.344 m, so 3000 m is about 1.86 miles.
		return meter / 1609.344f;
	}
}
