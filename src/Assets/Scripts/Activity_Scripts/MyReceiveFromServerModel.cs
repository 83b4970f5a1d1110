/*
 * A plain holder with no behaviour of its own. The two lists carry PK matches and groups, and the
 * other fields describe one match's creator, joiner, winner and gold.
 */
using UnityEngine;
using System.Collections;

//PK 比赛的列表和结果, 交给比赛界面显示
public class MyReceiveFromServerModel {
	/// <summary>
	/// listCount is a separate field, and nothing here keeps it equal to either list's Count.
	/// </summary>
	public int listCount;
	public ArrayList pkMatchList;
	public ArrayList pkGroupList;

	public string createPkMatchUserId;
	public string createPkMatchUserName;
	public int createPkMatchUserLevel;
	public int createPkMatchUserScore;
	public string createPkMatchUserCarName;
	public string createPkMatchUserCarPK;
	public int createPkMatchUserCarLevel;

	public string joinPkMatchUserId;
	public string joinPkMatchUserName;
	public int joinPkMatchUserLevel;
	public int joinPkMatchUserScore;
	public string joinPkMatchUserCarName;
	public string joinPkMatchUserCarPK;
	public int joinPkMatchUserCarLevel;

	public string winUserId;
	public CompititionResultType isUserWin;
	public int matchGold;

	public MyReceiveFromServerModel() {
	}
}
