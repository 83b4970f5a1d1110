// The test device: the game server stand-in started in-process once, the game pointed at it, and a
// fresh launch of the app (new data folder, statics as at start, scenes registered, scene 0 loaded).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share the server, the environment variables and the game's statics, so the assembly
/// attribute above runs them one at a time.
/// </summary>
public static class Device
{
	public static GameServer.Server Server { get; private set; }

	static Device()
	{
		// Runs once per test process, before the first Relaunch, so every launch of the game talks
		// to this one server.
		Server = GameServer.Server.Start();
		Environment.SetEnvironmentVariable("APP_API_HEAD", Server.ApiHead);
	}

	// The server unreachable while `during` runs; it comes back afterwards with its seed data.
	public static void ServerDown(Action during)
	{
		// The port is kept so the restarted server answers at the address the game already holds.
		int port = Server.Port;
		Server.Dispose();
		try { during(); }
		finally { Server = GameServer.Server.Start(port); }
	}

	// A first start of the app on a new device.
	public static void Install()
	{
		// A new empty folder on each install, so no saved login or data from an earlier test
		// carries over.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("game-").FullName);
		Relaunch();
	}

	// The app closed and started again on the same device: what it saved stays, its memory does not
	// (every static field of the game back to the value it had when the app first started).
	public static void Relaunch()
	{
		Engine.Reset();
		// The snapshot is taken only at the first launch, so every later launch goes back to those
		// same first-start values.
		if (statics == null)
		{
			statics = new List<(FieldInfo, object)>();
			foreach (Type t in typeof(MyLaunch).Assembly.GetTypes())
			{
				// Open generic types have no runnable class constructor and no readable static
				// fields.
				if (t.ContainsGenericParameters) continue;
				// Static constructors are run first, so the snapshot holds initialised values and
				// not bare defaults.
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				// Const and readonly statics are left as they are. The snapshot keeps references,
				// so an object changed in place is not reset.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, f.GetValue(null)));
			}
		}
		foreach ((FieldInfo f, object value) in statics) f.SetValue(null, value);
		// Scenes are registered after the statics are restored and before scene 0 loads.
		Scenes.Register();
		Engine.LoadScene(0);
	}

	static List<(FieldInfo, object)> statics;

	// First start on a new device: quick play as a guest and give the nickname the server asks for.
	public static void StartAsNamedGuest(string name = "Racer")
	{
		Install();
		Until(() => Shown("LaunchUI/LoginPanel"), "the login panel");
		Touch.Click("LaunchUI/LoginPanel/QuickPlayButton");
		Until(() => Shown("LaunchUI/SerUserInfoPanel"), "the nickname panel");
		Touch.Type("LaunchUI/SerUserInfoPanel/UserName", name);
		Touch.Click("LaunchUI/SerUserInfoPanel/OkButton");
		Until(LaunchTests.StartReady, "the start button");
	}

	// A named guest taps Start and takes the Menu's start-up popups (daily gift, unclaimed prizes,
	// the reward panel) until the Menu stands idle.
	public static void EnterMenu()
	{
		StartAsNamedGuest();
		// The right button dismisses the "not bound" tip that a guest start shows.
		Touch.Click("LaunchUI/UICheckingGrid/mAlert", "rightBtnOnClick");
		Touch.Click("LaunchUI/startBtn");
		Until(() => Shown("UIController/dayPresentationListCtrl/MainGrid/spwanItem_0/title"), "the daily gift");
		Touch.Click("UIController/dayPresentationListCtrl", "goRewardBtnOnClick");
		Until(() => Shown("UIController/noRewardPrizeListCtrl/MainGrid/spwanItem_0/name"), "the unclaimed prizes");
		Touch.Click("UIController/noRewardPrizeListCtrl", "goRewardBtnOnClick");
		Until(() => Shown("MainController/GetRewardPanelController/MainGrid/spwanItem_0/ItemTitle"), "the reward panel");
		Touch.Click("MainController/GetRewardPanelController", "OnEnterButtonClick");
		// Non-empty text in this label is taken as the sign that every start-up popup is closed.
		Until(() => !string.IsNullOrEmpty(Text("UIController/TeachTips0/msg")), "the idle Menu with its teaching tip");
	}

	// Frames until the condition holds, paced so that the server's replies arrive; fails the test when it
	// does not hold within the time a player would wait.
	public static void Until(Func<bool> condition, string what)
	{
		// The limit is 15 s of wall-clock time, not a frame count.
		DateTime end = DateTime.Now.AddSeconds(15);
		while (!condition())
		{
			// The failure message carries the screen dump and every engine exception caught so
			// far.
			Assert.True(DateTime.Now < end, "timed out waiting for " + what + "\n" + Touch.Screen() + string.Join("\n", Engine.Exceptions));
			Engine.Frame();
			System.Threading.Thread.Sleep(2);
		}
	}

	/// <summary>
	/// Returns null when nothing is found at the path, and Until conditions compare against that.
	/// </summary>
	public static string Text(string path)
	{
		GameObject o = Touch.Find(path);
		return o == null ? null : o.GetComponent<UILabel>().text;
	}

	/// <summary>
	/// activeInHierarchy is false when the object or any parent is inactive.
	/// </summary>
	public static bool Shown(string path)
	{
		GameObject o = Touch.Find(path);
		return o != null && o.activeInHierarchy;
	}
}
