// Game scene jobs, run as the Player joins them, against the game server stand-in:
// each race is entered from the Menu as ChallengeTests enters it (mission map, rally, PK hall).
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// UI ends in a slash and is joined straight to child names, while Result and Continue are full
	/// panel paths that get "/" plus a child name appended; Map also ends in a slash for its item
	/// names.
	/// </summary>
	const string UI = "GameUI/", Result = "GameUI/Body/Center/ResultPanel", Continue = "GameUI/Top/UserContinuePanel";
	const string Map = "UIController/MissionPanelCtrl/itemGrid/";

	/// <summary>
	/// Player is read through MyGame.m_Game on every use, so after a restart builds a new MyGame it
	/// follows the new race and not the old one.
	/// </summary>
	static MyPlayer Player => MyGame.m_Game.mPlayer;

	// The Menu's part: a mission (the second one, past the tutorial, unless named), the first rally group or the
	// rival's open PK challenge, then Loading -> Game.
	static void Enter(GameInfo.GameModeType mode, int mission = 2)
	{
		// The Menu is entered first because every ChallengeTests helper below starts from it.
		Device.EnterMenu();
		// Fuben goes to the numbered mission and Race to the first rally; any other mode, such as
		// Compitition, joins the open challenge of "Rival", and mission is then ignored.
		if (mode == GameInfo.GameModeType.Fuben) ChallengeTests.GoOnMission(mission);
		else if (mode == GameInfo.GameModeType.Race) ChallengeTests.GoOnTheFirstRally();
		else ChallengeTests.JoinTheChallengeOf("Rival");
		// Only the scene load is awaited here, so on return the count-down may still be running
		// and input is not yet open.
		Device.Until(() => Engine.CurrentSceneName == "Game", "the Game scene");
	}

	static void Start(GameInfo.GameModeType mode, int mission = 2)
	{
		Enter(mode, mission);
		// Start returns only once the count-down has ended, with 300 as the bound given to
		// RunUntil.
		Assert.True(Engine.RunUntil(MyGame.isGameRunning, 300), "the count-down ends");
		// Without this message drags do not steer: the first test drags before sending it and the
		// car stays in its lane.
		Player.SendMessage("OpenInputCheck");   // the start animation's event, as the engine sends it
	}

	// A collision of the player's car, as the engine reports it.
	static void Hit(GameObject target)
	{
		// The player's own GameObject is the first side of the collision, so the target's handlers
		// see the player's car.
		Touch.Collide(Player.gameObject, target);
	}

	static GameObject Paved(string tag, GameInfo.GoodsType type = GameInfo.GoodsType.None)
	{
		// GoodsType.None matches any object with the tag; otherwise Has returns null for objects
		// without MyGoodsProperty, and the ?. comparison is false for them; First throws if
		// nothing matches.
		return Engine.AllObjects().First(o => o.activeInHierarchy && o.tag == tag && (type == GameInfo.GoodsType.None || Touch.Has<MyGoodsProperty>(o)?.goodsType == type));
	}

	static void Drag(float x, float y)
	{
		Touch.Drag(new Vector2(x, y));
	}

	/// <summary>
	/// Looks up the prop by its pk in the client's current rally item list, so usedNum and num are
	/// the client's counts, not the server's.
	/// </summary>
	static UserPropListItemModel Prop(string pk) { return AppUserDataManager.curUserRallyItemList().getItemByPk(pk); }

	/// <summary>
	/// Reads the gem count from the server's JSON state, casting the JsonNode to int, for comparing
	/// before and after a paid refill.
	/// </summary>
	static int ServerGem => (int)Device.Server.State["player"]["userInfo"]["gem"];

	[Fact]
	public void TheRoadIsBuiltTheCountDownRunsAndTheCarDrivesScoresAndLosesHealthInACrash()
	{
		Enter(GameInfo.GameModeType.Fuben);
		// Enter alone is enough for the road: at least two active road pieces exist before the
		// count-down ends.
		Assert.True(Engine.AllObjects().Count(o => o.activeInHierarchy && o.GetComponent<RoadProperty>() != null) >= 2);
		Engine.RunFor(1);
		// One second in, the game is still in state 1 rather than running.
		Assert.Equal(1, MyGame.myGameState);
		Assert.True(Engine.RunUntil(MyGame.isGameRunning, 300));
		Assert.Equal("OT_CN_GO", Touch.Find(UI + "CountDown/num").GetComponent<UISprite>().spriteName);
		float z = Player.getCarRealRacePosZ();
		Engine.RunFor(1);
		// In one second of running the car must gain more than 10 on z.
		Assert.True(Player.getCarRealRacePosZ() > z + 10);

		Drag(-100, 0);
		Engine.RunFor(1);
		// X stays above -1 because input is still closed; after OpenInputCheck the same left drag
		// takes it below -2.
		Assert.True(Player.getCarRealRacePosX() > -1);   // no steering before the start animation opens the input
		Player.SendMessage("OpenInputCheck");
		Drag(-100, 0);
		Engine.RunFor(1);
		Assert.True(Player.getCarRealRacePosX() < -2);
		Drag(0, 100);
		// An upward drag switches on high speed at once, with no frame run in between.
		Assert.True(Player.getIsHighSpeedUsing());

		Hit(Paved("MyItems", GameInfo.GoodsType.MyGold));
		Engine.RunFor(0.1f);
		// One gold item gives score 10 and gold 1, the same pair the result panel shows in the
		// oil-out test.
		Assert.Equal("10", Device.Text(UI + "Score"));
		Assert.Equal("1", Device.Text(UI + "Gold"));
		float hp = Player.mHealth.Health;
		// An AI car more than 10 ahead on z is picked so the hit counts as head-on.
		Hit(Engine.AllObjects().First(o => o.activeInHierarchy && o.tag == "AICar" && o.transform.position.z > Player.transform.position.z + 10));   // head-on
		Assert.True(Player.mHealth.Health < hp);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AFiredRocketFliesDownTheRoad()
	{
		Start(GameInfo.GameModeType.Fuben);
		// A tap fires a rocket; 0.4 seconds are run so the rocket object exists before it is
		// looked up.
		FingerGestures.Tap(new Vector2(480, 100));
		Engine.RunFor(0.4f);
		Transform rocket = Engine.AllObjects().First(o => o.activeInHierarchy && Touch.Has<RocketMove>(o) != null).transform;
		Vector3 start = rocket.position;
		Engine.RunFor(0.3f);
		Assert.True(rocket.position.z > start.z + 5);
		// y must match to two decimal places, so the rocket flies level while z grows by more than
		// 5 in 0.3 seconds.
		Assert.Equal(start.y, rocket.position.y, 2);
	}

	// The speed-line effect shows its lines one after another until each is shown, and a single line loops too.
	[Fact]
	public void SpeedLinesShowEachOfTheirLinesInTurn()
	{
		// No scene is loaded; the effect is built by hand from new GameObjects.
		Device.Install();
		foreach (int count in new[] { 1, 3 })
		{
			GameObject[] lines = Enumerable.Range(0, count).Select(i => new GameObject("line" + i)).ToArray();
			foreach (GameObject line in lines) { line.AddComponent<Renderer>(); line.SetActive(false); }
			GameObject effect = new GameObject("speedLines");
			// The effect stays inactive until allObejct is set, so SpaceMove cannot start on an
			// empty array when it is enabled.
			effect.SetActive(false);
			SpaceMove move = effect.AddComponent<SpaceMove>();
			move.allObejct = lines;
			effect.SetActive(true);
			// Waits one spaceTime per line plus 0.1 of margin: with 3 lines that is 3 * spaceTime
			// + 0.1.
			Engine.RunFor(move.spaceTime * count + 0.1f);
			Assert.All(lines, line => Assert.True(line.activeSelf));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ACareerRaceEndsWhenTheOilRunsOutSendsTheResultAndShowsTheReward()
	{
		Start(GameInfo.GameModeType.Fuben);
		// The client gold is read before the item is hit, so both later checks expect exactly one
		// more.
		int gold = AppUserDataManager.curUserDataInfo().userModel.gold;
		Hit(Paved("MyItems", GameInfo.GoodsType.MyGold));
		Assert.True(Engine.RunUntil(MyGame.isGameEnding, 30 * 30));
		Device.Until(() => Device.Shown(Result), "the result panel");
		Engine.RunFor(2);
		Assert.Equal("1", Device.Text(Result + "/Gold"));
		Assert.Equal("10", Device.Text(Result + "/Score"));
		// The reward is checked twice: in the server state and in the client model updated from
		// the reply.
		Assert.Equal(gold + 1, (int)Device.Server.State["player"]["userInfo"]["gold"]);
		Assert.Equal(gold + 1, AppUserDataManager.curUserDataInfo().userModel.gold);
		// Fuben results hide the share button; the share test uses a rally race.
		Assert.False(Device.Shown(Result + "/ShareButton"));
		Touch.Click(Result + "/BackButton");
		Device.Until(() => Engine.CurrentSceneName == "Menu", "the Menu");
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ACareerRaceWonAtTheEndPointSendsTheWinAndUnlocksTheNextMission()
	{
		Start(GameInfo.GameModeType.Fuben, 1);
		// Sent to the scene object, so the race is won without driving to the end point.
		MyGame.m_Game.mScene.SendMessage("PassFuBenEndPoint");   // the end point's trigger, as the engine calls it
		Assert.True(MyGame.isWinGame());
		Device.Until(() => Device.Shown(Result), "the result panel");
		// The win records "f_1" as topFubenPk on the server.
		Assert.Equal("f_1", (string)Device.Server.State["player"]["userInfo"]["topFubenPk"]);
		Touch.Click(Result + "/BackButton");
		// A non-empty teaching tip is waited for as the sign that the Menu is idle again.
		Device.Until(() => Engine.CurrentSceneName == "Menu" && !string.IsNullOrEmpty(Device.Text("UIController/TeachTips1/msg")), "the idle Menu with its next teaching tip");
		GameObject menu = ((UIController)Object.FindObjectOfType(typeof(UIController))).gameObject;   // Touch.Find("UIController") may answer a placeholder child of that name
		// The menu object is passed as the message argument, as a button click would pass it.
		menu.SendMessage("bsBtnOnClick", menu);
		Device.Until(() => Device.Shown(Map + "spwanItem_1/title"), "the mission map");
		// After the win, the first item on the map shows no lock icon and the second still shows
		// one.
		Assert.False(Device.Shown(Map + "spwanItem_1/lockIcon"));
		Assert.True(Device.Shown(Map + "spwanItem_2/lockIcon"));
	}

	[Fact]
	public void StartItemsAreOfferedAfterTheCountDownAndPropsOrGemsBuyMoreOil()
	{
		// Enter, not Start: the start items are offered once the count-down ends, so the panel is
		// awaited instead.
		Enter(GameInfo.GameModeType.Race);
		Device.Until(() => Device.Shown(UI + "UserItems"), "the start items");
		Touch.Click(UI + "UserItems/LeftItem");
		Touch.Click(UI + "UserItems/RightItem");
		Assert.True(Player.mBodyEffect.IsUnbeatable());
		Assert.True(Player.mBodyEffect.IsProtectShield());
		// Each start item clicked adds one to its prop's usedNum.
		Assert.Equal(1, Prop("itemStartboots").usedNum);
		Assert.Equal(1, Prop("itemShiled").usedNum);

		Assert.True(Engine.RunUntil(() => Device.Shown(Continue), 30 * 30), "the oil runs out");
		Touch.Click(Continue + "/Item");
		// The first refill is paid with a gasoline prop rather than gems.
		Assert.Equal(1, Prop("itemAddgasoline").usedNum);
		Engine.RunFor(1);
		Assert.True(MyGame.isGameRunning() && Player.mCar.IsHaveOil());

		Assert.True(Engine.RunUntil(() => Device.Shown(Continue), 30 * 30), "the oil runs out again");
		// The second refill asks for a count of "2", which is then paid in gems.
		Assert.Equal("2", Device.Text(Continue + "/needGemOrItemCount"));
		string fill = AppConst.apiUrlRallyFillOillByGem;
		// The rally gem-refill URL is pointed at the PK one, so the reply's mcode does not match
		// and the refill is refused.
		AppConst.apiUrlRallyFillOillByGem = AppConst.apiUrlPkFillOillByGem;   // a reply whose mcode is for another refill
		Touch.Click(Continue + "/Item");
		Device.Until(() => Device.Shown(UI + "Body/mAlert/mContent"), "the refusal");
		Assert.StartsWith("mcode error", Device.Text(UI + "Body/mAlert/mContent"));
		Assert.False(Player.mCar.IsHaveOil());
		// The URL is restored before the alert's left button is pressed, so the retry goes to the
		// rally refill and succeeds.
		AppConst.apiUrlRallyFillOillByGem = fill;
		int gem = ServerGem;
		Touch.Click(UI + "Body/mAlert", "leftBtnOnClick");
		Device.Until(() => !Device.Shown(Continue), "the gem refill");
		// The server's gem count drops by exactly the 2 shown on the panel.
		Assert.Equal(gem - 2, ServerGem);
		Assert.False(Device.Shown("GameUI/Body/mAlert/mContent"));
		Assert.True(Player.mCar.IsHaveOil());
	}

	[Fact]
	public void PauseSettingsCameraViewRestartAndQuit()
	{
		Start(GameInfo.GameModeType.Fuben);
		Touch.Click(UI + "PauseButton");
		Assert.True(Device.Shown(UI + "PausePanel"));
		// Pausing sets Time.timeScale to 0; quitting later must set it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Touch.Click(UI + "PausePanel/SettingButton");
		Touch.Find(UI + "SettingPanel/Sound").GetComponent<UISlider>().sliderValue = 0;
		Touch.Click(UI + "SettingPanel/OkButton");
		// A sound slider at 0 saves "N" and clears isOpenGameSoundOutSideBackGroundSound.
		Assert.Equal("N", AppDefaultData.getActionSoundState());
		Assert.False(GameInfo.isOpenGameSoundOutSideBackGroundSound);
		Touch.Click(UI + "PausePanel/ResumeButton");
		// Resume shows a resuming panel first, and the race runs again only after it, within a
		// bound of 200.
		Assert.True(Device.Shown(UI + "ResumingPanel"));
		Assert.True(Engine.RunUntil(MyGame.isGameRunning, 200));
		Assert.Equal(1f, Time.timeScale);

		Touch.Click(UI + "ViewButton");
		Assert.Equal("1", AppDefaultData.getCurCameraViewSet());
		Assert.Equal("icon_camera_b", Touch.Find(UI + "ViewButton/Icon").GetComponent<UISprite>().spriteName);

		// The old MyGame is kept so the wait below can tell the restarted race from this one.
		MyGame race = MyGame.m_Game;
		Touch.Click(UI + "PauseButton");
		Touch.Click(UI + "PausePanel/RestartButton");
		Device.Until(() => Engine.CurrentSceneName == "Game" && MyGame.m_Game != race, "the race again");
		Assert.True(Engine.RunUntil(MyGame.isGameRunning, 300));
		// The camera view chosen before the restart is still in effect after it.
		Assert.Equal("icon_camera_b", Touch.Find(UI + "ViewButton/Icon").GetComponent<UISprite>().spriteName);

		Touch.Click(UI + "PauseButton");
		Touch.Click(UI + "PausePanel/StopButton");
		Device.Until(() => Engine.CurrentSceneName == "Menu", "the Menu");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ARallyRaceSendsItsScoreAndShowsTheRankUp()
	{
		Start(GameInfo.GameModeType.Race);
		Device.Until(() => Device.Shown(UI + "UserItems"), "the start items");
		Touch.Click(UI + "UserItems/LeftItem");
		// The start items are not used on the way into this race, so the offer is made even though
		// Start has already returned.
		Touch.Click(UI + "UserItems/RightItem");   // a shield and a start boost: used up by the race
		Hit(Paved("MyItems", GameInfo.GoodsType.MyGold));
		Assert.True(Engine.RunUntil(() => Device.Shown(Continue), 30 * 30), "the oil runs out");
		// The continue offer is not answered, and the result panel follows once it times out.
		Device.Until(() => Device.Shown(Result), "the result panel after the offer times out");
		// The server's prop counts are compared in the order of the props array: 2, 0, 1.
		Assert.Equal(new[] { 2, 0, 1 }, Device.Server.State["player"]["props"].AsArray().Select(p => (int)p["num"]));
		Assert.Equal((2, 0), (Prop("itemShiled").num, Prop("itemStartboots").num));
		JsonArray ranks = Device.Server.State["rallyRanks"]["1"].AsArray();
		Assert.Equal(10, (int)ranks.Single(x => (string)x["userId"] == AppUserDataManager.curUserId)["fenshu"]);
		// The rank is 1 plus the number of entries scoring more than 10: with two higher scores it
		// is "3".
		string rank = (1 + ranks.Count(x => (int)x["fenshu"] > 10)).ToString();
		Assert.Equal(string.Format(XMLTools.ReadItemText("GameSceneStr/UserRallyPaimingUpUITipsContent"), rank), Device.Text(Result + "/upPaimingMsgLabel"));
	}

	[Fact]
	public void APKRaceSendsItsResultAndItsTime()
	{
		Start(GameInfo.GameModeType.Compitition);
		Device.Until(() => Device.Shown(Result), "the result panel");
		JsonNode match = Device.Server.State["matches"][0];
		Assert.Equal("1", (string)match["finish"]);
		// userUseTime is sent as a string, so it is parsed before being compared with 5.
		Assert.True(float.Parse((string)match["joinInfo"]["userUseTime"]) > 5);
		Assert.Equal("1", GameInfo.curCompititionPlayResultModel.finish);
		Touch.Click(Result + "/BackButton");
		Device.Until(() => Device.Shown("PKMessageCenter/ViewChallengeResultsPanel"), "the PK result on the Menu");
		Assert.Equal("Rival", Device.Text("PKMessageCenter/ViewChallengeResultsPanel/CarPkModule_Result/UserName"));
		// Going back to the Menu clears curCompititionPlayResultModel after the PK result is
		// shown.
		Assert.Null(GameInfo.curCompititionPlayResultModel);
	}

	[Fact]
	public void TheRallyResultIsSharedToWeChat()
	{
		Start(GameInfo.GameModeType.Race);
		Device.Until(() => Device.Shown(Result), "the result panel");
		// Cleared so the check below sees only the image captured by this click.
		GameDelegateNative.lastImage = null;
		Touch.Click(Result + "/ShareButton");
		Engine.RunFor(0.5f);
		// The captured image must begin with the PNG signature bytes.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, GameDelegateNative.lastImage.Take(4));
		Assert.True(GameDelegateNative.lastImageIsShare);
		// No share UI clone is left under the result panel afterwards.
		Assert.False(Device.Shown(Result + "/UI_Game_Share(Clone)"));
	}

	[Fact]
	public void TheFirstMissionTeachesLaneChangesSpeedUpAndShootingInTurnEachByItsOwnGesture()
	{
		Start(GameInfo.GameModeType.Fuben, 1);
		// The lesson triggers are fired against this collision child, not against the player root.
		GameObject car = Touch.Find("MyPlayer/car_collision");
		// a lesson's trigger pauses the race; another gesture leaves it paused, the lesson's own goes on
		void Lesson(GameInfo.GoodsType check, System.Action other, System.Action own)
		{
			// Waits for a goods item of the lesson's check type to be laid on the road before
			// looking for its trigger.
			Assert.True(Engine.RunUntil(() => Engine.AllObjects().Any(o => o.activeInHierarchy && Touch.Has<MyGoodsProperty>(o)?.goodsType == check), 300));
			GameObject trigger = Paved("Untagged", check).GetComponentInChildren<FubenTeachTrigger>().gameObject;
			Touch.Trigger(trigger, car);
			Assert.Equal(4, MyGame.myGameState);
			other();
			Assert.Equal(4, MyGame.myGameState);
			own();
			Assert.True(MyGame.isGameRunning());
			Engine.RunFor(0.5f);
			Touch.Trigger(trigger, car, "OnTriggerExit");
		}
		Lesson(GameInfo.GoodsType.TeachCheck_TurnLeft, () => Drag(100, 0), () => Drag(-100, 0));
		// The screen dump must show the player at x -3.0, one lane to the left.
		Assert.Contains("[Player] MyPlayer (-3.0,", Touch.Screen());   // one lane to the left
		Lesson(GameInfo.GoodsType.TeachCheck_TurnRight, () => Drag(-100, 0), () => Drag(100, 0));
		Lesson(GameInfo.GoodsType.TeachCheck_SpeedUp, () => FingerGestures.Tap(new Vector2(480, 100)), () => Drag(0, 100));
		Assert.True(Player.getIsHighSpeedUsing());
		Assert.True(GameInfo.IsTeachLevelCurFuben);
		Lesson(GameInfo.GoodsType.TeachCheck_Shoot, () => Drag(-100, 0), () => FingerGestures.Tap(new Vector2(480, 100)));
		Assert.Equal("2", Device.Text(UI + "Rockets"));
		// The teaching flag is still set after the speed-up lesson and is cleared only after the
		// shooting lesson.
		Assert.False(GameInfo.IsTeachLevelCurFuben);
		Assert.Contains("FinishMsgContent: " + XMLTools.ReadItemText("GameSceneStr/GameTeachFinishTips"), Touch.Screen());
		Engine.RunFor(5);
		// Five seconds later the finish message has gone from the screen.
		Assert.DoesNotContain("FinishMsgContent", Touch.Screen());   // shrunk away again
		Drag(-100, 0);   // the lessons over, the car changes lane
		Engine.RunFor(1);
		// With the lessons over, a left drag moves the car below -2 with no lesson pause.
		Assert.True(Player.getCarRealRacePosX() < -2);
		Assert.Empty(Engine.Exceptions);
	}
}
