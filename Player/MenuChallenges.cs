// The Menu's wiring for career missions, rally and PK challenges: the panels the code
// loads from prefabs or finds by tag, with the inspector values their controllers need, and the
// fly-in path to the race. The rally panels need nothing beyond their blank placeholders.
using UnityEngine;

public static partial class Scenes
{
	static partial void MissionsRallyPK(MainController main, UIController ui)
	{
		// the fly-in animation before the race: three path points
		DynamicPathController path = main.DynamicPathCtrl = Child(main.gameObject, "DynamicPathCtrl").AddComponent<DynamicPathController>();
		// The array length sets how many children are looked up: Path0, Path1 and Path2.
		path.Transform = new Transform[3];
		for (int i = 0; i < path.Transform.Length; i++)
			path.Transform[i] = Child(path.gameObject, "Path" + i).transform;

		// UI_Menu_MissionPanel: four map pages and the places of the mission items on them
		GameObject mission = Child(ui.gameObject, "MissionPanelCtrl");
		mission.AddComponent<UIPanel>();
		mission.AddComponent<TweenPosition>();
		ui.MissionPanelAnimaCtrl = mission.AddComponent<MyPanelAnimaController>();
		MyMenuMapController map = ui.MissionPanelCtrl = mission.AddComponent<MyMenuMapController>();
		// The map shares the panel's animation controller, so this must come after that controller
		// is added.
		map.myAnimaCtrl = ui.MissionPanelAnimaCtrl;
		map.mapItem = new Transform[4];
		for (int i = 0; i < map.mapItem.Length; i++)
		{
			map.mapItem[i] = Child(mission, "Map" + i).transform;
			map.mapItem[i].gameObject.AddComponent<UISprite>();
		}
		// Thirty slots in three columns at x = -150, 0 and 150, each 190 further in y. For
		// example, i = 4 gives x = 4 % 3 * 150 - 150 = 0 and y = 760.
		for (int i = 0; i < 30; i++)
			map.displayAllItemPos.Add(new Vector3(i % 3 * 150 - 150, i * 190, 0));

		// the PK hall (arena and my challenges) with its two tabs, the "not finished" and "not collected"
		// filters of my challenges and its two challenge buttons
		GameObject hall = ui.CompititionPanel = Child(ui.gameObject, "CompititionPanel");
		hall.AddComponent<UIPanel>();
		hall.AddComponent<TweenPosition>();
		ui.CompititionPanelAnimaCtrl = hall.AddComponent<MyPanelAnimaController>();
		CompetitionManagement pk = hall.AddComponent<CompetitionManagement>();
		pk.myAnimaController = ui.CompititionPanelAnimaCtrl;
		pk.XMLPath_PKMatch = "NothingInList/PKMatch";
		pk.XMLPath_MyPKMatch = "NothingInList/MyPKMatch";
		pk.NotificationButtonInterface = Child(hall, "Tabs").AddComponent<NotificationButtonInterface>();
		// The tab buttons report to the UIController's object.
		pk.NotificationButtonInterface.ControllerObject = ui.gameObject;
		// Both tabs send the same handler; it tells them apart by the clicked button.
		Button(pk.NotificationButtonInterface.gameObject, "ArenaTab", pk.NotificationButtonInterface.gameObject, "OnTabButtonClick");
		Button(pk.NotificationButtonInterface.gameObject, "MyChallengeTab", pk.NotificationButtonInterface.gameObject, "OnTabButtonClick");
		pk.NotificationButtonInterface.NotificationTip = Child(hall, "TabTip");
		Button(hall, "NotFinishButton", ui.gameObject, "loadMyNotFinishMatchListBtnOnClick");
		Button(hall, "NotGetGoldButton", ui.gameObject, "loadMyNotGetGoldMatchListBtnOnClick");
		pk.GoButtonForWorld = Button(hall, "WorldChallengeButton", hall, "OnChallengeButtonClick");
		// Both challenge buttons share one handler; the StartGameType on each button says how the
		// challenge starts.
		pk.GoButtonForWorld.AddComponent<StartGameType>().mType = StartGameChooseType.WorldPlayer;
		pk.GoButtonForWechat = Button(hall, "WeChatChallengeButton", hall, "OnChallengeButtonClick");
		pk.GoButtonForWechat.AddComponent<StartGameType>().mType = StartGameChooseType.WeChatPlayer;

		MyMenuShopController arena = pk.myMenuShopController = Child(hall, "ArenaList").AddComponent<MyMenuShopController>();
		arena.UIController = ui.gameObject;
		// This writes to the loaded prefab, so every row copied from it later carries the callback
		// name.
		ArenaItem arenaRow = BlankPrefabWith<ArenaItem>("UI/CompititionItem/ArenaItem");
		arenaRow.CallBackFunction = "OnArenaItemClick";
		arena.ArenaItemPrefab = arenaRow.gameObject;
		MyMenuRallyItemListController mine = pk.myMenuPKMatchController = Child(hall, "MyChallengeList").AddComponent<MyMenuRallyItemListController>();
		mine.UIController = ui.gameObject;
		MyChallengeItem mineRow = BlankPrefabWith<MyChallengeItem>("UI/CompititionItem/MyChallengeItem");
		mineRow.CallBackFunction = "OnMyChallengeItemClick";
		mine.MyChallengePrefab = mineRow.gameObject;

		// the PK panels and dialogs, and the message center (found by its tag) that the list rows send to
		ItemMessageController center = Root<ItemMessageController>("PKMessageCenter");
		GameObject c = center.gameObject;
		// The list rows find the message center by this tag.
		c.tag = "MessageCenter";
		// One panel component is held by both the center and the MainController; they must stay
		// the same object.
		AcceptChallengePanel accept = center.AcceptChallengePanel = main.AcceptChallengePanel = Panel(c, "AcceptChallengePanel").AddComponent<AcceptChallengePanel>();
		accept.BuyPropsModuleObject = BuyPropsModuleOf(accept.gameObject, main);
		// One component is held in four fields; replacing it in one place leaves the other three
		// stale.
		CreateChallengeMatchPanel create = center.CreateChallengeMatchPanel = main.CreateChallengeMatchPanel = ui.CreateChallengeMatchPanel = pk.CreateChallengeMatchPanel
			= Panel(c, "CreateChallengeMatchPanel").AddComponent<CreateChallengeMatchPanel>();
		create.buyModule = BuyPropsModuleOf(create.gameObject, main);
		create.CreateMatchCallBackObject = ui.gameObject;
		create.CreateMatchCallBackFunction = "OnCreatePkMatch";
		create.betModule = Child(create.gameObject, "betModule").AddComponent<BetModule>();
		create.betModule.XML_Gold = "MenuSceneStr/Gold";
		create.betModule.XML_Gem = "MenuSceneStr/Gem";
		// the match is created (world or WeChat) by this controller while the panel is shown: its actions run on it
		create.CreatePkMatchToWeChatPanelController = ui.CreatePkMatchToWeChatPanelCtrl = main.CreatePkMatchToWeChatPanelCtrl
			= Child(create.gameObject, "CreatePkMatchToWeChat").AddComponent<CreatePkMatchToWeChatPanelController>();
		// the result panel and the dialogs: the buttons the code shows as the result asks are hidden at first
		ViewChallengeResultsPanel view = center.ViewChallengeResultsPanel = main.ViewChallengeResultsPanel = Panel(c, "ViewChallengeResultsPanel").AddComponent<ViewChallengeResultsPanel>();
		// Default, GetBonus and ReChallenge start hidden; the result decides which one shows.
		ResultsButtonModuleManagement buttons = view.ResultsButtonModule = Child(view.gameObject, "ResultsButtonModule").AddComponent<ResultsButtonModuleManagement>();
		buttons.PanelObject = view.gameObject;
		buttons.Default = HiddenChild(buttons.gameObject, "Default");
		buttons.GetBonus = HiddenChild(buttons.gameObject, "GetBonus");
		buttons.ReChallenge = HiddenChild(buttons.gameObject, "ReChallenge");
		center.MCCDialogManagement_NotFinish = main.continuePKMatchPanel = Panel(c, "ContinueDialog").AddComponent<MCCDialogManagement>();
		center.MCCDialogManagement_Wait = main.waitPKMatchPanel = Panel(c, "WaitDialog").AddComponent<MCCDialogManagement>();
		MCCDialogManagement_AutoFinish finished = center.MCCDialogManagement_AutoFinish = main.autoFinishPanel = Panel(c, "AutoFinishDialog").AddComponent<MCCDialogManagement_AutoFinish>();
		finished.FaileObject = HiddenChild(finished.gameObject, "FaileObject");
		finished.GetBonusObject = HiddenChild(finished.gameObject, "GetBonusObject");
		finished.HttpService_SetPKMatchInformationRead = c.AddComponent<HttpService_SetPKMatchInformationRead>();   // runs after the dialog closed
	}

	// A BuyPropsModule with its services: the shop's props come back to CombieData, a bought prop to ClickBuySuccess.
	static BuyPropsModule BuyPropsModuleOf(GameObject panel, MainController main)
	{
		BuyPropsModule props = Child(panel, "BuyPropsModule").AddComponent<BuyPropsModule>();
		props.HttpService_GetShopList = props.gameObject.AddComponent<HttpService_GetShopList>();
		props.HttpService_GetShopList.SendMessageFunction = "CombieData";
		props.HttpService_ClickToBuyProps = props.gameObject.AddComponent<HttpService_ClickToBuyProps>();
		props.HttpService_ClickToBuyProps.MainController = main;
		props.HttpService_ClickToBuyProps.SendMessageFunction = "ClickBuySuccess";
		return props;
	}

	/// <summary>
	/// Returns the child already inactive; whoever uses it has to show it.
	/// </summary>
	static GameObject HiddenChild(GameObject parent, string name)
	{
		GameObject o = Child(parent, name);
		o.SetActive(false);
		return o;
	}

	// A prefab that is not written: the blank prefab of that path carrying the component, whose inspector
	// values the caller sets (each copy made from it gets them).
	static T BlankPrefabWith<T>(string path) where T : Component
	{
		// The path must exist under Resources, or the cast gives null and the next line throws.
		GameObject prefab = (GameObject)Resources.Load(path);
		T[] found = prefab.GetComponents<T>();
		// An existing component is reused, so repeated calls never stack a second one on the
		// prefab.
		return found.Length > 0 ? found[0] : prefab.AddComponent<T>();
	}
}
