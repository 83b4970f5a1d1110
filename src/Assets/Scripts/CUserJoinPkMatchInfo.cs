/*
 * Carries player name, level and current car details, filled by getUserJoinPkMatchInfo.
 */
using UnityEngine;

public class CUserJoinPkMatchInfo {

	public string userName;
	public int userLevel;
	public string userCarPk;
	public string userCarName;
	public int userCarLevel;
	public CUserJoinPkMatchInfo ()
	{
	}
}
