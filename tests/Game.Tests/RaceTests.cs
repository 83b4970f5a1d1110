// Game scene jobs (shared/jobs.md §D), run as the Player joins them, against the game server stand-in:
// each race starts where the Menu has fetched the race's detail, set the mode and loads "Game".
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class RaceTests
{
	readonly ITestOutputHelper output;
	public RaceTests(ITestOutputHelper o) { output = o; }

	static MyPlayer Player => MyGame.m_Game.mPlayer;

	// The Menu's part: the race's detail from the server, the mode, then Loading -> Game; then the count-down.
	static void Enter(GameInfo.GameModeType mode, string fuben = "f_2")
	{
		Device.StartAsNamedGuest();
		MonoBehaviour menu = (MyLaunch)UnityEngine.Object.FindObjectOfType(typeof(MyLaunch));
		object reply = null;
		MyControllerAction.SuccessCallBack done = a => reply = a.resultObj;
		switch (mode)
		{
			case GameInfo.GameModeType.Fuben:
				new AppActions.LoadFubenDetail(menu) { request = new AppServiceGetFubenDetailRequest { fubenPk = fuben }, successCallBackFunc = done }.run();
				Device.Until(() => reply != null, "the mission's detail");
				AppGameDataManager.setFubenDetail(((AppServiceGetFubenDetailRespone)reply).fubenDetail);
				GameInfo.curFubenLevel = int.Parse(fuben.Substring(2));
				break;
			case GameInfo.GameModeType.Race:
				new AppActions.GetEnterRally(menu) { request = new AppServiceGetEnterRallyRequest { groupId = "1" }, successCallBackFunc = done }.run();
				Device.Until(() => reply != null, "the rally's detail");
				AppGameDataManager.setRallyDetail(((AppServiceGetEnterRallyRespone)reply).info);
				break;
			case GameInfo.GameModeType.Compitition:
				Device.Server.State["matches"][0]["joinInfo"] = JsonNode.Parse("{\"userId\":\"1001\",\"stat\":\"1\"}");
				GameInfo.curCompititionModeIsJoinUser = "Y";
				new AppActions.GetPKMatchDetail(menu) { request = new AppServiceGetPKMatchDetailRequest { matchId = "301" }, successCallBackFunc = done }.run();
				Device.Until(() => reply != null, "the match's detail");
				AppGameDataManager.setPKMatchDetail(((AppServiceGetPKMatchDetailRespone)reply).info);
				break;
		}
		GameInfo.curGameModeType = mode;
		LoadingManager.loadScene("Game");
		Device.Until(() => Engine.CurrentSceneName == "Game", "the Game scene");
	}

	static void Hit(GameObject target, Vector3 normal)
	{
		Player.GetComponent<CrashController>().OnCollisionEnter(new Collision(target, new ContactPoint(target.transform.position, normal)));
	}

	static GameObject Paved(string tag, GameInfo.GoodsType type)
	{
		return Engine.AllObjects().First(o => o.activeInHierarchy && o.tag == tag && o.GetComponent<MyGoodsProperty>().goodsType == type);
	}

	[Fact]
	public void TheRaceCountsDownThenTheCarDrivesScoresAndLosesHealthInACrash()
	{
		Enter(GameInfo.GameModeType.Fuben);
		Assert.True(Engine.AllObjects().Count(o => o.activeInHierarchy && o.transform.parent == GameObject.Find("Scene").transform) >= 2);
		Engine.RunFor(1);
		Assert.Equal(1, MyGame.myGameState);
		Assert.True(Engine.RunUntil(MyGame.isGameRunning, 300));
		Assert.Equal("OT_CN_GO", Touch.Find("GameUI/CountDown/num").GetComponent<UISprite>().spriteName);
		float z = Player.getCarRealRacePosZ();
		Engine.RunFor(1);
		Assert.True(Player.getCarRealRacePosZ() > z + 10);

		Hit(Paved("MyItems", GameInfo.GoodsType.MyGold), Vector3.back);
		Assert.Equal(GameInfo.coinSingleScore, MyGame.m_Game.GetUIScore());
		float hp = Player.mHealth.Health;
		Hit(Engine.AllObjects().First(o => o.activeInHierarchy && o.tag == "AICar"), Vector3.back);
		Assert.True(Player.mHealth.Health < hp);
		output.WriteLine(string.Join("\n", Engine.Exceptions));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ACareerRaceEndsWhenTheOilRunsOutAndShowsTheServersReward()
	{
		Enter(GameInfo.GameModeType.Fuben);
		Engine.RunUntil(MyGame.isGameRunning, 300);
		int gold = AppUserDataManager.curUserDataInfo().userModel.gold;
		Hit(Paved("MyItems", GameInfo.GoodsType.MyGold), Vector3.back);
		Assert.True(Engine.RunUntil(MyGame.isGameEnding, 30 * 30));
		Device.Until(() => Device.Shown("GameUI/Body/Center/ResultPanel"), "the result panel");
		Engine.RunFor(2);
		Assert.Equal("1", Device.Text("GameUI/Body/Center/ResultPanel/Gold"));
		Assert.Equal(gold + 1, AppUserDataManager.curUserDataInfo().userModel.gold);
		Assert.Equal(gold + 1, (int)Device.Server.State["player"]["userInfo"]["gold"]);
		output.WriteLine(Touch.Screen());
		output.WriteLine(string.Join("\n", Engine.Exceptions));
		Touch.Click("GameUI/Body/Center/ResultPanel/BackButton");
		Device.Until(() => Engine.CurrentSceneName == "Menu", "the Menu");
	}

	const string Continue = "GameUI/Top/UserContinuePanel";
	const string Result = "GameUI/Body/Center/ResultPanel";

	static UserPropListItemModel Prop(string pk) { return AppUserDataManager.curUserRallyItemList().getItemByPk(pk); }

	[Fact]
	public void StartItemsAreOfferedAfterTheCountDownAndPropsOrGemsBuyMoreOil()
	{
		Enter(GameInfo.GameModeType.Race);
		Device.Until(() => Device.Shown("GameUI/UserItems"), "the start items");
		Touch.Click("GameUI/UserItems/LeftItem");
		Touch.Click("GameUI/UserItems/RightItem");
		Assert.True(Player.mBodyEffect.IsUnbeatable());
		Assert.True(Player.mBodyEffect.IsProtectShield());
		Assert.Equal(1, Prop("itemStartboots").usedNum);
		Assert.Equal(1, Prop("itemShiled").usedNum);

		Assert.True(Engine.RunUntil(() => Device.Shown(Continue), 30 * 30));
		Touch.Click(Continue, "onLeftItemOnClick");
		Assert.Equal(1, Prop("itemAddgasoline").usedNum);
		Assert.True(Player.mCar.IsHaveOil());
		Engine.RunFor(1);
		Assert.True(MyGame.isGameRunning());

		Assert.True(Engine.RunUntil(() => Device.Shown(Continue), 30 * 30));
		int gem = (int)Device.Server.State["player"]["userInfo"]["gem"];
		output.WriteLine("uid [" + AppUserDataManager.curUserDataInfo().userId + "] [" + AppUserDataManager.curUserId + "] [" + AppGameDataManager.getGameDataModel().curRallyModeRallyGroupId + "]");
		Touch.Click(Continue, "onLeftItemOnClick");
		Device.Until(() => !Device.Shown(Continue), "the gem refill");
		Assert.True(Player.mCar.IsHaveOil());
		Assert.True((int)Device.Server.State["player"]["userInfo"]["gem"] < gem);
		output.WriteLine(string.Join("\n", Engine.Exceptions));
	}

	[Fact]
	public void ARallyRaceSendsItsScoreAndShowsTheRankUp()
	{
		Enter(GameInfo.GameModeType.Race);
		Engine.RunUntil(MyGame.isGameRunning, 300);
		Hit(Paved("MyItems", GameInfo.GoodsType.MyGold), Vector3.back);
		Assert.True(Engine.RunUntil(() => Device.Shown(Continue), 30 * 30));
		Device.Until(() => Device.Shown(Result), "the result panel");
		JsonNode me = Device.Server.State["rallyRanks"]["1"].AsArray().Last();
		Assert.Equal(10, (int)me["fenshu"]);
		Assert.Equal(string.Format(XMLTools.ReadItemText("GameSceneStr/UserRallyPaimingUpUITipsContent"), "2"), Device.Text(Result + "/upPaimingMsgLabel"));
		output.WriteLine(Touch.Screen());
		output.WriteLine(string.Join("\n", Engine.Exceptions));
	}

	[Fact]
	public void APKRaceSendsItsResultAndTheMatchComesBackFinished()
	{
		Enter(GameInfo.GameModeType.Compitition);
		Engine.RunUntil(MyGame.isGameRunning, 300);
		output.WriteLine(Device.Server.State["player"]["userInfo"]["id"] + " " + Device.Server.State["matches"][0].ToJsonString());
		Engine.RunFor(30);
		output.WriteLine(GameInfo.curCompititionModeIsJoinUser + " " + AppGameDataManager.getGameDataModel().curCompititionModeMatchId);
		output.WriteLine(Touch.Screen());
		output.WriteLine(string.Join("\n", Engine.Exceptions));
		Device.Until(() => Device.Shown(Result), "the result panel");
		JsonNode match = Device.Server.State["matches"][0];
		Assert.Equal("1", (string)match["finish"]);
		Assert.NotEqual("0", (string)match["joinInfo"]["userUseTime"]);
		Assert.Equal("1", GameInfo.curCompititionPlayResultModel.finish);
		output.WriteLine(Touch.Screen());
		output.WriteLine(string.Join("\n", Engine.Exceptions));
	}
}
