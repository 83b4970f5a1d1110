// The game's scenes, as the Unity player would load them: for each, the root objects and components
// the scene holds and the wiring between them that the code cannot find by itself. Everything else
// is a blank placeholder (see stubs/UnityEngine). Scene index = order of registration.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Launch", Launch);
		Engine.RegisterScene("Menu", Menu);
		Engine.RegisterScene("Loading", Loading);
		Engine.RegisterScene("Game", Game);
		Engine.RegisterScene("QA", QA);
	}

	static void Launch()
	{
		MyLaunch launch = Root<MyLaunch>("Launch");
		MyLaunchUI ui = Root<MyLaunchUI>("LaunchUI");
		GameObject go = ui.gameObject;
		launch.testBtn = Button(launch.gameObject, "testBtn", launch.gameObject, "newTestUserCheckInfoAction").AddComponent<UIButton>();

		ui.startBtn = Button(go, "startBtn", go, "onStartBtnOnClick").AddComponent<UIButton>();
		ui.startBtn.gameObject.AddComponent<TweenScale>();
		ui.startBtn.gameObject.SetActive(false);

		ui.LoginPanel = Panel(go, "LoginPanel");
		ui.LoginPanel.AddComponent<LoginPanelType>().PanelType = EnumLoginPanelType.LoginPanel;
		ui.LoginPanelUserNameLabel = Child(ui.LoginPanel, "UserName").AddComponent<UIInput>();
		ui.LoginPanelUserPasswordLabel = Child(ui.LoginPanel, "Password").AddComponent<UIInput>();
		Button(ui.LoginPanel, "LoginButton", go, "OnLoginButtonClick").AddComponent<LoginButtonType>().CurrentButtonType = CurrentLoginButtonType.NetServiceLogin;
		ui.QuickPlayGameObject = Button(ui.LoginPanel, "QuickPlayButton", go, "OnLoginButtonClick");
		ui.QuickPlayGameObject.AddComponent<LoginButtonType>().CurrentButtonType = CurrentLoginButtonType.ImmediacyLogin;
		Button(ui.LoginPanel, "RegistButton", go, "OnRegistPanelButtonClick");
		ui.LoginPanelBackButtonObject = Button(ui.LoginPanel, "BackButton", go, "OnLoginBackButtonClick");
		Child(ui.LoginPanel, "ForgetLabel").AddComponent<ForgetController>();

		ui.RegistPanel = Panel(go, "RegistPanel");
		ui.RegistPanelUserNameLabel = Child(ui.RegistPanel, "UserName").AddComponent<UIInput>();
		ui.RegistPanelUserPasswordLabel = Child(ui.RegistPanel, "Password").AddComponent<UIInput>();
		Button(ui.RegistPanel, "RegistButton", go, "OnRegistPanelRegistButtonClick");
		Button(ui.RegistPanel, "BackButton", go, "OnRegistPanelBackButtonClick");

		ui.SerUserInfoPanel = Panel(go, "SerUserInfoPanel");
		ui.UserNameInput = Child(ui.SerUserInfoPanel, "UserName").AddComponent<UIInput>();
		Button(ui.SerUserInfoPanel, "OkButton", go, "setUserNameAction");
		Button(ui.SerUserInfoPanel, "BoyButton", go, "setRegBoyAction");
		Button(ui.SerUserInfoPanel, "GirlButton", go, "setRegGirlAction");
		Button(ui.SerUserInfoPanel, "BackButton", go, "OnSetPlayerInfoPanelBackButtonClick");

		ui.BindPanelObject = Button(go, "BindPanel", go, "OnBindButtonClick");
		ui.BindPanelObject.AddComponent<BindButtonType>();
		ui.BindPanelLabel = Child(ui.BindPanelObject, "BindLabel").AddComponent<UILabel>();
		ui.BindPanelObject.SetActive(false);
	}

	// --- building blocks ---

	public static T Root<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent.transform;
		return o;
	}

	// The scene's InputController: it hands the finger gestures on to the tap and drag receivers its inspector lists.
	public static void Gestures(GameObject taps, GameObject drags)
	{
		InputController input = Root<InputController>("Input");
		input.ClickReceiverList = new GameObject[] { taps };
		input.DragReceiverList = new GameObject[] { drags };
	}

	// A panel that the scene holds hidden until the code shows it.
	public static GameObject Panel(GameObject parent, string name)
	{
		GameObject o = Child(parent, name);
		o.AddComponent<UIPanel>();
		o.SetActive(false);
		return o;
	}

	// A button whose UIButtonMessage sends functionName to target, as wired in the inspector.
	public static GameObject Button(GameObject parent, string name, GameObject target, string functionName)
	{
		GameObject o = Child(parent, name);
		UIButtonMessage m = o.AddComponent<UIButtonMessage>();
		m.target = target;
		m.functionName = functionName;
		return o;
	}
}
