// The Menu's warehouse (car parts), copilots (mine and the shop's) and the tasks/announcements panel:
// their roots and the inspector wiring the code cannot find by itself. The entry buttons of the Menu
// send OnPanelStartPoint (warehouse, tasks) and OnCopilotModuleStartEnteryPoint (copilots) to these roots.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void WarehouseAndCopilots(MainController main, UIController ui)
	{
		// the warehouse. The list controller sits on the always-active root, as the combine dialog
		// sends to it and its network action runs on it while the panel is hidden behind the dialog.
		WareHouseMessageCenter ware = Root<WareHouseMessageCenter>("WareHouseMessageCenter");
		GameObject wareGo = ware.gameObject;
		WarehousePanel warePanel = Panel(wareGo, "WarehousePanel").AddComponent<WarehousePanel>();
		ware.WarehousePanel = warePanel;
		warePanel.XMLPath_MyWareHouse = "NothingInList/MyWareHouse";
		warePanel.XMLPath_Prop = "NothingInList/Prop";
		// Both tabs send to the root, which stays active while the panel is hidden.
		warePanel.TabListObject = new List<GameObject> { Button(warePanel.gameObject, "WareHouseTab", wareGo, "OnWareHouseButtonClick"), Button(warePanel.gameObject, "PropTab", wareGo, "OnPropButtonClick") };
		MyWarehouseListController parts = wareGo.AddComponent<MyWarehouseListController>();
		wareGo.AddComponent<MyPanelController>();
		warePanel.MyWarehouseListController = parts;
		// The grid sits inside the panel even though its controller is on the root.
		parts.MainGrid = Child(warePanel.gameObject, "MainGrid");
		parts.ItemClickSendMessageFunction = "OnMyCarPartItemClick";
		parts.MyWarehouseDialog_View = Panel(wareGo, "ViewDialog").AddComponent<MyWarehouseDialog>();
		parts.MyWarehouseDialog_Combination = Panel(wareGo, "CombinationDialog").AddComponent<MyWarehouseDialog>();
		// The combine dialog answers to the root, where the list controller is.
		parts.MyWarehouseDialog_Combination.SendMessageObject = wareGo;
		parts.MyWarehouseDialog_Combination.SendMessageFunction = "OnMyWareHouseDialogCombinationClick";
		// the Props tab: its list shows in the panel and goes with it; its controller (UIController.MyMenuMyPropPanelCtrl too)
		// stays on the UIController, where the list still loads while the buy dialog hides the panel
		MyMenuMyPropPanelController props = Child(ui.gameObject, "MyMenuMyPropPanelCtrl").AddComponent<MyMenuMyPropPanelController>();
		props.gameObject.AddComponent<MyPanelController>();
		props.MainPanel = Child(warePanel.gameObject, "PropPanel");
		// The props panel gets a clipping UIPanel and a UIDraggablePanel on the same object so its
		// list can scroll.
		props.MainPanel.AddComponent<UIPanel>().gameObject.AddComponent<UIDraggablePanel>();
		props.MainGrid = Child(props.MainPanel, "MainGrid");

		// my copilots and the copilot shop. The services run on the always-active root.
		MessageCenter_MyCopilotAndBuyCopilot copilots = Root<MessageCenter_MyCopilotAndBuyCopilot>("MessageCenter_MyCopilotAndBuyCopilot");
		GameObject cGo = copilots.gameObject;
		CopilotManagement management = Panel(cGo, "CopilotPanel").AddComponent<CopilotManagement>();
		GameObject cPanel = management.gameObject;
		// Loaded copilot lists are answered to the panel, not to this root.
		copilots.SendMessageObject = cPanel;
		copilots.SendMessageFunction = "onLoadMyCopilotListCallFunction";
		management.XMLPath_MyCopilot = "NothingInList/MyCopilot";
		management.XMLPath_BuyShopCopilot = "NothingInList/BuyShopCopilot";
		management.TabMyCopilot = Button(cPanel, "MyCopilot", cPanel, "OnTabButtonClick");
		management.TabBuyCopilot = Button(cPanel, "BuyCopilot", cPanel, "OnTabButtonClick");
		HttpService_GetShopCopilotList shopList = cGo.AddComponent<HttpService_GetShopCopilotList>();
		shopList.SendMessageObject = cPanel;
		shopList.SendMessageFunction = "onLoadBuyShopCopilotListCallFunction";
		HttpService_BuyShopCopilot buy = cGo.AddComponent<HttpService_BuyShopCopilot>();
		buy.SendMessageObject = cPanel;
		// Buying and using a copilot both answer to the same callback.
		buy.SendMessageFunction = "onLoadUseCopilotListCallFunction";
		HttpService_UseCurrentCopilot use = cGo.AddComponent<HttpService_UseCurrentCopilot>();
		use.SendMessageObject = cPanel;
		use.SendMessageFunction = "onLoadUseCopilotListCallFunction";
		cGo.AddComponent<HttpService_GetMyCopilotListItem>();
		Panel(cGo, "CopilotUseConfirm").AddComponent<MCCDialogManagement_CopilotUse>();

		MyCopilotItemListController mine = Child(cPanel, "MyCopilotList").AddComponent<MyCopilotItemListController>();
		mine.gameObject.AddComponent<MyPanelController>();
		mine.ItemClickSendMessageFunction = "OnMyCopilotClick";
		mine.CopilotCharacterDialogView_View = CopilotDialog(cGo, "CopilotViewDialog");
		mine.CopilotCharacterDialogView_Use = CopilotDialog(cGo, "CopilotUseDialog");
		BuyShopCopilotItemListController shop = Child(cPanel, "BuyCopilotList").AddComponent<BuyShopCopilotItemListController>();
		shop.gameObject.AddComponent<MyPanelController>();
		shop.UIController = ui.gameObject;
		shop.ItemClickSendMessageFunction = "OnBuyShopCopilotClick";
		shop.RandomItemClickSendMessageFunction = "OnItemClick";
		// RandomCopilotDialog must already be a direct child of the UIController, so GarageAndShop
		// has to run first. Otherwise Find returns null and this line throws.
		shop.RandomDialogObject = ui.transform.Find("RandomCopilotDialog").gameObject;   // the draw's price dialog (MenuGarageShop.cs)
		shop.CopilotCharacterDialogView = CopilotDialog(cGo, "CopilotBuyDialog");

		// tasks and announcements (UIController.taskPanelCtrl finds the one message center)
		MessageCenter_AnnouncementAndMission tasks = Root<MessageCenter_AnnouncementAndMission>("MessageCenter_AnnouncementAndMission");
		tasks.AnnouncementAndMissionPanel = Panel(tasks.gameObject, "AnnouncementAndMissionPanel");
		tasks.gameObject.AddComponent<HttpService_GetAnnouncement>();
		UserTaskListController taskList = Child(tasks.AnnouncementAndMissionPanel, "UserTaskList").AddComponent<UserTaskListController>();
		taskList.gameObject.AddComponent<MyPanelController>();
		taskList.ItemClickSendMessageFunction = "OnTaskItemClick";
		InCommonUseDialogManagement taskDialog = Panel(tasks.gameObject, "TaskDialog").AddComponent<InCommonUseDialogManagement>();
		// The dialog's receive button answers to the task list.
		taskDialog.TwoButtonCallBackFunction = taskList.gameObject;
		taskDialog.TwoButtonCallBackFunctionName = "OnReceiveButtonClick";
		tasks.AnnouncementGrid = Child(tasks.AnnouncementAndMissionPanel, "AnnouncementGrid").AddComponent<UIGrid>();
	}

	// A copilot card dialog: its Use button's message is set by the code; Fire runs its own service,
	// which answers back to this dialog.
	static CopilotCharacterDialogView CopilotDialog(GameObject root, string name)
	{
		CopilotCharacterDialogView dialog = Panel(root, name).AddComponent<CopilotCharacterDialogView>();
		dialog.UserButtonMessage = Button(dialog.gameObject, "UseButton", dialog.gameObject, "OnUserButtonClickAndShowDialog").GetComponent<UIButtonMessage>();
		// Each dialog gets its own Fire service on the always-active root, named after the dialog,
		// so three dialogs get three services.
		dialog.HttpService_FireCopilot = Child(root, name + "Fire").AddComponent<HttpService_FireCopilot>();
		dialog.HttpService_FireCopilot.SendMessageObject = dialog.gameObject;
		return dialog;
	}
}
