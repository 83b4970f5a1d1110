// Missions, rally and PK challenges from the Menu up to the race (shared/jobs.md jobs 24-29).
using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ChallengeTests
{
	readonly ITestOutputHelper output;
	public ChallengeTests(ITestOutputHelper o) { output = o; }

	void Dump() { Engine.RunFor(2); output.WriteLine(Touch.Screen()); foreach (var e in Engine.Exceptions) output.WriteLine(e.ToString()); Engine.Exceptions.Clear(); }

	[Fact]
	public void Explore()
	{
		Device.EnterMenu();
		Touch.Click("UIController", "llBtnOnClick");
		Dump();
		Touch.Click("UIController/RallyGroupCtrl/MainGrid/spwanItem_0", "itemOnClick");
		Dump();
		Touch.Click("UIController/RallyRecordCtrl", "recordBtnOnClick");
		Dump();
		Touch.Click("UIController/RallyRecordCtrl", "goRallyBtnOnClick");
		Dump();
		Touch.Click("UIController/RallyBeginRaceCtrl/itemListGrid/spwanItem_1", "itemOnClick");
		Touch.Click("UIController/RallyBeginRaceCtrl", "goRallyBtnOnClick");
		Engine.RunFor(3);
		output.WriteLine(Engine.CurrentSceneName + " " + LoadingManager._loadSceneName + " " + GameInfo.curGameModeType);
		output.WriteLine(Device.Server.State["player"].ToJsonString());
	}
}
