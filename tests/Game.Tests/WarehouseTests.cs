// Warehouse car parts, copilots, tasks and announcements of the Menu.
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class WarehouseTests
{
	/// <summary>
	/// Part is the first warehouse row. MyCp, ShopCp and Task end in "spwanItem_" so that a row
	/// index is appended: MyCp + "1" is the second copilot row.
	/// </summary>
	const string Ware = "WareHouseMessageCenter", Part = Ware + "/WarehousePanel/MainGrid/spwanItem_0";
	const string Cp = "MessageCenter_MyCopilotAndBuyCopilot", MyCp = Cp + "/CopilotPanel/MyCopilotList/MainGrid/spwanItem_", ShopCp = Cp + "/CopilotPanel/BuyCopilotList/MainGrid/spwanItem_";
	const string Tasks = "MessageCenter_AnnouncementAndMission", Task = Tasks + "/AnnouncementAndMissionPanel/UserTaskList/MainGrid/spwanItem_";
	const string Alert = "UIController/UICheckingGrid/mAlert";

	/// <summary>
	/// Player is read from the server's state on every access, so writes through it change what the
	/// server holds, not what the running app has already loaded.
	/// </summary>
	static JsonNode Player { get { return Device.Server.State["player"]; } }

	// The parts list is read at start-up: the server's count reaches the app on its next start.
	static void RelaunchWithParts(int falconParts)
	{
		// Entry 1 of carparts is the one the warehouse row shows as Falcon progress, so 3 gives
		// "Progress:3/5".
		Player["carparts"][1]["num"] = falconParts;
		Device.Relaunch();
		Device.Until(LaunchTests.StartReady, "the start button");
		Touch.Click("LaunchUI/startBtn");
		// The Menu counts as idle once the tip message has text.
		Device.Until(() => !string.IsNullOrEmpty(Device.Text("UIController/TeachTips0/msg")), "the idle Menu");
	}

	static void OpenWarehouseRow(string progress)
	{
		// Waiting for the exact progress text makes sure the row shows the expected part count
		// before it is clicked.
		Touch.Click(Ware, "OnPanelStartPoint");
		Device.Until(() => Device.Text(Part + "/CurrentProgressLabel") == progress, "the Falcon parts " + progress);
		Touch.Click(Part);
	}

	[Fact]
	public void CarPartsBuildANewCarIntoTheGarage()
	{
		Device.EnterMenu();
		OpenWarehouseRow("Progress:5/5");
		Assert.Equal("5/5", Device.Text(Ware + "/CombinationDialog/Number"));
		Touch.Click(Ware + "/CombinationDialog", "OnCombinationDialog");
		Device.Until(() => Device.Text("UIController/CarInfoPanel/carName/label") == "Falcon", "the new car in the garage");
		// Gold starts at 5600 (see the refused-build test), so 5100 means a build cost of 500.
		Device.Until(() => Device.Text("UIController/TopUserInfoPanel/userGold/label") == "5100", "the build cost paid");
		Device.Until(() => !Device.Shown(Part), "the used-up parts row gone from the reloaded list");
		// The server's cars must now include car_03, not just the client's panel.
		Assert.Contains(Player["cars"].AsArray(), c => (string)c["pk"] == "car_03");
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TooFewCarPartsOnlyShowTheCarAndTheServerRefusesTheBuild()
	{
		Device.EnterMenu();
		RelaunchWithParts(3);
		OpenWarehouseRow("Progress:3/5");
		// With only 3 of 5 parts, the row opens the view dialog and offers no build.
		Assert.True(Device.Shown(Ware + "/ViewDialog"));
		Assert.False(Device.Shown(Ware + "/CombinationDialog"));

		RelaunchWithParts(5);
		// The app still holds the count of 5 it read at start, so it offers the build, and only
		// the server finds 3.
		Player["carparts"][1]["num"] = 3;   // spent elsewhere since the app started
		OpenWarehouseRow("Progress:5/5");
		Touch.Click(Ware + "/CombinationDialog", "OnCombinationDialog");
		Device.Until(() => Device.Text(Alert + "/mContent") == "零件不足", "the no_carparts message");
		// The refused build leaves one car and the gold at 5600.
		Assert.Single(Player["cars"].AsArray());
		Assert.Equal(5600, (int)Player["userInfo"]["gold"]);
	}

	[Fact]
	public void AWarehouseThatCannotLoadSaysSo()
	{
		Device.EnterMenu();
		// The warehouse is opened while the server is down, and the test passes once the alert
		// shows non-empty content.
		Device.ServerDown(() =>
		{
			Touch.Click(Ware, "OnPanelStartPoint");
			Device.Until(() => Device.Shown(Alert + "/mContent") && Device.Text(Alert + "/mContent") != "", "the load error message");
		});
	}

	static void OpenMyCopilots()
	{
		Touch.Click(Cp, "OnCopilotModuleStartEnteryPoint");
		Device.Until(() => Device.Shown(MyCp + "0"), "my copilots");
	}

	[Fact]
	public void MyCopilotIsPutOnTheCarThenAnotherIsFired()
	{
		Device.EnterMenu();
		// copilotInfo is deep-cloned because a JsonNode may belong to only one parent; adding the
		// shop's node itself would throw. The empty carId makes Max start idle.
		Player["copilots"].AsArray().Add(new JsonObject { ["id"] = "7002", ["pk"] = "cp_02", ["name"] = "Max", ["carId"] = "", ["carPk"] = "",
			["copilotInfo"] = Device.Server.State["shop"]["copilots"][1]["copilotInfo"].DeepClone() });
		OpenMyCopilots();
		Assert.Contains("In service: Mini", Device.Text(MyCp + "0/State"));
		Assert.Equal("Max", Device.Text(MyCp + "1/CopilotName"));
		Assert.Contains("Idle", Device.Text(MyCp + "1/State"));

		Touch.Click(MyCp + "1");
		Touch.Click(Cp + "/CopilotUseDialog/UseButton");
		Assert.Equal("Let this copilot ride with Mini?", Device.Text(Cp + "/CopilotUseConfirm/NoteLabel"));
		Touch.Click(Cp + "/CopilotUseConfirm", "OnUseButtonClick");
		// The car panel's "100+20" reflects Max's bonus once the server has answered.
		Device.Until(() => Device.Text("UIController/CarInfoPanel/AGILabel/label") == "100+20", "Max's attack bonus on the car panel");
		// Max is now bound to car 5001 on the server.
		Assert.Equal("5001", (string)Player["copilots"][1]["carId"]);

		// Putting Max on the car leaves the copilot in row 0 idle, since she no longer rides with
		// Mini.
		Device.Until(() => Device.Text(MyCp + "0/State").Contains("Idle"), "Lily idle in the list");
		Touch.Click(MyCp + "0");
		Assert.Equal("[42FF00]5%[-]", Device.Text(Cp + "/CopilotUseDialog/Score"));   // her score bonus with Mini
		Touch.Click(Cp + "/CopilotUseDialog", "OnFireCopilotButtonClick");
		Assert.Equal("Do you want to dismiss this copilot?", Device.Text(Alert + "/mContent"));
		// leftBtnOnClick confirms the dismissal.
		Touch.Click(Alert, "leftBtnOnClick");
		// After the reload Max moves up to row 0, and row 1 is gone.
		Device.Until(() => Device.Shown(MyCp + "0") && !Device.Shown(MyCp + "1"), "the list without Lily");
		Assert.Equal("Max", Device.Text(MyCp + "0/CopilotName"));
		Assert.Single(Player["copilots"].AsArray());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FiringTheOnlyCopilotLeavesTheListEmpty()
	{
		Device.EnterMenu();
		OpenMyCopilots();
		Touch.Click(MyCp + "0");
		// A copilot still in service opens CopilotViewDialog rather than the use dialog; firing is
		// reached from there.
		Touch.Click(Cp + "/CopilotViewDialog", "OnFireCopilotButtonClick");
		Touch.Click(Alert, "leftBtnOnClick");
		Device.Until(() => Device.Text(Cp + "/CopilotPanel/NoThingLable") == "You have no copilots yet.", "the empty list");
		Assert.False(Device.Shown(MyCp + "0"));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// The shop is reached only through My copilots, via the BuyCopilot button.
	/// </summary>
	static void OpenShopCopilot(int row)
	{
		OpenMyCopilots();
		Touch.Click(Cp + "/CopilotPanel/BuyCopilot");
		Device.Until(() => Device.Shown(ShopCp + row), "the copilot shop");
		Touch.Click(ShopCp + row);
	}

	[Fact]
	public void BuyACopilotFromTheShop()
	{
		Device.EnterMenu();
		OpenShopCopilot(1);
		Assert.Equal("Max", Device.Text(Cp + "/CopilotBuyDialog/CopilotName"));
		Assert.Equal("Price:20", Device.Text(Cp + "/CopilotBuyDialog/Price"));
		Touch.Click(Cp + "/CopilotBuyDialog", "OnBuyItemDialog");
		// The price is 20 gems, so 80 left means the player started with 100.
		Device.Until(() => Device.Text("UIController/TopUserInfoPanel/userDiamond/label") == "80", "the gems to fall by the price");
		Device.Until(() => Device.Shown(MyCp + "1"), "the new copilot in my list");
		Assert.Equal(2, Player["copilots"].AsArray().Count);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TooFewGemsOrTwentyCopilotsRefuseTheBuy()
	{
		Device.EnterMenu();
		// 10 gems is below the price of 20.
		Player["userInfo"]["gem"] = 10;
		OpenShopCopilot(1);
		Touch.Click(Cp + "/CopilotBuyDialog", "OnBuyItemDialog");
		Device.Until(() => Device.Text(Alert + "/mTitle") == "Not enough gems", "the no_gem alert");
		Touch.Click(Alert, "leftBtnOnClick");
		// Dismissing the alert leaves the shop panel open.
		Assert.True(Device.Shown("UIController/ShopPanelCrtl"));
		Assert.Single(Player["copilots"].AsArray());

		Device.EnterMenu();
		// The 19 clones plus the original make 20 copilots.
		for (int i = 0; i < 19; i++) Player["copilots"].AsArray().Add(Player["copilots"][0].DeepClone());
		OpenShopCopilot(0);
		Touch.Click(Cp + "/CopilotBuyDialog", "OnBuyItemDialog");
		// The alert is read right after the click, with no wait for the server.
		Assert.Equal("You already have the most copilots you can keep.", Device.Text(Alert + "/mContent"));
		Assert.Equal(20, Player["copilots"].AsArray().Count);
		// The refused buy leaves the gold at its starting 5600.
		Assert.Equal(5600, (int)Player["userInfo"]["gold"]);
	}

	[Fact]
	public void AFinishedTaskIsClaimedAndTheAnnouncementsRead()
	{
		Device.EnterMenu();
		Touch.Click(Tasks, "OnPanelStartPoint");
		Device.Until(() => Device.Text(Task + "0/TagLable") == "Claim", "the finished task");
		Assert.Equal("1/1", Device.Text(Task + "0/CurrentProgressLabelValue"));
		Touch.Click(Task + "0");
		Device.Until(() => Device.Text(Task + "0/TagLable") == "Received", "the reloaded list");
		// 5800 is the starting 5600 plus a reward of 200.
		Device.Until(() => Device.Text("UIController/TopUserInfoPanel/userGold/label") == "5800", "the reward gold");

		Touch.Click(Tasks, "OnAnnouncementButtonClick");
		string item = Tasks + "/AnnouncementAndMissionPanel/AnnouncementGrid/AnnouncementItem_1";
		Device.Until(() => Device.Shown(item), "the announcements");
		Assert.Equal("新赛事", Device.Text(item + "/title"));
		Assert.Equal("雷霆杯拉力赛已开放。", Device.Text(item + "/note"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnUnfinishedOrAlreadyClaimedTaskGivesNoReward()
	{
		Device.EnterMenu();
		Touch.Click(Tasks, "OnPanelStartPoint");
		// Task row 1 stands at 0 of 3, so it is not claimable.
		Device.Until(() => Device.Text(Task + "1/CurrentProgressLabelValue") == "0/3", "the unfinished task");
		Assert.NotEqual("Claim", Device.Text(Task + "1/TagLable"));
		Touch.Click(Task + "1");
		Assert.Equal("This task is not finished yet.", Device.Text(Tasks + "/TaskDialog/Note"));
		// OnOneButtonClick closes the task dialog before task 0 is tried.
		Touch.Click(Tasks + "/TaskDialog", "OnOneButtonClick");

		Touch.Click(Task + "0");
		Device.Until(() => Device.Text(Task + "0/TagLable") == "Received", "the first claim");
		// A second click on the claimed task must not raise an alert.
		Touch.Click(Task + "0");
		Device.Until(() => !Device.Shown(Alert), "the refused second claim");
		Assert.Equal(5800, (int)Player["userInfo"]["gold"]);
		// Both the server and the client's user model stay at 5800, so the reward was paid once.
		Assert.Equal(5800, AppUserDataManager.curUserDataInfo().userModel.gold);
	}
}
