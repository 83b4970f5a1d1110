// Garage, car and shop jobs of the Menu, run as the Player joins them.
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Device.EnterMenu, so the figures follow from the seeded player after the
/// start-up gifts: 5600 gold, 100 gems, and the Mini as car_01.
/// </summary>
public class ShopTests
{
	const string Ui = "UIController/";
	const string Alert = "UIController/UICheckingGrid/mAlert";
	const string Shop = "UIController/ShopPanelCrtl/MainGrid/spwanItem_";

	static JsonNode User { get { return Device.Server.State["player"]["userInfo"]; } }
	static string Gold() { return Device.Text(Ui + "TopUserInfoPanel/userGold/label"); }
	static string Gem() { return Device.Text(Ui + "TopUserInfoPanel/userDiamond/label"); }
	/// <summary>
	/// Waits for an exact text and names the path and the text if it times out.
	/// </summary>
	static void Until(string path, string text) { Device.Until(() => Device.Text(path) == text, path + " to read " + text); }
	/// <summary>
	/// Takes the same lock that Umeng.GA.Event adds under, so the list is not read while another
	/// event is being added.
	/// </summary>
	static bool Reported(string id, string label) { lock (Umeng.GA.events) return Umeng.GA.events.Any(e => e.Key == id && e.Value == label); }

	// a tap on the garage's left or right arrow, then the carousel's move to its end
	static void Browse(string arrow, string car)
	{
		// The arrow's handler is sent to UIController by name, and the car name changes once the
		// new car is selected.
		Touch.Click("UIController", arrow);
		Until(Ui + "CarInfoPanel/carName/label", car);
		// Half a second lets the carousel end its move before the next step touches the garage.
		Engine.RunFor(0.5f);
	}

	// the server changes the stamina and the app comes back to the front (the Menu syncs the user)
	static void Stamina(int tili)
	{
		// Only the server's copy changes here. The pause and resume make the Menu fetch it.
		User["tili"] = tili;
		Engine.ApplicationPause(true);
		Engine.ApplicationPause(false);
		// The label shows the count, two spaces, then the time to the next point, which starts
		// with "9:5" right after the sync.
		Device.Until(() => Device.Text(Ui + "TopUserInfoPanel/userTili/label").StartsWith(tili + "  9:5"), "the synced stamina and the time to its next point");
	}

	[Fact]
	public void GarageShowsEachCarWithItsStatsAndTheCopilotBonus()
	{
		Device.EnterMenu();
		// The Mini's base speed plus the copilot's bonus, shown as two numbers.
		Until(Ui + "CarInfoPanel/SPELabel/label", "120+10");
		Transform view = Touch.Find("DThreeController/Camera3dPovit/rotaYTarget").transform;
		float y = view.eulerAngles.y;
		Touch.Drag(new Vector2(100, 0));   // a drag turns the garage's view
		Engine.Frame();
		// The view's turn in degrees, folded into 0 to 360 so that wrapping past zero is not a
		// problem. For example, y 10 turning to 350 gives (10 − 350 + 360) % 360 = 20.
		Assert.InRange((y - view.eulerAngles.y + 360f) % 360f, 15f, 25f);
		Browse("changeCarLeftBtnOnClick", "Thunder");
		Until(Ui + "CarInfoPanel/priceLabel/label", "3000");
		Assert.Equal("150", Device.Text(Ui + "CarInfoPanel/SPELabel/label"));
		Assert.True(Device.Shown(Ui + "ChekuCarLockIcon"));
		// Browsing a locked car does not change the current car.
		Assert.Equal("car_01", AppUserDataManager.curUserDataInfo().curCarModel.pk);
		// The right arrow from Thunder leads back to the Mini, which is owned and has no lock
		// icon.
		Browse("changeCarRightBtnOnClick", "Mini");
		Assert.False(Device.Shown(Ui + "ChekuCarLockIcon"));
	}

	[Fact]
	public void BuyingACarUnlocksItAndTakesItsPrice()
	{
		Device.EnterMenu();
		Browse("changeCarLeftBtnOnClick", "Thunder");
		Touch.Click(Ui + "CarInfoPanel", "btnOnClick");
		Assert.Equal("Price: 3000", Device.Text(Ui + "ShopBuyCarConfirmCtrl/buyCarPerPrice"));
		Touch.Click(Ui + "ShopBuyCarConfirmCtrl", "buyBtnOnClick");
		// 5600 − 3000 = 2600 once the server has taken the price.
		Device.Until(() => Gold() == "2600", "the gold after the purchase");
		Assert.False(Device.Shown(Ui + "ShopBuyCarConfirmCtrl"));
		Assert.False(Device.Shown(Ui + "ChekuCarLockIcon"));
		Assert.Equal("car_02", AppUserDataManager.curUserDataInfo().curCarModel.pk);
		Assert.Equal(2, AppUserDataManager.curUserCarList().getListNum());
		// The purchase is reported to analytics with the car's key and name joined by "|".
		Assert.True(Reported("BuyCar", "car_02|Thunder"));
	}

	[Fact]
	public void BuyingACarWithoutTheGoldOpensTheGoldShop()
	{
		Device.EnterMenu();
		// Only the server's gold is lowered. With no resume, the app is not told.
		User["gold"] = 100;
		Browse("changeCarLeftBtnOnClick", "Thunder");
		Touch.Click(Ui + "CarInfoPanel", "btnOnClick");
		Touch.Click(Ui + "ShopBuyCarConfirmCtrl", "buyBtnOnClick");
		Until(Alert + "/mContent", "You do not have enough gold. Buy some in the shop?");
		Touch.Click(Alert, "leftBtnOnClick");
		// The alert's left button opens the gold shop, and no car is added.
		Until(Shop + "0/name", "1000金币");
		Assert.Equal(1, AppUserDataManager.curUserCarList().getListNum());
	}

	[Fact]
	public void DrawingTheMysteryCarShowsTheCarWon()
	{
		Device.EnterMenu();
		// The right arrow from the Mini reaches Phantom, the car sold by draw.
		Browse("changeCarRightBtnOnClick", "Phantom");
		Touch.Click(Ui + "CarInfoPanel", "btnOnClick");
		Assert.Equal("Price: 20", Device.Text(Ui + "ShopRandomCarDialogCtrl/Price"));
		Touch.Click(Ui + "ShopRandomCarDialogCtrl", "OnRandomClick");
		Until(Ui + "RewardDialog/NoteOrCopilotName", "Phantom");
		// The draw costs 20 gems: 100 − 20 = 80.
		Device.Until(() => Gem() == "80", "the gems after the draw");
		Assert.False(Device.Shown(Ui + "ChekuCarLockIcon"));
		Assert.Equal(2, AppUserDataManager.curUserCarList().getListNum());
	}

	[Fact]
	public void DrawingARandomCopilotShowsTheCopilotWon()
	{
		Device.EnterMenu();
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot", "OnCopilotModuleStartEnteryPoint");
		Device.Until(() => Device.Shown("MessageCenter_MyCopilotAndBuyCopilot/CopilotPanel/BuyCopilot"), "the copilot panel");
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot/CopilotPanel/BuyCopilot");
		Device.Until(() => Device.Shown("MessageCenter_MyCopilotAndBuyCopilot/CopilotPanel/BuyCopilotList/MainGrid/spwanItem_2"), "the copilot shop");
		// The third entry of the copilot shop opens the random copilot dialog.
		Touch.Click("MessageCenter_MyCopilotAndBuyCopilot/CopilotPanel/BuyCopilotList/MainGrid/spwanItem_2");
		Touch.Click(Ui + "RandomCopilotDialog", "OnRandomClick");
		Until(Ui + "RewardDialog/NoteOrCopilotName", "Max");
		// This draw is paid in gold: 5600 − 4800 = 800.
		Device.Until(() => Gold() == "4800", "the gold after the draw");
		Assert.Equal(2, AppUserDataManager.curUserCopilotList().getList().Count);
	}

	[Fact]
	public void UpgradingTheCarRaisesItsStatsForGold()
	{
		Device.EnterMenu();
		Touch.Click(Ui + "CarInfoPanel", "btnOnClick");
		// The panel shows the HP the next level will give and its price. After the upgrade, the
		// current HP reads that same 320.
		Until(Ui + "UpdateCarLevelPanel/tohpLabel/label", "320");
		Assert.Equal("200", Device.Text(Ui + "UpdateCarLevelPanel/nextNeedGoldLabel/label"));
		Touch.Click(Ui + "UpdateCarLevelPanel", "levelupBtnOnClick");
		Until(Ui + "UpdateCarLevelPanel/hpLabel/label", "320");
		// 5600 − 200 = 5400.
		Device.Until(() => Gold() == "5400", "the gold after the upgrade");
		Assert.Equal("2/10", Device.Text(Ui + "CarInfoPanel/gzLevel"));
		Assert.True(Reported("UpdateCarLevel", "Mini|2"));
	}

	[Fact]
	public void ModifyingTheTopLevelCarTakesCarPartsUntilTheyRunOut()
	{
		Device.EnterMenu();
		Touch.Click(Ui + "CarInfoPanel", "btnOnClick");
		// Nine upgrades. Each waits for the label to show the level before it, from 1/10 up to
		// 9/10, because a tap before the reply would be lost.
		for (int level = 2; level <= 10; level++)
		{
			Until(Ui + "UpdateCarLevelPanel/gzLevel", level - 1 + "/10");
			Touch.Click(Ui + "UpdateCarLevelPanel", "levelupBtnOnClick");
		}
		Until(Alert + "/mTitle", "Level maxed");
		Touch.Click(Alert, "leftBtnOnClick");   // go to tuning
		// The tuning cost shown as parts held over parts needed. One tuning uses both, which
		// leaves 0/2.
		Until(Ui + "UpdateCarPanel/nextNeedCarpartsLabel/label", "2/2");
		Touch.Click(Ui + "UpdateCarPanel", "gaizhuangLevelupBtnOnClick");
		Until(Ui + "UpdateCarPanel/nextNeedCarpartsLabel/label", "0/2");
		Assert.Equal(1, AppUserDataManager.curUserDataInfo().curCarModel.gaizhuangLevel);
		Touch.Click(Ui + "UpdateCarPanel", "gaizhuangLevelupBtnOnClick");
		Until(Alert + "/mContent", "You do not have enough car parts for this.");
		// The refused second tuning leaves the server's tuning level at 1.
		Assert.Equal(1, (int)Device.Server.State["player"]["cars"][0]["gaizhuangLevel"]);
	}

	[Fact]
	public void ResettingACarTakesItBackToItsFirstLevel()
	{
		Device.EnterMenu();
		Touch.Click(Ui + "CarInfoPanel", "btnOnClick");
		Touch.Click(Ui + "UpdateCarLevelPanel", "levelupBtnOnClick");
		Until(Ui + "CarInfoPanel/gzLevel", "2/10");
		// The reset is sent to the UIController object by its handler name, like the garage
		// arrows.
		Touch.Click("UIController", "resetCarLevelBtnOnClick");
		Until(Ui + "CarInfoPanel/gzLevel", "1/10");
		Assert.Equal(1, (int)Device.Server.State["player"]["cars"][0]["level"]);
	}

	[Fact]
	public void RacePropsAreBoughtFromTheWarehouseInTheNumberSlid()
	{
		const string Shield = "WareHouseMessageCenter/WarehousePanel/PropPanel/MainGrid/spwanItem_0";
		Device.EnterMenu();
		Touch.Click("WareHouseMessageCenter", "OnPanelStartPoint");
		Device.Until(() => Device.Shown("WareHouseMessageCenter/WarehousePanel/PropTab"), "the warehouse");
		Touch.Click("WareHouseMessageCenter/WarehousePanel/PropTab");
		Until(Shield + "/buyItemNumLabel", "3");
		Touch.Click(Shield, "itemOnClick");
		// 5600 gold buys at most 56 shields at the 100 gold each that the later steps show.
		Assert.Equal("56", Device.Text(Ui + "ShopBuyItemConfirmCtrl/canBuyTotalCount"));
		// 0.05 of the slider sets 3 shields: the price reads 300 and the count goes from 3 to 6.
		Touch.Find(Ui + "ShopBuyItemConfirmCtrl").SendMessage("OnBuySliderChange", 0.05f);   // the slider, as NGUI sends its value
		Assert.Equal("300", Device.Text(Ui + "ShopBuyItemConfirmCtrl/buyItemTotalPrice"));
		Touch.Click(Ui + "ShopBuyItemConfirmCtrl", "buyBtnOnClick");
		Until(Shield + "/buyItemNumLabel", "6");
		Device.Until(() => Gold() == "5300", "the gold after the purchase");
		// A second purchase without moving the slider buys one shield: the count reaches 7 and the
		// gold drops by 100.
		Touch.Click(Shield, "itemOnClick");   // and once more
		Touch.Click(Ui + "ShopBuyItemConfirmCtrl", "buyBtnOnClick");
		Until(Shield + "/buyItemNumLabel", "7");
		Device.Until(() => Gold() == "5200", "the gold after the second purchase");
		Touch.Click("WareHouseMessageCenter", "OnBackButtonClick");
		// Leaving the warehouse removes its list, so the item is no longer shown.
		Assert.False(Device.Shown(Shield));   // the list goes with the warehouse
	}

	[Fact]
	public void ShopListsLoadAndStaminaIsRefilled()
	{
		Device.EnterMenu();
		// Stamina is lowered first so that the refill later has something to fill.
		Stamina(2);
		Touch.Click("UIController", "buyGoldBtnOnClick");
		Until(Shop + "1/name", "5000金币");
		Touch.Click("UIController/ShopPanelCrtl", "showShopGemBtnOnClick");
		Until(Shop + "1/name", "300钻石");
		Touch.Click("UIController/ShopPanelCrtl", "showShopTiliBtnOnClick");
		Until(Shop + "0/name", "体力补满");
		Touch.Click(Shop + "0", "itemOnClick");
		Assert.Equal("Refill stamina?", Device.Text(Ui + "ShopBuyTiliConfirmCtrl/buyTit"));
		Touch.Click(Ui + "ShopBuyTiliConfirmCtrl", "buyBtnOnClick");
		// The refill costs 5 gems: 100 − 5 = 95.
		Until(Ui + "TopUserInfoPanel/userTili/label", "10  MAX");
		Device.Until(() => Gem() == "95", "the gems after the refill");
	}

	[Fact]
	public void StaminaIsRefusedAtFiveAndBoughtAtOnceAtZero()
	{
		Device.EnterMenu();
		Stamina(5);
		Touch.Click("UIController", "buyTiliBtnOnClick");
		Until(Shop + "0/name", "体力补满");
		Touch.Click(Shop + "0", "itemOnClick");
		// Stamina of 5 is refused with this message. The server's value stays 5.
		Until(Alert + "/mContent", "Your stamina is still high. Come back when it runs low.");
		Touch.Click(Alert, "leftBtnOnClick");
		Assert.Equal(5, (int)User["tili"]);

		Stamina(0);
		Touch.Click(Shop + "0", "itemOnClick");
		// At 0 the purchase goes ahead straight from the item tap, with no confirmation.
		Until(Ui + "TopUserInfoPanel/userTili/label", "10  MAX");   // no confirmation to tap
	}

	[Fact]
	public void GoldIsBoughtWithGemsAndGemsWithAPaidOrder()
	{
		Device.EnterMenu();
		Touch.Click("UIController", "buyGoldBtnOnClick");
		Until(Shop + "0/name", "1000金币");
		Touch.Click(Shop + "0", "itemOnClick");
		Assert.Equal("Buy 1000金币?", Device.Text(Ui + "ShopBuyGoldConfirmCtrl/buyTit"));
		Touch.Click(Ui + "ShopBuyGoldConfirmCtrl", "buyBtnOnClick");
		// 1000 gold for 10 gems: 5600 + 1000 = 6600 and 100 − 10 = 90.
		Device.Until(() => Gold() == "6600" && Gem() == "90", "the gold bought with gems");

		Touch.Click("UIController/ShopPanelCrtl", "showShopGemBtnOnClick");
		Until(Shop + "0/name", "60钻石");
		Billing.Paid = true;   // the player pays at the store, which confirms the order to the server
		try
		{
			// Adds the next order ID the server will issue, "ORD" plus its counter plus one, to
			// the paid orders, so the order this purchase creates is already paid.
			Device.Server.State["paidOrders"].AsArray().Add("ORD" + ((int)Device.Server.State["seq"] + 1));
			Touch.Click(Shop + "0", "itemOnClick");
			Touch.Click(Ui + "ShopBuyGemConfirmCtrl", "buyBtnOnClick");
			// 90 + 60 = 150.
			Device.Until(() => Gem() == "150", "the gems paid for");
		}
		finally { Billing.Paid = false; }
	}

	[Fact]
	public void AnUnpaidGemOrderStopsWithAMessage()
	{
		Device.EnterMenu();
		Touch.Click("UIController", "buyGemBtnOnClick");
		Until(Shop + "0/name", "60钻石");
		Touch.Click(Shop + "0", "itemOnClick");
		// The price per item is 6, shown in the confirm dialog.
		Assert.Equal("6", Device.Text(Ui + "ShopBuyGemConfirmCtrl/buyItemPerPrice"));
		Touch.Click(Ui + "ShopBuyGemConfirmCtrl", "buyBtnOnClick");
		Until(Alert + "/mContent", "Payment was not completed. No gems were added.");
		Assert.False(Device.Shown(Ui + "ShopBuyGemConfirmCtrl"));
		// The unpaid order leaves the server's gems at the seeded 100.
		Assert.Equal(100, (int)User["gem"]);
	}
}
