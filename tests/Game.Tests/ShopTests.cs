// Garage, car and shop jobs of the Menu (shared/jobs.md jobs 10-17, 19).
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ShopTests
{
	readonly ITestOutputHelper o;
	public ShopTests(ITestOutputHelper o) { this.o = o; }
	void Dump(string what) { o.WriteLine("=== " + what + "\n" + Touch.Screen() + string.Join("\n", Engine.Exceptions)); Engine.Exceptions.Clear(); }

	[Fact]
	public void Explore()
	{
		Device.EnterMenu();
		Touch.Click("UIController", "changeCarLeftBtnOnClick");
		Engine.RunFor(1f);
		Touch.Click("UIController/CarInfoPanel", "btnOnClick");
		Engine.RunFor(0.5f);
		Dump("confirm");
		Touch.Click("UIController/ShopBuyCarConfirmCtrl", "buyBtnOnClick");
		Engine.RunFor(2f);
		Dump("bought");
		o.WriteLine(Device.Server.State["player"]["userInfo"].ToJsonString());
		Touch.Click("UIController", "changeCarLeftBtnOnClick");
		Engine.RunFor(1f);
		Touch.Click("UIController", "changeCarLeftBtnOnClick");
		Engine.RunFor(1f);
		Dump("toy?");
		Touch.Click("UIController/CarInfoPanel", "btnOnClick");
		Engine.RunFor(0.5f);
		Dump("random dialog");
		Touch.Click("UIController/ShopRandomCarDialogCtrl", "OnRandomClick");
		Engine.RunFor(5f);
		Dump("drawn");
		Touch.Click("UIController", "changeCarLeftBtnOnClick");
		Engine.RunFor(1f);
		Touch.Click("UIController", "changeCarLeftBtnOnClick");
		Engine.RunFor(1f);
		Touch.Click("UIController/CarInfoPanel", "btnOnClick");
		Engine.RunFor(2f);
		Dump("upgrade panel");
		Touch.Click("UIController/UpdateCarLevelPanel", "levelupBtnOnClick");
		Engine.RunFor(3f);
		Dump("upgraded");
	}
}
