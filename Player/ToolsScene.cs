// The QA scene: the authoring, QA and diagnostic tools that a developer's scene holds.
using UnityEngine;

public static partial class Scenes
{
	static void QA()
	{
		// 38: an item-block layout that MapBuilderOfItemBlockDataFileMaker prints as JSON when it starts
		GameObject maker = Root<MapBuilderOfItemBlockDataFileMaker>("ItemBlockDataFileMaker").gameObject;
		Child(maker, "group_1").AddComponent<MapBuilderOfItemGroupMaker>().key = "group_1";
		// Find returns the group_1 just created above, and its key matches its name.
		MapBuilderOfItemBlockMaker block = Child(maker.transform.Find("group_1").gameObject, "block_1").AddComponent<MapBuilderOfItemBlockMaker>();
		block.key = "block_1";
		block.des = "coins and a car";
		block.itemBlockBody = Child(block.gameObject, "body");
		MapBuilderOfItemBlock coin = Child(block.itemBlockBody, "coin").AddComponent<MapBuilderOfItemBlock>();
		coin.ipk = "coin";
		coin.len = "5";
		coin.type = "1";
		// Positions are local to the block's body.
		coin.transform.localPosition = new Vector3(2f, 1.2f, 3f);
		MapBuilderOfCar car = Child(block.itemBlockBody, "car").AddComponent<MapBuilderOfCar>();
		car.ipk = "aicar_01";
		car.type = "2";
		car.transform.localPosition = new Vector3(-1f, 0f, 9f);

		// 39, 40: the level-editing field helpers and the service-assignment shot test (its OnGUI button)
		Root<EditorGUIUse>("EditorGUIUse");
		Root<ShotQATestCS>("ShotQATest");

		// 41: the copilot-list test harness, its buttons and the copilot panel it fills
		UIController ui = Root<UIController>("UIController");
		ui.mainController = Child(ui.gameObject, "mainController").AddComponent<MainController>();
		ui.mainController.gameObject.SetActive(false);   // no menu here: the UIController's MainController sleeps
		TestManagement test = Root<TestManagement>("TestManagement");
		test.HttpService_GetMyCopilotListItem = Root<HttpService_GetMyCopilotListItem>("HttpService_GetMyCopilotListItem");
		test.SendMessageObject = Root<CopilotManagement>("CopilotPanel").gameObject;
		// The copilot panel starts hidden; the test sends its list to this panel.
		test.SendMessageObject.SetActive(false);
		test.SendMessageFunction = "onLoadMyCopilotListCallFunction";
		Button(test.gameObject, "TestButton", test.gameObject, "OnTestButtonClick");
		Button(test.gameObject, "BackButton", test.gameObject, "OnBackButtonClick");

		// 42: the frame-rate label
		GameObject fps = Root<UILabel>("Fps").gameObject;
		fps.AddComponent<Fps>();
		fps.AddComponent<MyFPS>();
	}
}
