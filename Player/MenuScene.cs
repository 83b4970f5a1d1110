// The Menu scene (index 1) and the Loading scene.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the menu's controllers and links the garage both ways: MainController holds the
	/// garage object and the garage holds the main one. The menu's parts are wired afterwards by
	/// three further calls.
	/// </summary>
	static void Menu()
	{
		MainController main = Root<MainController>("MainController");
		UIController ui = Root<UIController>("UIController");
		DThreeController garage = Root<DThreeController>("DThreeController");
		main.DThreeController = garage.gameObject;
		garage.MainController = main.gameObject;
		garage.Camera3dPovit = Child(garage.gameObject, "Camera3dPovit");
		garage.Camera3dPovit.AddComponent<ViewControll>();
		Root<MySound>("MySound");
		// Taps go to the UI controller and drags go to the garage.
		Gestures(ui.gameObject, garage.gameObject);
		ui.teachTipsCtrl = new MyMenuTeachTipsController[6];
		// Six tip controllers, on children TeachTips0 to TeachTips5, in index order.
		for (int i = 0; i < ui.teachTipsCtrl.Length; i++)
			ui.teachTipsCtrl[i] = Child(ui.gameObject, "TeachTips" + i).AddComponent<MyMenuTeachTipsController>();
		GarageAndShop(main, ui);
		WarehouseAndCopilots(main, ui);
		MissionsRallyPK(main, ui);
	}

	// The wiring each part of the menu needs, one file each.
	static partial void GarageAndShop(MainController main, UIController ui);
	static partial void WarehouseAndCopilots(MainController main, UIController ui);
	static partial void MissionsRallyPK(MainController main, UIController ui);

	static void Loading()
	{
		Root<LoadingUIController>("LoadingUIController");
	}
}
