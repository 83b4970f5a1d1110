/*
 * Collects a prize result: user info, and cars, copilots and car parts each kept as a count string
 * beside an untyped list, plus a gold amount, a part key and an error flag.
 */
using UnityEngine;
using System.Collections;

public class CUserBugRandomItem
{
	/// <summary>
	/// Stays Copilot unless a caller sets another kind.
	/// </summary>
	public HttpRandomType Type = HttpRandomType.Copilot;

	public UserInfoModel	userInfo;

	/************** 汽泡的数量 ***************/
	public string			prizeCarNum;
	public ArrayList		userCarList;

	/************** 报告长官的数量 ***************/
	public string			prizeCopilotNum;
	public ArrayList		userCopilotList;

	/************** 赛车配件的数量 ***************/
	public string			prizeCarpartsNum;
	public ArrayList		prizeCarpartsList;

	/************** 奖池的金币 ***************/
	public string			prizeGoldNum;

	/************** partPk **backup 为了ItemMessage做出来的 ***************/
	public string			mToyInfo_Pk;

	/************** 是否正确返回数据 ***************/
	public bool			bWrongData;
}
