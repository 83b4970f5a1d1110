// Menu and Loading scene jobs (shared/jobs.md §B, §C jobs 7, 8, 9, 18).
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuStartUpShowsThePlayerFromTheServer()
	{
		Device.EnterMenu();
		Assert.Equal("Racer", Device.Text("UIController/TopUserInfoPanel/userName/label"));
		Device.Until(() => Device.Text("UIController/TopUserInfoPanel/userGold/label") == "5600", "the gold counter to reach the server's gold");
		Assert.Equal("Lv 6", Device.Text("UIController/TopUserInfoPanel/userLevel/label"));
		Assert.Empty(Engine.Exceptions);
	}
}
