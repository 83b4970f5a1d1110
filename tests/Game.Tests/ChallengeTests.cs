// Career missions, rally and PK challenges from the Menu up to the race.
// Each job ends where the Menu hands over to the Loading scene that loads "Game".
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the Menu from outside to check career missions, rally groups and PK challenges. Each test
/// enters the Menu and may first edit the fake server's JSON state (Device.Server.State). It then
/// clicks UI objects by path, waits frame by frame with Device.Until, and usually ends in
/// ToTheRace, which checks the Loading scene, its target and the chosen game mode. AddMatch appends
/// matches to the server's "matches" array, and the hall helpers open the PK hall only once the
/// Menu is at rest. Several tests put edited server values back in finally blocks, so a failed wait
/// still restores them.
/// </summary>
public class ChallengeTests
{
	/// <summary>
	/// Tests read this alert's mTitle and mContent children and dismiss or follow it with
	/// leftBtnOnClick.
	/// </summary>
	const string Alert = "UIController/UICheckingGrid/mAlert";
	/// <summary>
	/// Rows are appended as "spwanItem_" plus a zero-based index, so mission n sits at
	/// spwanItem_(n-1).
	/// </summary>
	const string Map = "UIController/MissionPanelCtrl/itemGrid/";
	const string Arena = "UIController/CompititionPanel/ArenaList/MainGrid";
	/// <summary>
	/// Ends with the row prefix, so callers add the index and child, as in Mine + "0/StateLabel".
	/// </summary>
	const string Mine = "UIController/CompititionPanel/MyChallengeList/MainGrid/spwanItem_";
	const string Center = "PKMessageCenter/";

	/// <summary>
	/// Re-read from the server's current state on every access, so an assignment through it edits
	/// what the server holds from then on.
	/// </summary>
	static JsonNode ServerUser { get { return Device.Server.State["player"]["userInfo"]; } }

	// Frames until the Menu hands over to the Loading scene that loads the race.
	static void ToTheRace(GameInfo.GameModeType mode)
	{
		// Waits for any scene but the Menu; the assert then fails plainly if that scene is not
		// Loading.
		Device.Until(() => Engine.CurrentSceneName != "Menu", "the Loading scene");
		Assert.Equal("Loading", Engine.CurrentSceneName);
		// Checks where the Loading scene is headed, not only that it was reached.
		Assert.Equal("Game", LoadingManager.getLoadSceneName());
		Assert.Equal(mode, GameInfo.curGameModeType);
	}

	/// <summary>
	/// The second argument only labels the wait, naming what never appeared.
	/// </summary>
	static void Shows(string path, string what) { Device.Until(() => Device.Shown(path), what); }

	// Go on a mission of the map, from its pre-race panel. A later one once the player has passed the one before
	// (on another device: the Menu learns it when the app comes back to the front).
	public static void GoOnMission(int mission = 1)
	{
		if (mission > 1)
		{
			// Marks the mission before the wanted one as passed, e.g. mission 3 sets "f_2".
			ServerUser["topFubenPk"] = "f_" + (mission - 1);
			// The pause and resume make the Menu refetch; the wait below holds until the client
			// model carries the new progress, so the map opens with that mission unlocked.
			Engine.ApplicationPause(true);
			Engine.ApplicationPause(false);
			Device.Until(() => AppUserDataManager.curUserDataInfo().userModel.topFubenPk == "f_" + (mission - 1), "the synced progress");
		}
		// Zero-based row: mission 1 is spwanItem_0.
		string row = Map + "spwanItem_" + (mission - 1);
		Touch.Click("UIController", "bsBtnOnClick");
		Shows(row + "/title", "the mission map");
		Touch.Click(row, "onItemClick");
		// Waits for the first prop row so the panel has its details before start is pressed; no
		// prop is chosen here.
		Shows("UIController/MissionBeginRaceCtrl/itemListGrid/spwanItem_0", "the pre-race panel");
		Touch.Click("UIController/MissionBeginRaceCtrl", "goRallyBtnOnClick");
	}

	// Go on the first rally group, from its ranking and pre-race panels.
	public static void GoOnTheFirstRally()
	{
		Touch.Click("UIController", "llBtnOnClick");
		Shows("UIController/RallyGroupCtrl/MainGrid/spwanItem_0/name", "the rally groups");
		Touch.Click("UIController/RallyGroupCtrl/MainGrid/spwanItem_0", "itemOnClick");
		Shows("UIController/RallyRecordCtrl/commentContent", "the group's note");
		// The same handler name on RallyRecordCtrl moves on to the pre-race panel, while on
		// RallyBeginRaceCtrl it starts the race.
		Touch.Click("UIController/RallyRecordCtrl", "goRallyBtnOnClick");
		Shows("UIController/RallyBeginRaceCtrl/carInfoCtrl/carName", "the pre-race panel");
		Touch.Click("UIController/RallyBeginRaceCtrl", "goRallyBtnOnClick");
	}

	// Join the open challenge of the PK hall that this rival created.
	public static void JoinTheChallengeOf(string creator)
	{
		// ArenaRow opens the hall itself, so the caller only needs to be in the Menu.
		Touch.Click(ArenaRow(creator), "OnItemClick");
		Shows(Center + "AcceptChallengePanel", "the accept panel");
		Touch.Click(Center + "AcceptChallengePanel", "OnStartButtonClick");
	}

	// A match in the server's state; "me" stands for the player of this device, any other name for a rival.
	static JsonObject AddMatch(string type, string creator, string createStat, string joiner = null, string joinStat = null, string finish = "0", string winner = "")
	{
		// The server's id for this device's player, substituted wherever "me" is passed.
		string me = (string)ServerUser["id"];
		// Builds one participant: "me" becomes the real id with the name "Racer", and any other
		// name serves as both id and name. A score is set only for stat "2": 900 for the winner,
		// 700 otherwise, e.g. Dan with stat "2" losing to "me" gets 700.
		string User(string id, string stat) => "{\"userId\":\"" + (id == "me" ? me : id) + "\",\"userName\":\"" + (id == "me" ? "Racer" : id) + "\",\"userScore\":" + (stat == "2" ? (id == winner ? 900 : 700) : 0)
			+ ",\"stat\":\"" + stat + "\",\"carInfo\":{\"id\":\"5001\",\"pk\":\"car_01\",\"name\":\"Mini\",\"property\":{\"maxSpeed\":120,\"attack\":100,\"hp\":300,\"defense\":10}}}";
		// The id is 900 plus the number of matches already held, e.g. 902 with two, so ids grow as
		// matches are added. The 100 stake and 180 prize are what later asserts read as "100
		// Gold", "Prize: 180", "+180" and "-100". A null joiner leaves out joinInfo, making an
		// open match.
		JsonObject m = JsonNode.Parse("{\"id\":" + (900 + Device.Server.State["matches"].AsArray().Count) + ",\"type\":\"" + type + "\",\"sendLinked\":\"0\",\"title\":\"铜牌场\",\"matchGroupId\":1,\"gold\":100,\"gem\":0,\"prizeGold\":180,\"prizeGem\":0,"
			+ "\"createInfo\":" + User(creator, createStat) + (joiner == null ? "" : ",\"joinInfo\":" + User(joiner, joinStat)) + ",\"winUserId\":\"" + (winner == "me" ? me : winner)
			+ "\",\"winnerReward\":\"N\",\"finish\":\"" + finish + "\",\"stat\":\"1\",\"clearLeaveTime\":3600}").AsObject();
		// The node added is the one returned, so tests can later read fields the server writes
		// into it, such as joinInfo or winnerReward.
		Device.Server.State["matches"].AsArray().Add(m);
		return m;
	}

	// The PK hall, opened once the Menu's panels slid away at start (it shows when its list came).
	static void Hall()
	{
		// The hall's panel must be hidden first; this is the Menu at rest, after its opening
		// slide.
		Device.Until(() => !Device.Shown("UIController/CompititionPanel"), "the Menu at rest");
		Touch.Click("UIController", "JingjiBtnOnClick");
		Shows("UIController/CompititionPanel", "the PK hall");
	}

	// The path of the arena row whose creator has that name.
	static string ArenaRow(string creator)
	{
		Hall();
		GameObject row = null;
		// Scans every object each frame for an active UserName label under the arena grid whose
		// text is the creator. The assignment inside the lambda keeps the match, and the first one
		// found wins.
		Device.Until(() => (row = Engine.AllObjects().FirstOrDefault(o => o.name == "UserName" && o.activeInHierarchy && Touch.PathOf(o).StartsWith(Arena) && Device.Text(Touch.PathOf(o)) == creator)) != null, "the arena row of " + creator);
		// The label's parent is the row itself, which takes OnItemClick and holds the Bonus label.
		return Touch.PathOf(row.transform.parent.gameObject);
	}

	/// <summary>
	/// Opens the hall's own-challenge tab and waits for its first row, so at least one of the
	/// player's matches must exist.
	/// </summary>
	static void MyChallenges()
	{
		Hall();
		Touch.Click("UIController/CompititionPanel/Tabs/MyChallengeTab");
		Shows(Mine + "0/StateLabel", "my challenges");
	}

	[Fact]
	public void AMissionFromTheMapBuysItsPropAndStartsTheRace()
	{
		Device.EnterMenu();
		Touch.Click("UIController", "bsBtnOnClick");
		// A title in the first row shows the map has been filled from the server.
		Device.Until(() => Device.Text(Map + "spwanItem_0/title") == "关卡1", "the mission map");
		Assert.True(Device.Shown(Map + "spwanItem_0/passedIcon"));   // a new player stands at the first mission
		Assert.True(Device.Shown(Map + "spwanItem_1/lockIcon"));
		Touch.Click(Map + "spwanItem_0", "onItemClick");
		Device.Until(() => Device.Text("UIController/MissionBeginRaceCtrl/note") == "新手教学", "the pre-race panel");
		// The count reads 3 before any purchase.
		Device.Until(() => Device.Text("UIController/MissionBeginRaceCtrl/itemListGrid/spwanItem_0/count") == "3", "the shield prop and its count");
		// Chooses the shield; it is paid for when the race starts.
		Touch.Click("UIController/MissionBeginRaceCtrl/itemListGrid/spwanItem_0", "itemOnClick");
		Touch.Click("UIController/MissionBeginRaceCtrl", "goRallyBtnOnClick");
		ToTheRace(GameInfo.GameModeType.Fuben);
		// Stamina goes from 10 to 9 for the mission.
		Assert.Equal(9, (int)ServerUser["tili"]);
		// 5600 less the shield's 100.
		Assert.Equal(5500, (int)ServerUser["gold"]);
		// The server's shield count rises from 3 to 4.
		Assert.Equal(4, (int)Device.Server.State["player"]["props"][0]["num"]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AMissionWhosePropPurchaseIsRefusedCanBeStartedAgain()
	{
		Device.EnterMenu();
		Touch.Click("UIController", "bsBtnOnClick");
		Shows(Map + "spwanItem_0/title", "the mission map");
		Touch.Click(Map + "spwanItem_0", "onItemClick");
		Device.Until(() => Device.Text("UIController/MissionBeginRaceCtrl/itemListGrid/spwanItem_0/count") == "3", "the shield prop");
		Touch.Click("UIController/MissionBeginRaceCtrl/itemListGrid/spwanItem_0", "itemOnClick");
		ServerUser["gold"] = 0;   // spent on another device
		Touch.Click("UIController/MissionBeginRaceCtrl", "goRallyBtnOnClick");
		Device.Until(() => Device.Text(Alert + "/mTitle") == XMLTools.ReadItemText("MenuSceneStr/AlertMsgNoGoldTit"), "the no-gold alert");
		// Gold is put back before the retry, so the second start can succeed.
		ServerUser["gold"] = 5600;
		Touch.Click(Alert, "leftBtnOnClick");
		Shows("UIController/ShopPanelCrtl", "the gold shop");
		// Closing the shop leaves the pre-race panel open for a second start.
		Touch.Click("UIController/ShopPanelCrtl", "cancelBtnOnClick");
		Touch.Click("UIController/MissionBeginRaceCtrl", "goRallyBtnOnClick");
		ToTheRace(GameInfo.GameModeType.Fuben);
		// Only one 100 charge went through, so the refused purchase cost nothing.
		Assert.Equal(5500, (int)ServerUser["gold"]);
	}

	[Fact]
	public void AMissionAboveThePlayersLevelIsRefusedWithoutAsking()
	{
		// The first entry of the first list is mission 1.
		JsonNode first = Device.Server.State["fuben"]["list"][0]["sons"][0];
		first["needUserLevel"] = 7;   // the new player is level 6
		try
		{
			Device.EnterMenu();
			GoOnMission();
			// The refusal comes from the client without a server call, as the unchanged stamina
			// below confirms.
			Device.Until(() => Device.Text(Alert + "/mTitle") == XMLTools.ReadItemText("MenuSceneStr/FubenUserLevelNotMatchTitTips"), "the level refusal");
			Assert.Equal(string.Format(XMLTools.ReadItemText("MenuSceneStr/FubenUserLevelNotMatchTips"), 7, "关卡1"), Device.Text(Alert + "/mContent"));
			Assert.Equal(10, (int)ServerUser["tili"]);   // fubenDetail not asked: it takes the stamina
		}
		finally { first["needUserLevel"] = 1; }
	}

	[Fact]
	public void TooLittleStaminaForAMissionOpensTheStaminaShop()
	{
		Device.EnterMenu();
		// Set after entering, so the client still holds its earlier stamina when the mission is
		// chosen.
		ServerUser["tili"] = 0;   // spent on another device
		GoOnMission();
		Device.Until(() => Device.Text(Alert + "/mTitle") == XMLTools.ReadItemText("MenuSceneStr/AlertMsgNoTiliTit"), "the no-stamina alert");
		Touch.Click(Alert, "leftBtnOnClick");
		Shows("UIController/ShopPanelCrtl", "the stamina shop");
		// Still in the Menu: no race was started.
		Assert.Equal("Menu", Engine.CurrentSceneName);
	}

	[Fact]
	public void ARallyGroupShowsItsNoteAndRankingThenStartsTheRace()
	{
		Device.EnterMenu();
		Touch.Click("UIController", "llBtnOnClick");
		Device.Until(() => Device.Text("UIController/RallyGroupCtrl/MainGrid/spwanItem_0/name") == "新手赛", "the rally groups");
		Assert.False(Device.Shown("UIController/RallyGroupCtrl/MainGrid/spwanItem_1"));   // the Thunder cup needs a car the player lacks
		Touch.Click("UIController/RallyGroupCtrl/MainGrid/spwanItem_0", "itemOnClick");
		Device.Until(() => Device.Text("UIController/RallyRecordCtrl/commentContent").Trim() == "所有车辆均可参加，按最高分排名", "the group's note");
		// Shows the group's ranking, which the server fills with a rival named "Rival".
		Touch.Click("UIController/RallyRecordCtrl", "recordBtnOnClick");
		Device.Until(() => Device.Text("UIController/RallyRecordCtrl/MainGrid/spwanItem_0/nameLabel") == "Rival", "the ranking");
		Touch.Click("UIController/RallyRecordCtrl", "goRallyBtnOnClick");
		Device.Until(() => Device.Text("UIController/RallyBeginRaceCtrl/carInfoCtrl/carName") == "Mini", "the pre-race panel with the car");
		Shows("UIController/RallyBeginRaceCtrl/itemListGrid/spwanItem_1", "the props");
		// Chooses the second prop, which is paid for at start.
		Touch.Click("UIController/RallyBeginRaceCtrl/itemListGrid/spwanItem_1", "itemOnClick");
		Touch.Click("UIController/RallyBeginRaceCtrl", "goRallyBtnOnClick");
		ToTheRace(GameInfo.GameModeType.Race);
		Assert.Equal("1", AppGameDataManager.getGameDataModel().curRallyModeRallyGroupId);
		// 5600 less 150 for that prop gives 5450.
		Assert.Equal(5450, (int)ServerUser["gold"]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NoRallyGroupForThePlayersLevelShowsAnEmptyList()
	{
		JsonNode open = Device.Server.State["rallyGroups"][0];
		open["showUserLevelMin"] = 7;   // the new player is level 6; the other cup needs a car the player lacks
		try
		{
			Device.EnterMenu();
			Touch.Click("UIController", "llBtnOnClick");
			// Waits until no alert is shown, then checks that no group row is shown.
			Device.Until(() => !Device.Shown(Alert), "the rally groups");
			Assert.False(Device.Shown("UIController/RallyGroupCtrl/MainGrid/spwanItem_0"));
			Assert.Empty(Engine.Exceptions);
		}
		finally { open["showUserLevelMin"] = 1; }
	}

	[Fact]
	public void ACarCupWithNoRankingYetSaysSoAndRefusesAPlayerWithoutTheCar()
	{
		// Both nodes are kept so finally can put them back.
		JsonNode cup = Device.Server.State["rallyGroups"][1], ranks = Device.Server.State["rallyRanks"]["2"];
		cup["showNeedCarPkList"] = new JsonArray();   // shown to all, entered with a Thunder only
		// Group "2" gets an empty ranking.
		Device.Server.State["rallyRanks"]["2"] = new JsonArray();
		try
		{
			Device.EnterMenu();
			Touch.Click("UIController", "llBtnOnClick");
			Device.Until(() => Device.Text("UIController/RallyGroupCtrl/MainGrid/spwanItem_1/name") == "雷霆杯", "the Thunder cup");
			Touch.Click("UIController/RallyGroupCtrl/MainGrid/spwanItem_1", "itemOnClick");
			Shows("UIController/RallyRecordCtrl/commentContent", "the cup's note");
			Touch.Click("UIController/RallyRecordCtrl", "recordBtnOnClick");
			Device.Until(() => Device.Shown("UIController/RallyRecordCtrl/noRecordMsg"), "the empty ranking");
			Assert.Equal("No records yet.", Device.Text("UIController/RallyRecordCtrl/noRecordMsg"));
			Touch.Click("UIController/RallyRecordCtrl", "goRallyBtnOnClick");
			Device.Until(() => Device.Text(Alert + "/mContent") == XMLTools.ReadItemText("MenuSceneStr/canNotInThisRallyGroupNotMatchCarTip"), "the car refusal");
			// The refusal keeps the player from reaching the pre-race panel.
			Assert.False(Device.Shown("UIController/RallyBeginRaceCtrl"));
		}
		finally
		{
			// Restores the car list the cup had before.
			cup["showNeedCarPkList"] = new JsonArray("car_02");
			Device.Server.State["rallyRanks"]["2"] = ranks;
		}
	}

	[Fact]
	public void JoiningAChallengeOfThePKHallStartsTheRace()
	{
		Device.EnterMenu();
		// An open match of type "0" from Ace, who has finished, with nobody joined yet.
		JsonObject m = AddMatch("0", "Ace", "2");
		string row = ArenaRow("Ace");
		Assert.Equal("Prize: 180", Device.Text(row + "/Bonus"));
		Touch.Click(row, "OnItemClick");
		Device.Until(() => Device.Text(Center + "AcceptChallengePanel/CarPkModuleObject/UserName") == "Ace", "the accept panel");
		Assert.Equal("Racer", Device.Text(Center + "AcceptChallengePanel/CarPkModuleObject/JoinUserName"));
		// The stake of 100 comes from AddMatch.
		Assert.Equal("100 Gold", Device.Text(Center + "AcceptChallengePanel/ScoreModuleObject/IntoGamePriceLabel"));
		Touch.Click(Center + "AcceptChallengePanel", "OnStartButtonClick");
		ToTheRace(GameInfo.GameModeType.Compitition);
		// The server wrote the player in as joiner of the same node.
		Assert.Equal(ServerUser["id"].ToString(), m["joinInfo"]["userId"].ToString());
		Assert.Equal(5500, (int)ServerUser["gold"]);
		// "Y" marks the player as the joiner rather than the creator.
		Assert.Equal("Y", GameInfo.curCompititionModeIsJoinUser);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void JoiningWithoutTheStakeOpensTheGoldShop()
	{
		Device.EnterMenu();
		AddMatch("0", "Bob", "2");
		// 50 is below the 100 stake.
		ServerUser["gold"] = 50;
		Touch.Click(ArenaRow("Bob"), "OnItemClick");
		Shows(Center + "AcceptChallengePanel", "the accept panel");
		Touch.Click(Center + "AcceptChallengePanel", "OnStartButtonClick");
		Device.Until(() => Device.Text(Alert + "/mTitle") == XMLTools.ReadItemText("MenuSceneStr/AlertMsgNoGoldTit"), "the no-gold alert");
		Touch.Click(Alert, "leftBtnOnClick");
		Shows("UIController/ShopPanelCrtl", "the gold shop");
		Assert.Equal("Menu", Engine.CurrentSceneName);
	}

	[Fact]
	public void AWorldChallengeTakesTheChosenBetAndStartsTheRace()
	{
		Device.Server.State["difficulty"]["weChatCompititionModule"] = "N";   // the server keeps WeChat matches off
		// The flag is read while entering, so it is restored right after.
		try { Device.EnterMenu(); }
		finally { Device.Server.State["difficulty"]["weChatCompititionModule"] = "Y"; }
		Hall();
		Assert.False(Device.Shown("UIController/CompititionPanel/WeChatChallengeButton"));
		Touch.Click("UIController/CompititionPanel/WorldChallengeButton");
		// Waits for the tier at index 1, then picks it.
		Device.Until(() => Device.Text(Center + "CreateChallengeMatchPanel/betModule/Grid/1BetItem/Text") == "银牌场", "the bet tiers");
		Touch.Click(Center + "CreateChallengeMatchPanel/betModule/Grid/1BetItem");
		// The picked tier's 500 gold ticket.
		Assert.Equal("500 Gold", Device.Text(Center + "CreateChallengeMatchPanel/betModule/TitleTickets"));
		Shows(Center + "CreateChallengeMatchPanel/BuyPropsModule/Grid/0PropsItem", "the props");
		Touch.Click(Center + "CreateChallengeMatchPanel/BuyPropsModule/Grid/0PropsItem");   // bought at once
		// Bought on the click: the count goes from 3 to 4.
		Device.Until(() => Device.Text(Center + "CreateChallengeMatchPanel/BuyPropsModule/Grid/0PropsItem/number") == "4", "the bought shield");
		Touch.Click(Center + "CreateChallengeMatchPanel", "OnStartButtonClick");
		ToTheRace(GameInfo.GameModeType.Compitition);
		// The newest match is the one the server created for this start.
		JsonNode m = Device.Server.State["matches"].AsArray().Last();
		Assert.Equal(ServerUser["id"].ToString(), m["createInfo"]["userId"].ToString());
		Assert.Equal("0", (string)m["type"]);
		// 5600 less 100 for the shield and 500 for the bet.
		Assert.Equal(5600 - 100 - 500, (int)ServerUser["gold"]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APropPurchaseTheServerRefusedCanBeMadeAgain()
	{
		Device.EnterMenu();
		Hall();
		Touch.Click("UIController/CompititionPanel/WorldChallengeButton");
		string shield = Center + "CreateChallengeMatchPanel/BuyPropsModule/Grid/0PropsItem";
		Shows(shield, "the props");
		// Kept so the item can be put back at the same place.
		JsonArray shop = Device.Server.State["shop"]["props"].AsArray();
		JsonNode withdrawn = shop[0];
		shop.RemoveAt(0);   // taken out of the shop since the list came
		try
		{
			Touch.Click(shield);
			Device.Until(() => Device.Text(Alert + "/mContent") == "商品不存在", "the refusal");
		}
		finally { shop.Insert(0, withdrawn); }
		Touch.Click(Alert, "leftBtnOnClick");
		Touch.Click(shield);
		// The second click buys the item, taking the count from 3 to 4.
		Device.Until(() => Device.Text(shield + "/number") == "4", "the shield bought");
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AWeChatChallengeIsSharedAndItsLinkSentBeforeTheRace()
	{
		Device.EnterMenu();
		Hall();
		Touch.Click("UIController/CompititionPanel/WeChatChallengeButton");
		Shows(Center + "CreateChallengeMatchPanel/betModule/Grid/0BetItem", "the bet tiers");
		// Starts with the default tier, without picking one.
		Touch.Click(Center + "CreateChallengeMatchPanel", "OnStartButtonClick");
		ToTheRace(GameInfo.GameModeType.Compitition);
		JsonNode m = Device.Server.State["matches"].AsArray().Last();
		// Type "2" is what this test checks for a WeChat match.
		Assert.Equal("2", (string)m["type"]);
		// The native delegate received this match's id with the one-friend flag, and the server
		// marked the link as sent.
		Assert.Equal(m["id"].ToString(), GameDelegateNative.lastPKMatchId);
		Assert.True(GameDelegateNative.lastPKToOneFriend);
		Assert.Equal("1", (string)m["sendLinked"]);
	}

	[Fact]
	public void MyChallengesWaitForTheRivalOrContinueAnUnfinishedMatch()
	{
		Device.EnterMenu();
		// Open match by the player, who has not finished (stat "1").
		JsonObject open = AddMatch("0", "me", "1");
		// Type "1" match: the player finished, while the joiner Cat has not.
		AddMatch("1", "me", "2", "Cat", "1");
		MyChallenges();
		// Row 0 is the match where the player has not finished; row 1 is the one waiting on Cat.
		Assert.Equal("In progress", Device.Text(Mine + "0/StateLabel"));
		Assert.Equal("Waiting", Device.Text(Mine + "1/StateLabel"));
		Assert.Equal("Cat", Device.Text(Mine + "1/Name"));
		Touch.Click(Mine + "1", "OnItemClick");
		Device.Until(() => Device.Text(Center + "WaitDialog/NoteLabelTitle") == XMLTools.ReadItemText("MenuSceneStr/WaitUserMatchTitle"), "the waiting dialog");
		Assert.StartsWith("Waiting for your rival to finish the match. Time left: ", Device.Text(Center + "WaitDialog/NoteLabel"));
		Touch.Click(Center + "WaitDialog", "OnButtonClick");
		// Row 0 is the player's own unfinished race, offered to continue.
		Touch.Click(Mine + "0", "OnItemClick");
		Shows(Center + "ContinueDialog/ContinueMatchButtonMessage", "the not-finished dialog");
		Touch.Click(Center + "ContinueDialog/ContinueMatchButtonMessage");
		ToTheRace(GameInfo.GameModeType.Compitition);
		// The race resumes the same match id.
		Assert.Equal(open["id"].ToString(), AppGameDataManager.getGameDataModel().curCompititionModeMatchId.ToString());
		// "N": the player races as creator.
		Assert.Equal("N", GameInfo.curCompititionModeIsJoinUser);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheNotFinishedAndNotCollectedFiltersShowTheirMatches()
	{
		Device.EnterMenu();
		// Only an unfinished match exists, so the not-collected filter starts out empty.
		AddMatch("0", "me", "1");
		MyChallenges();
		Touch.Click("UIController/CompititionPanel/NotGetGoldButton");
		Device.Until(() => !Device.Shown(Mine + "0") && Device.Text("UIController/CompititionPanel/NoThingLable") == "You have no challenges yet.", "the empty not-collected list");
		AddMatch("0", "me", "2", "Dan", "2", "1", "me");   // won, the prize not taken
		Touch.Click("UIController/CompititionPanel/NotFinishButton");
		Device.Until(() => Device.Text(Mine + "0/StateLabel") == "In progress", "the not-finished list");
		// The not-finished filter shows only the first match.
		Assert.False(Device.Shown(Mine + "1"));
		Touch.Click("UIController/CompititionPanel/NotGetGoldButton");
		Device.Until(() => Device.Text(Mine + "0/StateLabel") == "Win", "the not-collected list");
		// The not-collected filter shows only the won match.
		Assert.False(Device.Shown(Mine + "1"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MyResultsPayAWinMarkAnUnjoinedMatchReadAndRevengeALoss()
	{
		Device.ServerDown(() => { });   // a fresh server: its first player has a match that ended with nobody joining
		Device.EnterMenu();
		// Won by the player against Dan, with its prize still uncollected.
		JsonObject won = AddMatch("0", "me", "2", "Dan", "2", "1", "me");
		// Eve created it, the player joined and Eve won: a loss.
		AddMatch("0", "Eve", "2", "me", "2", "1", "Eve");
		MyChallenges();
		// Row 0 is the fresh server's match that nobody joined; rows 1 and 2 are the win and the
		// loss.
		Assert.Equal(XMLTools.ReadItemText("MenuSceneStr/NoJoinUser_AutoFinishTitle"), Device.Text(Mine + "0/StateLabel"));   // not lost: the stake comes back
		// The stake of 100 comes back, shown without a sign.
		Assert.Equal("100", Device.Text(Mine + "0/Bonus"));
		Assert.Equal("Win", Device.Text(Mine + "1/StateLabel"));
		Assert.Equal("+180", Device.Text(Mine + "1/Bonus"));
		// The loss shows the 100 stake lost.
		Assert.Equal("-100", Device.Text(Mine + "2/Bonus"));
		Touch.Click(Mine + "1", "OnItemClick");
		Shows(Center + "ViewChallengeResultsPanel/ResultsButtonModule/GetBonus", "the Get Bonus button");
		Assert.Equal("Dan", Device.Text(Center + "ViewChallengeResultsPanel/CarPkModule_Result/JoinUserName"));
		Touch.Click(Center + "ViewChallengeResultsPanel/ResultsButtonModule", "OnGetBonusButtonClick");
		// The server marks the prize taken, and the button goes away.
		Device.Until(() => (string)won["winnerReward"] == "Y" && !Device.Shown(Center + "ViewChallengeResultsPanel/ResultsButtonModule/GetBonus"), "the prize taken");
		// 5600 plus the 180 prize, which the top counter must then show as 5780.
		Assert.Equal(5600 + 180, (int)ServerUser["gold"]);
		Device.Until(() => Device.Text("UIController/TopUserInfoPanel/userGold/label") == "5780", "the gold counter");

		Touch.Click(Mine + "0", "OnItemClick");
		Device.Until(() => Device.Text(Center + "AutoFinishDialog/NoteLabelTitle") == XMLTools.ReadItemText("MenuSceneStr/NoJoinUser_AutoFinishTitle"), "the no-one-joined dialog");
		// This match has no prize to collect.
		Assert.False(Device.Shown(Center + "AutoFinishDialog/GetBonusObject"));
		Touch.Click(Center + "AutoFinishDialog", "OnEnterButtonClick");
		// Entering marks the result read on the server.
		Device.Until(() => (string)ServerUser["hasNewPkMatch"] == "N" && !Device.Shown(Alert), "the result marked read");
		Assert.False(Device.Shown(Center + "AutoFinishDialog"));

		Touch.Click(Mine + "2", "OnItemClick");
		Shows(Center + "ViewChallengeResultsPanel/ResultsButtonModule/ReChallenge", "the Rematch button");
		// A rematch makes a new match of type "1" against Eve, with the player as creator.
		Touch.Click(Center + "ViewChallengeResultsPanel/ResultsButtonModule", "OnReChallengeButtonClick");
		ToTheRace(GameInfo.GameModeType.Compitition);
		JsonNode m = Device.Server.State["matches"].AsArray().Last();
		Assert.Equal("1", (string)m["type"]);
		Assert.Equal("Eve", (string)m["pkUserId"]);
		Assert.Equal(ServerUser["id"].ToString(), m["createInfo"]["userId"].ToString());
	}

	[Fact]
	public void AWeChatLinkOrAPKBackFromTheGameOpensItsMatchButNotOneBetweenOthers()
	{
		Device.EnterMenu();
		// A linked WeChat match open for joining, a finished match between two others, and an open
		// match of the player's own.
		JsonObject open = AddMatch("2", "Fay", "2"), others = AddMatch("0", "Fay", "2", "Gus", "2", "1", "Gus"), mine = AddMatch("0", "me", "2");
		// The native delegate hands over the linked match's id as a string.
		Touch.Native("UnityGameDelegate", "OnAcceptChallenge", open["id"].ToString());
		Device.Until(() => Device.Text(Center + "AcceptChallengePanel/CarPkModuleObject/UserName") == "Fay", "the accept panel of the linked match");
		Touch.Click(Center + "AcceptChallengePanel", "OnCanCelButtonClick");
		Touch.Native("UnityGameDelegate", "OnAcceptChallenge", others["id"].ToString());
		// A match between two others cannot be joined.
		Device.Until(() => Device.Text(Alert + "/mContent") == XMLTools.ReadItemText("MenuSceneStr/PKMatchCanNotInTip"), "the can-not-join alert");
		// what the Game scene leaves when the creator's race result was sent (MyGame.cs), then back to the Menu
		GameInfo.curCompititionPlayResultModel = MyModel.modelWithJsonString<CompititionMatchItemModel>(mine.ToJsonString());
		AutoFade.LoadLevel(1, 0.5f, 1, Color.black);
		// Back in the Menu, the left result opens the waiting-for-challengers dialog.
		Device.Until(() => Device.Text(Center + "WaitDialog/NoteLabelTitle") == XMLTools.ReadItemText("MenuSceneStr/WaitChallengeTitle"), "the waiting-for-challengers dialog");
		Assert.StartsWith("Waiting for someone to take the challenge. Time left: ", Device.Text(Center + "WaitDialog/NoteLabel"));
		// The Menu clears the result once it has been shown.
		Assert.Null(GameInfo.curCompititionPlayResultModel);
	}
}
