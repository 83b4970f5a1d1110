/*
 * Holds the game's server endpoint addresses as static strings, each built once at type
 * initialization by appending a fixed path to one shared base address. The base comes from the
 * APP_API_HEAD environment variable, or from a built-in default when that variable is not set.
 * Callers read these fields to choose the endpoint for a request; nothing in this class sends
 * requests itself.
 */
using UnityEngine;

static class AppConst{
	/// <summary>
	/// This must stay declared above every URL field. Static initializers run in textual order, so
	/// a URL field placed before it would see null and hold only its bare path. The fallback after
	/// ?? applies only when GetEnvironmentVariable returns null.
	/// </summary>
	private static readonly string AppConst_Api_head = System.Environment.GetEnvironmentVariable("APP_API_HEAD") ?? "http://carapi.racegame.example/index.php";

    /// <summary>
    /// These three are plain mutable statics with no readonly guard, so any code may reassign them.
    /// None of the URL fields below is built from them.
    /// </summary>
    public static string api_channel = "mm";
    public static string api_version = "1.0";
    public static string api_m = string.Empty;
	
	/// <summary>
	/// The URL fields are mutable but computed once, so changing the base later would not update
	/// them. Each field holds its own concatenated string. These /api/fuben paths cover the list,
	/// the detail and result submission.
	/// </summary>
	public static string apiUrlGetFubenList	= AppConst_Api_head + "/api/fuben/fubenList";
	public static string apiUrlGetFubenDetail = AppConst_Api_head + "/api/fuben/fubenDetail";
	public static string apiUrlSendFubenPlayResult = AppConst_Api_head + "/api/fuben/sendPlayResult";
	
	/// <summary>
	/// Shop car listing and purchase; the other shop endpoints are grouped further down.
	/// </summary>
	public static string apiUrlGetShopCarList = AppConst_Api_head + "/api/shop/carList";
	public static string apiUrlBuyShopCar = AppConst_Api_head + "/api/shop/carBuy";
	
	/// <summary>
	/// User account endpoints, all under /api/user.
	/// </summary>
	public static string apiUrlCheckUser = AppConst_Api_head + "/api/user/checkUser";
	public static string apiUrlsetUserInfo = AppConst_Api_head + "/api/user/setUserInfo";
	public static string apiUrlgetUserCarList = AppConst_Api_head + "/api/user/carList";
	public static string apiUrlupdateUserCar = AppConst_Api_head + "/api/user/updateUserCar";
	
	/// <summary>
	/// Rally endpoints. apiUrlEnterRally points at rallyDetail, so its field name and its path
	/// differ.
	/// </summary>
	public static string apiUrlGetRallyList = AppConst_Api_head + "/api/rally/rallyList";
	public static string apiUrlGetRallyGroupList = AppConst_Api_head + "/api/rally/rallyGroupList";
	public static string apiUrlSendPlayRallyResult = AppConst_Api_head + "/api/rally/sendPlayResult";
	public static string apiUrlEnterRally = AppConst_Api_head + "/api/rally/rallyDetail";
	public static string apiUrlBuyRallyTicket = AppConst_Api_head + "/api/rally/buyRallyTicket";
	/// <summary>
	/// These car upgrade fields sit in the rally group but use /api/user paths, except
	/// getCarUpLevelInfo, which is under /api/game.
	/// </summary>
	public static string apiUrlUpdateUserCarProperty = AppConst_Api_head + "/api/user/updateUserCarProperty";
	public static string apiUrlUpdateUserCarLevel = AppConst_Api_head + "/api/user/updateUserCarLevel";
	public static string apiUrlUpdateUserCarGaizhuangLevel = AppConst_Api_head + "/api/user/updateUserCarGaizhuangLevel";
	public static string apiUrlGetCarUpLevelInfo = AppConst_Api_head + "/api/game/getCarUpLevelInfo";
	public static string apiUrlGetDifficultyRate = AppConst_Api_head + "/api/user/getDifficultyRate";
	
	public static string apiUrlChangeCurCar = AppConst_Api_head + "/api/user/changeCurCar";
	/// <summary>
	/// Both item fields use /api/prop paths despite the Rally in their names.
	/// </summary>
	public static string apiUrlGetRallyItemList = AppConst_Api_head + "/api/prop/myItemList";
	public static string apiUrlBuyRallyDaoJu = AppConst_Api_head + "/api/prop/buyProp";
	
	
	/// <summary>
	/// PK match endpoints, all under /api/pk_match: listing, creating, joining, reporting results
	/// and claiming rewards.
	/// </summary>
	public static string apiUrlGetPKMatchDetail = AppConst_Api_head + "/api/pk_match/matchDetail";
	public static string apiUrlGetPKMatchList = AppConst_Api_head + "/api/pk_match/matchList";
	public static string apiUrlGetMyCreatePKMatchList = AppConst_Api_head + "/api/pk_match/myCreateMatchList";
	public static string apiUrlGetMyNotFinishPKMatchList = AppConst_Api_head + "/api/pk_match/myNotFinishMatchList";
	/// <summary>
	/// The field name says Gold, but the path segment is myNotGetGoodsMatchList.
	/// </summary>
	public static string apiUrlGetMyNotGetGoldPKMatchList = AppConst_Api_head + "/api/pk_match/myNotGetGoodsMatchList";
	public static string apiUrlGetPKGroupList = AppConst_Api_head + "/api/pk_match/groupList";
	public static string apiUrlCreatePKMatch = AppConst_Api_head + "/api/pk_match/createMatch";
	public static string apiUrlJoinPKMatch = AppConst_Api_head + "/api/pk_match/joinMatch";
	public static string apiUrlSendPKMatchResult = AppConst_Api_head + "/api/pk_match/sendPlayResult";
	public static string apiUrlGetMyAllPKMatchList = AppConst_Api_head + "/api/pk_match/myAllMatchList";
	public static string apiUrlGetPKMatchReward = AppConst_Api_head + "/api/pk_match/getReward";
	public static string apiUrlGetOnePKMatchInfo = AppConst_Api_head + "/api/pk_match/matchInfo";
	public static string apiUrlOnePKMatchSendLink = AppConst_Api_head + "/api/pk_match/sendLink";
	
	
	/// <summary>
	/// Shop catalogues and purchases. Item endpoints use /api/prop, while gem, tili and gold use
	/// /api/shop.
	/// </summary>
	public static string apiUrlGetShopGemList = AppConst_Api_head + "/api/shop/gemList";
	public static string apiUrlGetShopTiliList = AppConst_Api_head + "/api/shop/fullTiliList";
	public static string apiUrlGetShopPropList = AppConst_Api_head + "/api/prop/shopItemList";
	public static string apiUrlGetShopGoldList = AppConst_Api_head + "/api/shop/goldList";
	public static string apiUrlBuyShopItem = AppConst_Api_head + "/api/prop/shopItemBuy";
	public static string apiUrlBuyShopGem = AppConst_Api_head + "/api/shop/gemBuy";
	public static string apiUrlBuyShopTili = AppConst_Api_head + "/api/shop/fullTiliBuy";
	public static string apiUrlBuyShopGold = AppConst_Api_head + "/api/shop/goldBuy";
	
	public static string apiUrlBatchBuyShopItem = AppConst_Api_head + "/api/prop/shopItemBatchBuy";
	
	public static string apiUrlSynUserInfo = AppConst_Api_head + "/api/user/synUserInfo";
	
	
	/// <summary>
	/// Copilot endpoints live under /api/copilot, except apiUrlBuyRandomCopilot, which points at
	/// /api/shop/doToy.
	/// </summary>
	public static string apiUrlGetShopCopilotList = AppConst_Api_head + "/api/copilot/shopItemList";
	public static string apiUrlGetMyCopilotList = AppConst_Api_head + "/api/copilot/myItemList";
	public static string apiUrlBuyShopCopilot = AppConst_Api_head + "/api/copilot/shopItemBuy";
	public static string apiUrlChangeCurCopilot = AppConst_Api_head + "/api/copilot/changeCopilotForCar";
	public static string apiUrlBuyRandomCopilot = AppConst_Api_head + "/api/shop/doToy";
	
	/// <summary>
	/// Car parts inventory, the list of cars that can be built, and building a car.
	/// </summary>
	public static string apiUrlGetMyCarPartsList = AppConst_Api_head + "/api/carparts/myItemList";
	public static string apiUrlGetMyCarPartsShopList = AppConst_Api_head + "/api/carparts/canBuildCarList";
	public static string apiUrlBuildMyCar = AppConst_Api_head + "/api/carparts/buildCar";
	/// <summary>
	/// A mixed group: task list and reward under /api/user_task, two PK calls under /api/pk_match,
	/// and an announcement list under /api/gonggao.
	/// </summary>
	public static string apiUrlGetTaskList = AppConst_Api_head + "/api/user_task/myTaskList";
	public static string apiUrlGetReward = AppConst_Api_head + "/api/user_task/getReward";
	public static string apiUrlPkRejected = AppConst_Api_head + "/api/pk_match/cancelPkUser";
	public static string apiUrlAnnouncement = AppConst_Api_head + "/api/gonggao/gonggaoList";
	public static string apiUrlSetPkInfomationRead = AppConst_Api_head + "/api/pk_match/jiesuanMatch";
	
	public static string apiUrlFireCopilot = AppConst_Api_head + "/api/copilot/dropItem";
	
	public static string apiUrlResetUserCarLevel = AppConst_Api_head + "/api/user/resetUserCarLevel";
	
	public static string apiUrlGetNoRewardPrizeList = AppConst_Api_head + "/api/user/getNoRewardPrizeList";
	public static string apiUrlDoRewardPrize = AppConst_Api_head + "/api/user/rewardPrizes";
	
	public static string apiUrlGetUserResList = AppConst_Api_head + "/api/user/userResList";
	
	/// <summary>
	/// Registration and login, both under /api/user.
	/// </summary>
	public static string apiUrlUserRegist = AppConst_Api_head + "/api/user/userRegister";
	public static string apiUrlUserLogin = AppConst_Api_head + "/api/user/userLogin";
	
	/// <summary>
	/// Oil and HP refills exist twice, once for rally and once for PK, and differ only in the path
	/// segment.
	/// </summary>
	public static string apiUrlRallyFillOillByGem = AppConst_Api_head + "/api/rally/fillOillByGem";
	public static string apiUrlRallyFillHpByGem = AppConst_Api_head + "/api/rally/fillHPByGem";
	
	public static string apiUrlPkFillOillByGem = AppConst_Api_head + "/api/pk_match/fillOillByGem";
	public static string apiUrlPkFillHpByGem = AppConst_Api_head + "/api/pk_match/fillHPByGem";
	
	public static string apiUrlGetRewardFirstPay = AppConst_Api_head + "/api/user/rewardFirstPay";
	
	public static string apiUrlGetPayOrderNumber = AppConst_Api_head + "/api/shop/getPayOrderNumber";



}
