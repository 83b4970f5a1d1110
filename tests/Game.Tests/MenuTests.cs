// Menu and Loading scene jobs: start-up, daily gift and prizes, resume and re-check, first-pay page.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class MenuTests
{
	const string Gold = "UIController/TopUserInfoPanel/userGold/label";
	const string Alert = "UIController/UICheckingGrid/mAlert";

	/// <summary>
	/// Looked up again on each use, so a write goes straight into the server's copy. The app keeps
	/// its old values until something makes it sync.
	/// </summary>
	static JsonNode ServerUser { get { return Device.Server.State["player"]["userInfo"]; } }

	/// <summary>
	/// The app goes to the background and comes back; the Menu syncs the user when it returns.
	/// </summary>
	static void Resume() { Engine.ApplicationPause(true); Engine.ApplicationPause(false); }

	[Fact]
	public void LoadingShowsATipAndLoadsTheNextScene()
	{
		Device.StartAsNamedGuest();
		LoadingManager.loadScene("Game");
		// A single frame makes Loading the current scene, before the Game scene has loaded.
		Engine.Frame();
		Assert.Equal("Loading", Engine.CurrentSceneName);
		// Any one of the configured tips will pass, since the tip is picked from that list.
		Assert.Contains(Device.Text("LoadingUIController/tipsBodyLabel"), XMLTools.ReadItemsText("LoadingSceneTipsArr/Tips"));
		Device.Until(() => Engine.CurrentSceneName == "Game", "the Game scene");
	}

	[Fact]
	public void MenuStartUpShowsThePlayerFromTheServer()
	{
		Device.EnterMenu();
		Assert.Equal("Racer", Device.Text("UIController/TopUserInfoPanel/userName/label"));
		// The gold label counts up over frames, so it is waited for, while the diamond and level
		// labels are read at once.
		Device.Until(() => Device.Text(Gold) == "5600", "the gold counter to reach the server's gold");
		Assert.Equal("100", Device.Text("UIController/TopUserInfoPanel/userDiamond/label"));
		Assert.Equal("Lv 6", Device.Text("UIController/TopUserInfoPanel/userLevel/label"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DailyGiftThenUnclaimedPrizesAreClaimed()
	{
		Device.StartAsNamedGuest();
		Touch.Click("LaunchUI/UICheckingGrid/mAlert", "rightBtnOnClick");
		Touch.Click("LaunchUI/startBtn");
		Device.Until(() => Device.Shown("UIController/dayPresentationListCtrl/MainGrid/spwanItem_0/title"), "the daily gift");
		Assert.Equal("100", Device.Text("UIController/dayPresentationListCtrl/MainGrid/spwanItem_0/goldLabel"));
		Touch.Click("UIController/dayPresentationListCtrl", "goRewardBtnOnClick");
		// The seeded gold plus the 100-gold gift: 5000 + 100 = 5100.
		Device.Until(() => Device.Text(Gold) == "5100", "the gold counter to rise by the gift");

		Device.Until(() => Device.Shown("UIController/noRewardPrizeListCtrl/MainGrid/spwanItem_0/name"), "the unclaimed prizes");
		Touch.Click("UIController/noRewardPrizeListCtrl", "goRewardBtnOnClick");
		Device.Until(() => Device.Shown("MainController/GetRewardPanelController/MainGrid/spwanItem_1/ItemName"), "the reward panel");
		Assert.Equal("护盾", Device.Text("MainController/GetRewardPanelController/MainGrid/spwanItem_1/ItemName"));
		Touch.Click("MainController/GetRewardPanelController", "OnEnterButtonClick");
		// The prizes add 500 more: 5100 + 500 = 5600, the figure
		// MenuStartUpShowsThePlayerFromTheServer expects after Device.EnterMenu.
		Device.Until(() => Device.Text(Gold) == "5600", "the gold counter to rise by the prizes");
		Assert.Empty(Device.Server.State["player"]["prizes"].AsArray());
		// The prizes include shields, and the player ends with 3 of them. RaceTests counts down
		// from this 3.
		Assert.Contains(AppUserDataManager.curUserRallyItemList().getList().Cast<UserPropListItemModel>(), p => p.pk == "itemShiled" && p.num == 3);
	}

	[Fact]
	public void ResumeAndTheNextDaysRecheckFetchTheServersChanges()
	{
		Device.EnterMenu();
		ServerUser["gold"] = 7777;
		Resume();
		Device.Until(() => Device.Text(Gold) == "7777", "synUserInfo on resume");

		ServerUser["gold"] = 8888;
		// Setting the last check one day back and then running 300 seconds lets the periodic check
		// find a new day and fetch the user again.
		GameInfo.curOnGameCheckUserDateTime = DateTime.Now.AddDays(-1);
		Engine.RunFor(300);
		Device.Until(() => Device.Text(Gold) == "8888", "checkUser after 300 s on a new day");
	}

	[Fact]
	public void FirstPayPageOpensTheGemShopThenGivesTheBonusOncePaid()
	{
		Device.EnterMenu();
		Assert.True(Device.Shown("UIController/UIFirstPageShowBtn"));
		Touch.Click("UIController", "OnFirstPageShowBtnClick");
		// While the flag is unpaid, the page's OK button leads to the gem shop, not to a bonus.
		Touch.Click("UIController/firstPageCtrl", "OnOkButtonClick");
		Device.Until(() => Device.Text("UIController/ShopPanelCrtl/MainGrid/spwanItem_0/name") == "60钻石", "the gem shop");

		Device.Server.State["player"]["showFirstPay"] = "2";   // the server learnt of the first payment
		GameInfo.curOnGameCheckUserDateTime = DateTime.Now.AddDays(-1);
		Engine.RunFor(300);
		// The flag has to arrive before the page is opened again; otherwise OK would lead to the
		// shop a second time.
		Device.Until(() => GameInfo.curUserIsFirstPay == "2", "checkUser with the paid flag");
		Touch.Click("UIController", "OnFirstPageShowBtnClick");
		int gem = (int)ServerUser["gem"];
		Touch.Click("UIController/firstPageCtrl", "OnOkButtonClick");
		Device.Until(() => !Device.Shown("UIController/UIFirstPageShowBtn"), "the first-pay button to go");
		// The bonus is paid in gems on the server. The local flag becomes "0", which hides the
		// page's button.
		Assert.True((int)ServerUser["gem"] > gem);
		Assert.Equal("0", GameInfo.curUserIsFirstPay);
	}

	[Fact]
	public void AnExpiredLoginAndTheBackButtonReturnToLaunch()
	{
		Device.EnterMenu();
		// Any token other than the app's makes its next sync be refused as expired.
		Device.Server.State["player"]["token"] = "other";
		Resume();
		Device.Until(() => Device.Shown(Alert + "/mContent"), "the login-expired alert");
		Touch.Click(Alert, "leftBtnOnClick");
		Device.Until(() => Engine.CurrentSceneName == "Launch", "the Launch scene");

		// A fresh install and a fresh entry, because the first half left the app on the Launch
		// scene.
		Device.EnterMenu();
		Touch.Click("UIController", "backToLaunchBtnOnClick");
		Device.Until(() => Engine.CurrentSceneName == "Launch", "the Launch scene after Back");
	}
}
