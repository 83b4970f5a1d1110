// The Menu's garage and shop: the panels get blank placeholders through UIController's
// fields; what the code cannot find by itself is wired here: the shop panel closed until opened (the top
// bar's buttons open it only when it is not active), the upgrade/modify panels' UIController (a
// GameObject field), and the draw service's answer target. The car draw in UIController calls the
// service without InitHttpService_..., so the scene gave it the reward dialog; the copilot draw dialog
// hands the same dialog on (RandomCopilotDialog.OnRandomClick).
using UnityEngine;

public static partial class Scenes
{
	static partial void GarageAndShop(MainController main, UIController ui)
	{
		// the shop panel, closed
		GameObject shop = Panel(ui.gameObject, "ShopPanelCrtl");
		shop.AddComponent<MyPanelController>();
		ui.ShopPanelCrtl = shop.AddComponent<MyMenuShopPanelController>();

		// the upgrade and modify panels send their button to UIController
		ui.UpdateCarLevelPanel = Child(ui.gameObject, "UpdateCarLevelPanel").AddComponent<UpdateCarLevelController>();
		ui.UpdateCarLevelPanel.UIController = ui.gameObject;
		ui.UpdateCarPanel = Child(ui.gameObject, "UpdateCarPanel").AddComponent<UpdateCarController>();
		ui.UpdateCarPanel.UIController = ui.gameObject;

		// the prop purchase's confirm panel, hidden until a prop is clicked, with its slider and the slider's thumb
		ui.ShopBuyItemConfirmCtrl = Panel(ui.gameObject, "ShopBuyItemConfirmCtrl").AddComponent<MyMenuShopBuyItemConfirmController>();
		UISlider slider = ui.ShopBuyItemConfirmCtrl.buySlider = Child(ui.ShopBuyItemConfirmCtrl.gameObject, "buySlider").AddComponent<UISlider>();
		// In NGUI, input only reaches objects with colliders, so both the slider and its thumb get
		// one to be draggable.
		slider.gameObject.AddComponent<BoxCollider>();
		slider.thumb = Child(slider.gameObject, "thumb").transform;
		slider.thumb.gameObject.AddComponent<BoxCollider>();

		// the reward dialog that shows what a draw won
		RewardDialog reward = Panel(ui.gameObject, "RewardDialog").AddComponent<RewardDialog>();
		// Both the gift and background animations run for 1 second.
		reward.Animation_GiftContinueTime = 1f;
		reward.Animation_BlackGroundContinueTime = 1f;
		HttpService_BuyShopCopilotRandomItem draw = Child(ui.gameObject, "HttpService_BuyShopCopilotRandomItem").AddComponent<HttpService_BuyShopCopilotRandomItem>();
		// Every draw answer goes to InitRewardDialog on the reward dialog.
		draw.SendMessageObject = reward.gameObject;
		draw.SendMessageFunction = "InitRewardDialog";
		ui.HttpService_BuyShopCopilotRandomItem = draw;
		reward.HttpService_BuyShopCopilotRandomItem = draw;
		// The reward dialog and the copilot price dialog keep the same target as the service, so a
		// draw started from either lands in the same place.
		reward.HttpServiceSendMessageObject = reward.gameObject;
		reward.HttpServiceSendMessageFunctionName = "InitRewardDialog";

		// the copilot draw's price dialog (BuyShopCopilotItemListController.RandomDialogObject)
		RandomCopilotDialog randomCopilot = Panel(ui.gameObject, "RandomCopilotDialog").AddComponent<RandomCopilotDialog>();
		randomCopilot.HttpService_BuyShopCopilotRandomItem = draw;
		randomCopilot.HttpServiceSendMessageObject = reward.gameObject;
		randomCopilot.HttpServiceSendMessageFunctionName = "InitRewardDialog";
		reward.RandomCopilotDialog = randomCopilot;
	}
}
