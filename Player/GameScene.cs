// The Game scene: the race. Besides the roots and their wiring, it holds what the race's prefabs hold
// that the code reads (the road pieces of the map files, the pooled items, AI cars and effects, the
// count-down clips' events); all else stays a blank placeholder.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the race in dependency order: road prefabs first, then the game root and the player's
	/// car, then the road builder and pools that need the car, the camera that follows it, and the
	/// gesture input. The UI comes last, and its buttons target the MyUI object, the game root or
	/// the panel they sit in.
	/// </summary>
	static void Game()
	{
		// Runs before anything else is created, so every road prefab's RoadProperty already holds
		// its parsed model when the road builder and pools below come into being.
		Roads();
		MyGame game = Root<MyGame>("Game");

		// the player's car: MyPlayer and the car scripts on one object, as MyPlayer/MyCar find them with GetComponent
		MyPlayer player = Root<MyPlayer>("MyPlayer");
		GameObject car = player.gameObject;
		// Player is one of the four tags that Touch.Screen lists with a position, so the car shows
		// up in a screen dump.
		car.tag = "Player";
		car.AddComponent<MyCar>();
		car.AddComponent<CrashController>();
		car.AddComponent<OilController>();
		car.AddComponent<SoundController>();
		car.AddComponent<CarAnimationController>();
		// The collision box sits on a child, so an enter or leave line that names the car as the
		// other object must give the path of car_collision, because that is where Touch.Trigger
		// finds the Collider.
		Child(car, "car_collision").AddComponent<BoxCollider>();

		MyScene scene = Root<MyScene>("Scene");
		LoopMakeRoad road = scene.gameObject.AddComponent<LoopMakeRoad>();
		road.car = car.transform;
		// All 14 body colours start white; left unset, each would be the zero Color (0,0,0,0),
		// which is transparent black.
		road.arrAiCaiBodyColor = new Color[14];
		for (int i = 0; i < 14; i++) road.arrAiCaiBodyColor[i] = Color.white;
		Pools(Root<MyReusableGObjManager>("Pool"));
		Root<MyGameSounder>("Sounder");

		// The camera object carries both MyCamera and a real Camera component, and it follows the
		// player's car transform.
		MyCamera camera = Root<MyCamera>("Camera");
		camera.gameObject.tag = "MainCamera";
		camera.gameObject.AddComponent<Camera>();
		camera.followTarget = car.transform;
		game.mGameStartCameraAni = camera.gameObject.AddComponent<GameStartCameraAni>();
		Root<MyWind>("Wind").cameraObj = camera.transform;

		// The car is both the tap receiver and the drag receiver, so each tap or drag line reaches
		// the car through InputController.
		Gestures(car, car);

		MyUI ui = Root<MyUI>("GameUI");
		GameObject go = ui.gameObject;
		ui.UIContentBody = Child(go, "Body").transform;
		ui.UIContentTop = Child(go, "Top").transform;
		// These four buttons send to the MyUI object itself; Touch.Click on one of them sends
		// OnClick, and its UIButtonMessage turns that into the named call.
		Button(go, "PauseButton", go, "setGamePause");
		Button(go, "HighSpeedButton", go, "PlayerCarHighSpeedSwitchOnClick");
		Button(go, "BrakeButton", go, "setCarBrakeTrue");
		GameObject view = Button(go, "ViewButton", go, "setGameChangeView");
		ui.GameChangeViewBtnIcon = Child(view, "Icon").AddComponent<UISprite>();
		// ViewButton carries both a UIButtonMessage and a UIButton, and the UIButton's tweenTarget
		// is the Icon child rather than the button.
		view.AddComponent<UIButton>().tweenTarget = ui.GameChangeViewBtnIcon.gameObject;
		ui.goldCountLabel = Child(go, "Gold").AddComponent<UILabel>();
		ui.scoreCountLabel = Child(go, "Score").AddComponent<UILabel>();
		ui.playerCarSpeedLabel = Child(go, "Speed").AddComponent<UILabel>();
		ui.RocketCountLabel = Child(go, "Rockets").AddComponent<UILabel>();
		GameObject energy = Child(go, "Energy");
		energy.AddComponent<TweenRotation>();
		ui.PlayerCarTotalEnergyProgress = Child(energy, "Progress").AddComponent<UISlider>();
		// The foreground must be assigned before the next two lines, because its sprite and alpha
		// tween are added to that foreground object.
		ui.PlayerCarTotalEnergyProgress.foreground = Child(ui.PlayerCarTotalEnergyProgress.gameObject, "Foreground").transform;
		ui.PlayerCarTotalEnergyProgress.foreground.gameObject.AddComponent<UISprite>();
		ui.PlayerCarTotalEnergyProgress.foreground.gameObject.AddComponent<TweenAlpha>();

		// Every Panel starts inactive, so Touch.Click on a button inside the pause, settings or
		// resuming panel fails with "no visible object" until code activates that panel.
		ui.panel_Pause = Panel(go, "PausePanel");
		ui.Panel_PauseBackBg = Panel(go, "PauseBackBg");
		Button(ui.panel_Pause, "ResumeButton", go, "setGameResume");
		// Restart is the only pause button aimed at the game root instead of the MyUI object.
		Button(ui.panel_Pause, "RestartButton", game.gameObject, "setGameReStart");
		Button(ui.panel_Pause, "SettingButton", go, "settingBtnAction");
		Button(ui.panel_Pause, "StopButton", go, "setGameStop");
		ui.Panel_Pause_Setting = Panel(go, "SettingPanel");
		// The settings controller gets MyUI and its two sliders; the OK and Cancel buttons target
		// the settings panel itself, where this controller sits.
		MyUIGamePauseSettingController setting = ui.Panel_Pause_Setting.AddComponent<MyUIGamePauseSettingController>();
		setting.mUI = ui;
		setting.shengyinSwitcher = Child(ui.Panel_Pause_Setting, "Sound").AddComponent<UISlider>();
		setting.yinyueSwitcher = Child(ui.Panel_Pause_Setting, "Music").AddComponent<UISlider>();
		Button(ui.Panel_Pause_Setting, "OkButton", ui.Panel_Pause_Setting, "settingOkBtnAction");
		Button(ui.Panel_Pause_Setting, "CancelButton", ui.Panel_Pause_Setting, "settingCancelBtnAction");
		ui.Panel_Resumeing = Panel(go, "ResumingPanel");

		// the tutorial's tips (UI/UI_Game_Teach): each text and arrow sits in the body that shows, hides and scales it
		Transform teachUI = ((GameObject)Resources.Load("UI/UI_Game_Teach")).transform;
		MyGameTeachController teach = teachUI.GetComponent<MyGameTeachController>();
		teach.msgBody = teachUI.Find("msgBody").gameObject;
		teach.msgContent = teachUI.Find("msgBody/msgContent").GetComponent<UILabel>();
		teach.FinishMsg = teachUI.Find("FinishMsg").gameObject;
		teach.FinishMsg.GetComponent<TweenScale>().eventReceiver = teach.gameObject;   // its clip's end shrinks it again
		teach.FinishMsgContent = teachUI.Find("FinishMsg/FinishMsgContent").GetComponent<UILabel>();
		teach.ChangeTranck = teachUI.Find("ChangeTranck").gameObject;
		teach.ChangeTranckDir = teachUI.Find("ChangeTranck/ChangeTranckDir").GetComponent<UISprite>();
		teach.ChangeTranckHeadIcon = teachUI.Find("ChangeTranck/ChangeTranckHeadIcon").GetComponent<UISprite>();
		teach.SpeedUp = teachUI.Find("SpeedUp").gameObject;
		teach.SpeedUpDir = teachUI.Find("SpeedUp/SpeedUpDir").GetComponent<UISprite>();
		teach.SpeedUpIcon = teachUI.Find("SpeedUp/SpeedUpIcon").GetComponent<UISprite>();

		// the count-down plays its show clip by itself; its clips call back at their ends
		GameObject countDown = Child(go, "CountDown");
		ui.countDownBody = countDown;
		MyUIGameCountDownController count = countDown.AddComponent<MyUIGameCountDownController>();
		countDown.AddComponent<BoxCollider>();
		// ClipEvents both starts and polls its clips through this Animation, so the Animation has
		// to sit on the same object.
		countDown.AddComponent<Animation>();
		ClipEvents clips = countDown.AddComponent<ClipEvents>();
		// The show clip starts at Start; when it stops, ClipEvents sends onShowCountDownAnimFinish
		// to this object. The other two clips report the same way once something plays them.
		clips.autoPlay = "UI_Game_CountDownShowAnimClip";
		clips.events["UI_Game_CountDownShowAnimClip"] = "onShowCountDownAnimFinish";
		clips.events["UI_Game_CountDownShowNumAnimClip"] = "onShowCountDownNumAnimFinish";
		clips.events["UI_Game_CountDownHideAnimClip"] = "onHideCountDownAnimFinish";
		GameObject items = Child(go, "UserItems");
		// One MyUIGameUserItemController is shared: the count-down controller and MyUI hold the
		// same instance.
		count.userItemController = ui.userItemController = items.AddComponent<MyUIGameUserItemController>();
		ui.userItemController.iconLeft = Button(items, "LeftItem", items, "onLeftItemOnClick").AddComponent<UISprite>();
		ui.userItemController.iconRight = Button(items, "RightItem", items, "onRightItemOnClick").AddComponent<UISprite>();
		// Both item buttons send to UserItems, where the shared controller sits, and they stay
		// unclickable until code activates this object.
		items.SetActive(false);

		// The continue panel hangs under the Top content rather than the body, and its Item button
		// sends onLeftItemOnClick to the panel's own controller.
		GameObject more = Panel(ui.UIContentTop.gameObject, "UserContinuePanel");
		ui.userContinueItemCtrl = more.AddComponent<MyUIGameUserContinueItemController>();
		ui.userContinueItemCtrl.mUI = ui;
		Button(more, "Item", more, "onLeftItemOnClick");

		GameObject center = Child(ui.UIContentBody.gameObject, "Center");
		// The result panel is hidden under Center in the body, and ClipEvents polls its Animation
		// for the two result clips.
		ui.resultRallyPanel = Panel(center, "ResultPanel");
		ui.resultRallyPanel.AddComponent<Animation>();
		MyUIRallyResult result = ui.resultRallyPanel.AddComponent<MyUIRallyResult>();
		result.uicontroller = ui;
		result.backBtn = Button(ui.resultRallyPanel, "BackButton", ui.resultRallyPanel, "resultBackBtnOnClick").transform;
		result.shareBtn = Button(ui.resultRallyPanel, "ShareButton", ui.resultRallyPanel, "resultShareBtnOnClick").transform;
		result.scoreLabel = Child(ui.resultRallyPanel, "Score").AddComponent<UILabel>();
		result.goldLabel = Child(ui.resultRallyPanel, "Gold").AddComponent<UILabel>();
		result.goldLabel.gameObject.AddComponent<ValueController>().label = result.goldLabel;
		result.diamondLabel = Child(ui.resultRallyPanel, "Gem").AddComponent<UILabel>();
		result.diamondLabel.gameObject.AddComponent<ValueController>().label = result.diamondLabel;
		clips = ui.resultRallyPanel.AddComponent<ClipEvents>();
		// Both result clips map to one message, so whichever of them plays sends
		// onShowResultAnimFinish2Do once when it ends; if both play and end, the message is sent
		// twice.
		clips.events["UI_Game_ResultNormalAnimClip"] = clips.events["UI_Game_ResultRallyPaimingUpAnimClip"] = "onShowResultAnimFinish2Do";
	}

	// The road pieces: each map file (Environment/Maps/<set>/<road>) holds the road's RoadProperty contents.
	static void Roads()
	{
		// For each set directory on disk under Environment/Maps, every TextAsset in that Resources
		// folder is a map, and the prefab with the same name in the same folder receives the
		// parsed model. For example, map Environment/Maps/A/road1 fills the RoadProperty of prefab
		// Environment/Maps/A/road1.
		foreach (string dir in System.IO.Directory.GetDirectories(System.IO.Path.Combine(Engine.ResourcesPath, "Environment", "Maps")))
		foreach (TextAsset map in Resources.LoadAll("Environment/Maps/" + System.IO.Path.GetFileName(dir), typeof(TextAsset)))
		{
			string set = System.IO.Path.GetFileName(dir);
			GameObject prefab = (GameObject)Resources.Load("Environment/Maps/" + set + "/" + map.name, typeof(GameObject));
			RoadProperty rp = prefab.GetComponent<RoadProperty>();
			// The map text is parsed into a fresh RoadCreatModel, which replaces any model the
			// prefab held.
			rp.rcModel = MyModel.modelWithJsonString<RoadCreatModel>(map.text);
			foreach (RoadContainsModel piece in rp.rcModel.itemRoadContains) prefab.transform.Find(piece.perfabName);
		}
	}

	// The pools of MyReusableGObjManager, as its inspector list holds them: one prefab per kind of goods.
	static void Pools(MyReusableGObjManager pool)
	{
		// The templates hang under an inactive Prefabs root, so Touch.Find ranks them after active
		// objects and Touch.Screen never lists them.
		GameObject prefabs = Root<Transform>("Prefabs").gameObject;
		prefabs.SetActive(false);
		foreach (GameInfo.GoodsType type in System.Enum.GetValues(typeof(GameInfo.GoodsType)))
		{
			string name = type.ToString();
			// None and the kinds whose names start with TypePave_ or ScrapCar_ get no template and
			// no pool entry.
			if (type == GameInfo.GoodsType.None || name.StartsWith("TypePave_") || name.StartsWith("ScrapCar_")) continue;
			GameObject p = Child(prefabs, name);
			p.AddComponent<MyGoodsProperty>().goodsType = type;
			// The branches rely on enum order. Values from AI_car through Static_AICar_jump become
			// AI cars and are tested first, so they win over the item ranges. Otherwise, values up
			// to van or from TeachCheck_TurnLeft on become items, Rocket_Effect gets RocketMove,
			// and any other value keeps only MyGoodsProperty.
			if (type >= GameInfo.GoodsType.AI_car && type <= GameInfo.GoodsType.Static_AICar_jump) AICar(p, type);
			else if (type <= GameInfo.GoodsType.van || type >= GameInfo.GoodsType.TeachCheck_TurnLeft) Item(p, type);
			else if (type == GameInfo.GoodsType.Rocket_Effect) p.AddComponent<RocketMove>();
			pool.poolItems.Add(new MyObjectPoolItem { prefab = p, objType = type, count = 1 });
		}
	}

	/// <summary>
	/// Tags the template MyItems and maps its goods kind to an item kind; any kind without its own
	/// case falls to the default and becomes an obstacle with price 50.
	/// </summary>
	static void Item(GameObject p, GameInfo.GoodsType type)
	{
		MyItemProperty item = p.AddComponent<MyItemProperty>();
		p.tag = "MyItems";
		switch (type)
		{
			case GameInfo.GoodsType.MyGold: item.type = GameInfo.MyItemType.Gold; break;
			case GameInfo.GoodsType.goldBar: item.type = GameInfo.MyItemType.goldBar; break;
			case GameInfo.GoodsType.MyHighSpeedItem: item.type = GameInfo.MyItemType.HighSpeeder; item.amount = 20; break;
			case GameInfo.GoodsType.Magnet: item.type = GameInfo.MyItemType.Magnet; break;
			case GameInfo.GoodsType.Unbeatable: item.type = GameInfo.MyItemType.Unbeatable; break;
			case GameInfo.GoodsType.ProtectShield: item.type = GameInfo.MyItemType.ProtectShield; break;
			case GameInfo.GoodsType.bulletBox: item.type = GameInfo.MyItemType.bulletBox; break;
			case GameInfo.GoodsType.healBox: item.type = GameInfo.MyItemType.healBox; break;
			case GameInfo.GoodsType.giftBox: item.type = GameInfo.MyItemType.giftBox; break;
			case GameInfo.GoodsType.Tool_diamond: item.type = GameInfo.MyItemType.diamond; break;
			// The jump board keeps its item kind but is tagged Obstacle, so Touch.Screen lists it
			// under that tag.
			case GameInfo.GoodsType.JumpBorad: item.type = GameInfo.MyItemType.JumpBorad; p.tag = "Obstacle"; break;
			case GameInfo.GoodsType.TeachCheck_TurnLeft:
			case GameInfo.GoodsType.TeachCheck_TurnRight:
			case GameInfo.GoodsType.TeachCheck_SpeedUp:
			case GameInfo.GoodsType.TeachCheck_Shoot:
				// Teach checkpoints are untagged, so Touch.Screen leaves them out; their
				// FubenTeachTrigger sits on a Trigger child and keeps the template's root
				// transform.
				p.tag = "Untagged";
				FubenTeachTrigger teach = Child(p, "Trigger").AddComponent<FubenTeachTrigger>();
				// TeachCheck_Shoot is the only case left once the first three tests fail, so it
				// gets ShootRocketTip.
				teach.type = type == GameInfo.GoodsType.TeachCheck_TurnLeft ? GameInfo.FubenTeach_Type.TurnTip_Left : type == GameInfo.GoodsType.TeachCheck_TurnRight ? GameInfo.FubenTeach_Type.TurnTip_Right
					: type == GameInfo.GoodsType.TeachCheck_SpeedUp ? GameInfo.FubenTeach_Type.AddSpeedTip : GameInfo.FubenTeach_Type.ShootRocketTip;
				teach.rootTransform = p.transform;
				break;
			default:
				// By enum order, a kind at or after car becomes car_obstacle and an earlier one
				// becomes Box_throwGoods.
				item.type = type >= GameInfo.GoodsType.car ? GameInfo.MyItemType.car_obstacle : GameInfo.MyItemType.Box_throwGoods;
				item.amount = 1;
				item.price = 50;
				p.tag = "Obstacle";
				break;
		}
	}

	static void AICar(GameObject p, GameInfo.GoodsType type)
	{
		p.tag = "AICar";
		MyIteamCarAI ai = p.AddComponent<MyIteamCarAI>();
		// Defense is 150 for kinds from AI_bus through AI_car_van in enum order and 50 for the
		// rest; hp, attack and price are the same for every AI car.
		ai.cpModel = new CarPropertyModel { hp = 100, attack = 50, defense = type >= GameInfo.GoodsType.AI_bus && type <= GameInfo.GoodsType.AI_car_van ? 150 : 50, price = 100 };
		ai.hitCollider = p.AddComponent<BoxCollider>();
		ai.bodyRender = Child(p, "Render").AddComponent<Renderer>();
		ai.mCargoController = Child(p, "Cargo").AddComponent<CargoController>();
		ai.mCarHitFlyController = p.AddComponent<CarHitFlyController>();
		ai.mCarHitTurnTrackController = p.AddComponent<CarHitTurnTrackController>();
		ai.myThrowGoodsCar = p.AddComponent<MyThrowGoodsCar>();
		string name = type.ToString();
		// The tests run in order: a Static_ prefix wins, then Throw_van, then TurnTrackNear_car by
		// exact match, then any other name starting with TurnTrack. TurnTrackNear_car has to be
		// tested before that prefix, because its name also starts with TurnTrack. Anything else is
		// Normal.
		ai.m_carAitype = name.StartsWith("Static_") ? MyIteamCarAI.CarAIType.Static : type == GameInfo.GoodsType.Throw_van ? MyIteamCarAI.CarAIType.TrowGoods
			: type == GameInfo.GoodsType.TurnTrackNear_car ? MyIteamCarAI.CarAIType.TurnTrace_near : name.StartsWith("TurnTrack") ? MyIteamCarAI.CarAIType.TurnTrace : MyIteamCarAI.CarAIType.Normal;
	}

	// Stands in for the animation events of a widget's clips: when a clip that was played ends, its event
	// message is sent to the object, as the clip's event at its last frame does. autoPlay: the clip the
	// Animation plays by itself when the object starts.
	public class ClipEvents : MonoBehaviour
	{
		/// <summary>
		/// A null autoPlay plays nothing at Start.
		/// </summary>
		public string autoPlay;
		/// <summary>
		/// Clip name to the message sent when that clip stops; several clips may share one message.
		/// </summary>
		public Dictionary<string, string> events = new Dictionary<string, string>();

		void Start()
		{
			if (autoPlay != null) animation.Play(autoPlay);
		}

		/// <summary>
		/// Names of the clips seen playing at an earlier LateUpdate and not yet seen stopped.
		/// </summary>
		readonly HashSet<string> playing = new HashSet<string>();

		/// <summary>
		/// A clip reports once per play, on the first LateUpdate that finds it stopped after one
		/// that found it playing. For example, if it plays through frames 1 to 9 and is stopped at
		/// frame 10, the message goes out at frame 10. A clip that starts and stops between two
		/// LateUpdates is never seen and sends nothing.
		/// </summary>
		void LateUpdate()
		{
			foreach (KeyValuePair<string, string> e in events)
			{
				if (animation.IsPlaying(e.Key)) playing.Add(e.Key);
				else if (playing.Remove(e.Key)) SendMessage(e.Value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
