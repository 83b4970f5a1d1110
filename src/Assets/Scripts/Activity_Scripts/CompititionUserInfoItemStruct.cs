/*
 * Holds plain display values for one result card; PrefabComController.InitItemData copies them
 * onto its widgets.
 */
using UnityEngine;

public class CompititionUserInfoItemStruct {
	public string CupIcon;
	public string ResultsTitle;
	public string UserName;
	public string UserLevel;
	public string UserScore;
	public string CarName;
	public string CarIcon;
	public bool isWin;
	public string UserRoleTitle;
}
