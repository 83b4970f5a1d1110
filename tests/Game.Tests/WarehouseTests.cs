// Warehouse car parts, copilots, tasks and announcements of the Menu (shared/jobs.md jobs 20-23).
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class WarehouseTests
{
	readonly ITestOutputHelper o;
	public WarehouseTests(ITestOutputHelper o) { this.o = o; }
	void Dump(string what) { o.WriteLine("==== " + what); o.WriteLine(string.Join("\n", Touch.Screen().Split('\n').Where(l => !l.Contains("MissionPanelCtrl") && !l.Contains("TopUserInfo/") ))); }

	[Fact]
	public void Explore()
	{
		Device.EnterMenu();
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot", "OnCopilotModuleStartEnteryPoint");
		Engine.RunFor(3f);
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot/CopilotPanel/BuyCopilot");
		Engine.RunFor(3f);
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot/CopilotPanel/BuyCopilotList/MainGrid/spwanItem_1");
		Engine.RunFor(1f);
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot/CopilotBuyDialog", "OnBuyItemDialog");
		Engine.RunFor(3f);
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot/CopilotPanel/MyCopilotList/MainGrid/spwanItem_0");
		Engine.RunFor(1f);
		Dump("use dialog");
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot/CopilotUseDialog/UseButton");
		Engine.RunFor(1f);
		Dump("use confirm");
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot/CopilotUseConfirm", "OnUseButtonClick");
		Engine.RunFor(3f);
		Dump("used");
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot/CopilotPanel/MyCopilotList/MainGrid/spwanItem_1");
		Engine.RunFor(1f);
		Dump("lily");
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot/CopilotUseDialog", "OnFireCopilotButtonClick");
		Engine.RunFor(1f);
		Dump("fire?");
		Touch.Click("UIController/UICheckingGrid/mAlert", "leftBtnOnClick");
		Engine.RunFor(3f);
		Dump("fired");
		o.WriteLine(Device.Server.State["player"]["copilots"].ToJsonString());
		o.WriteLine(string.Join("\n", Engine.Exceptions));
	}
}
