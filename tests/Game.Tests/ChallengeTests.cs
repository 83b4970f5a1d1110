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
		Touch.Click("UIController", "JingjiBtnOnClick");
		Dump();
	}
}
