// Launch scene jobs, run as the Player joins them, against the game server stand-in.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with its own Install or StartAsNamedGuest, so the device's saved data starts
/// empty each time, but Device.Server and its State live for the whole run; a change to that state
/// that later tests could see is put back in a finally.
/// </summary>
public class LaunchTests
{
	/// <summary>
	/// The shared alert of the Launch UI; its buttons are pressed by sending the handler name to
	/// the alert object, not by clicking a child.
	/// </summary>
	const string Alert = "LaunchUI/UICheckingGrid/mAlert";

	/// <summary>
	/// Device.StartAsNamedGuest also waits on this, so "ready" means only that the start button is
	/// active in the hierarchy.
	/// </summary>
	public static bool StartReady() { return Device.Shown("LaunchUI/startBtn"); }

	static string AlertText() { return Device.Text(Alert + "/mContent"); }

	[Fact]
	public void ReturningUserIsLoggedInWithoutThePanel()
	{
		Device.StartAsNamedGuest();
		// The tuning is changed before Relaunch so that the new start reads 20. The finally puts
		// back 10 even if the wait times out, because the server outlives this test.
		Device.Server.State["difficulty"]["coinSingleScore"] = "20";   // the server's tuning, read at each start
		try
		{
			// Relaunch keeps the data folder that Install made, so the saved login skips the
			// panel. It resets every game static, so the values checked below must have come from
			// the server again.
			Device.Relaunch();
			Device.Until(StartReady, "the start button after auto-login");
		}
		finally { Device.Server.State["difficulty"]["coinSingleScore"] = "10"; }
		Assert.False(Device.Shown("LaunchUI/LoginPanel"));
		Assert.Equal("Racer", AppUserDataManager.curUserDataInfo().userModel.name);
		Assert.Equal(1, AppUserDataManager.curUserCarList().getListNum());
		Assert.Equal(4, AppShopDataManager.getCarList().getListNum());
		// Relaunch set the static back to its value at first start, so 20 here proves it was
		// fetched during this start.
		Assert.Equal(20, GameInfo.coinSingleScore);
	}

	[Fact]
	public void FirstRunAsksForANicknameAndSendsIt()
	{
		Device.StartAsNamedGuest("Speedy");
		Assert.False(Device.Shown("LaunchUI/SerUserInfoPanel"));
		// Read from the server's state, which shows the nickname was sent and not only typed.
		Assert.Equal("Speedy", (string)Device.Server.State["player"]["userInfo"]["name"]);
	}

	[Fact]
	public void RegisteredAccountLogsInOnAnotherDevice()
	{
		Device.StartAsNamedGuest();
		Touch.Click(Alert, "leftBtnOnClick");   // the "not bound" tip: OK opens the register panel
		Device.Until(() => Device.Shown("LaunchUI/RegistPanel"), "the register panel");
		Touch.Type("LaunchUI/RegistPanel/UserName", "racer1");
		Touch.Type("LaunchUI/RegistPanel/Password", "secret");
		Touch.Click("LaunchUI/RegistPanel/RegistButton");
		Device.Until(() => Device.Text("LaunchUI/BindPanel/BindLabel") == "Racer", "the bound account's name");

		// A new data folder keeps no login, so only the registered account on the server can give
		// back the name "Racer".
		Device.Install();
		Device.Until(() => Device.Shown("LaunchUI/LoginPanel"), "the login panel");
		Touch.Type("LaunchUI/LoginPanel/UserName", "racer1");
		Touch.Type("LaunchUI/LoginPanel/Password", "secret");
		Touch.Click("LaunchUI/LoginPanel/LoginButton");
		Device.Until(StartReady, "the start button after logging in");
		Assert.Equal("Racer", AppUserDataManager.curUserDataInfo().userModel.name);
	}

	[Fact]
	public void LoginRefusesAnEmptyFieldAndAWrongPassword()
	{
		Device.StartAsNamedGuest();
		// The account is written straight into the server's state, not registered through the
		// panel. The password is stored as the md5 that the client sends.
		Device.Server.State["player"]["loginName"] = "racer1";
		Device.Server.State["player"]["loginPwd"] = AppService.md5("secret");
		Device.Install();
		Device.Until(() => Device.Shown("LaunchUI/LoginPanel"), "the login panel");
		Touch.Type("LaunchUI/LoginPanel/UserName", "racer1");
		Touch.Click("LaunchUI/LoginPanel/LoginButton");
		// Checked without Device.Until, so the empty-password refusal appears within the click
		// itself, with no server round trip.
		Assert.Equal(XMLTools.ReadItemText("Login/InValid"), AlertText());

		Touch.Click(Alert, "leftBtnOnClick");
		Touch.Type("LaunchUI/LoginPanel/UserName", "racer1");
		Touch.Type("LaunchUI/LoginPanel/Password", "wrong");
		Touch.Click("LaunchUI/LoginPanel/LoginButton");
		// A wrong password has to go to the server and back, hence the wait for the alert's text.
		Device.Until(() => Device.Shown(Alert + "/mContent"), "the server's message");
		Assert.Equal("用户名或密码错误", AlertText());
		Assert.False(StartReady());
	}

	[Fact]
	public void BoundAccountIsAskedBeforeSwitching()
	{
		// Runs the whole earlier test as setup, which leaves a bound account logged in on a second
		// install.
		RegisteredAccountLogsInOnAnotherDevice();
		Touch.Click("LaunchUI/BindPanel");
		Assert.Equal(XMLTools.ReadItemText("Login/SwitchUser_Content"), AlertText());
		Touch.Click(Alert, "leftBtnOnClick");
		Assert.True(Device.Shown("LaunchUI/LoginPanel"));
		Assert.True(Device.Shown("LaunchUI/LoginPanel/BackButton"));
		Assert.False(StartReady());
	}

	[Fact]
	public void StartEntersTheMenuAndTheBackKeyAsksToExit()
	{
		Device.StartAsNamedGuest();
		Touch.Click(Alert, "rightBtnOnClick");  // dismiss the "not bound" tip
		Touch.Native("UnityGameDelegate", "OnAndroidBackKeyPress", "");
		Assert.Equal(XMLTools.ReadItemText("LaunchSceneErrorStr/ExitGameAlertStr"), AlertText());
		Touch.Click(Alert, "leftBtnOnClick");
		// Only the request is recorded. The app keeps running, so Start still works afterwards.
		Assert.True(Engine.QuitRequested);

		Touch.Click("LaunchUI/startBtn");
		Device.Until(() => Engine.CurrentSceneName == "Menu", "the Menu scene");
	}

	[Fact]
	public void TestUserGoesStraightToTheMenu()
	{
		Device.Install();
		Device.Until(() => Device.Shown("LaunchUI/LoginPanel"), "the login panel");
		// The test button sits under Launch, not LaunchUI, and is used from the login panel
		// without logging in.
		Touch.Click("Launch/testBtn");
		Device.Until(() => Engine.CurrentSceneName == "Menu", "the Menu scene");
		Assert.EndsWith("_test", (string)Device.Server.State["player"]["udid"]);
		Assert.True(GameObject.Find("UnityGameDelegate") != null);   // the native bridge goes on into the Menu
	}
}
