// The Menu's wiring for career missions, rally and PK challenges (jobs 24-29): the panels the code
// loads from prefabs with the inspector values their controllers need, and the fly-in path to the race.
using UnityEngine;

public static partial class Scenes
{
	static partial void MissionsRallyPK(MainController main, UIController ui)
	{
		// the fly-in animation before the race: three path points
		DynamicPathController path = main.DynamicPathCtrl = Child(main.gameObject, "DynamicPathCtrl").AddComponent<DynamicPathController>();
		path.Transform = new Transform[3];
		for (int i = 0; i < path.Transform.Length; i++)
			path.Transform[i] = Child(path.gameObject, "Path" + i).transform;

		// UI_Menu_MissionPanel: four map pages and the places of the mission items on them
		GameObject mission = Child(ui.gameObject, "MissionPanelCtrl");
		mission.AddComponent<UIPanel>();
		mission.AddComponent<TweenPosition>();
		ui.MissionPanelAnimaCtrl = mission.AddComponent<MyPanelAnimaController>();
		MyMenuMapController map = ui.MissionPanelCtrl = mission.AddComponent<MyMenuMapController>();
		map.myAnimaCtrl = ui.MissionPanelAnimaCtrl;
		map.mapItem = new Transform[4];
		for (int i = 0; i < map.mapItem.Length; i++)
		{
			map.mapItem[i] = Child(mission, "Map" + i).transform;
			map.mapItem[i].gameObject.AddComponent<UISprite>();
		}
		for (int i = 0; i < 30; i++)
			map.displayAllItemPos.Add(new Vector3(i % 3 * 150 - 150, i * 190, 0));

		// the PK hall panel (arena, my challenges) and its controller
		ui.CompititionPanel = Child(ui.gameObject, "CompititionPanel");
		ui.CompititionPanel.AddComponent<UIPanel>();
		ui.CompititionPanel.AddComponent<TweenPosition>();
		ui.CompititionPanelAnimaCtrl = ui.CompititionPanel.AddComponent<MyPanelAnimaController>();
		CompetitionManagement pk = ui.CompititionPanel.AddComponent<CompetitionManagement>();
		pk.myAnimaController = ui.CompititionPanelAnimaCtrl;
	}
}
