/*
 * Models for the competition feature, each filled from LitJson data key by key after the base
 * MyModel parse. A group carries entry costs and prizes, a match item describes one match between
 * a creating and a joining player, and each player's side is a CompititionMatchItemUserInfoModel
 * that nests a CarModel and a CopilotInfoModel, so parsing a match recurses into car properties
 * and copilot effects.
 */
using UnityEngine;


public class CompititionGroupModel:MyModel
{
	public int id;
	public string title;
	public int gold;
	public int gem;
	public int prizeGold;
	public int prizeGem;
	public string note;
	public CompititionGroupModel() {
	}
	
	/// <summary>
	/// Reads id, title, the gold and gem costs, the prizes and note from keys of the same names.
	/// </summary>
	public override void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		this.setFieldFromJsonData<int>("id", jData);
		this.setFieldFromJsonData<string>("title", jData);
		this.setFieldFromJsonData<int>("gold", jData);
		this.setFieldFromJsonData<int>("gem", jData);
		this.setFieldFromJsonData<int>("prizeGold", jData);
		this.setFieldFromJsonData<int>("prizeGem", jData);
		this.setFieldFromJsonData<string>("note", jData);
	}
}

public class CompititionMatchItemModel:MyModel
{
	public int id;
	public string type;
	public string sendLinked;
	public string pkUserId;
	public string pkUserName;
	public string title;
	public int matchGroupId;
	public int gold;
	public int gem;
	public int prizeGold;
	public int prizeGem;
	public CompititionMatchItemUserInfoModel createInfo;
	public CompititionMatchItemUserInfoModel joinInfo;
	public string addDtime;
	public string joinDtime;
	public string winUserId;
	/// <summary>
	/// isJoinWin, winnerReward, finish and stat are kept as strings, so callers compare them as
	/// text rather than as numbers or booleans.
	/// </summary>
	public string isJoinWin;
	public string winnerReward;
	public string finish;
	public string stat;
	public int clearLeaveTime;
	public CompititionMatchItemModel() {
	}
	
	/// <summary>
	/// After the shared match fields it reads flat userX and joinUserX keys, then the nested
	/// createInfo and joinInfo objects, which hold the same kinds of per-player values for the
	/// creator and the joiner.
	/// </summary>
	public override void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		this.setFieldFromJsonData<int>("id", jData);
		this.setFieldFromJsonData<string>("type", jData);
		this.setFieldFromJsonData<string>("sendLinked", jData);
		this.setFieldFromJsonData<string>("pkUserId", jData);
		this.setFieldFromJsonData<string>("pkUserName", jData);
		this.setFieldFromJsonData<string>("title", jData);
		this.setFieldFromJsonData<int>("matchGroupId", jData);
		this.setFieldFromJsonData<int>("gold", jData);
		this.setFieldFromJsonData<int>("gem", jData);
		this.setFieldFromJsonData<int>("prizeGold", jData);
		this.setFieldFromJsonData<int>("prizeGem", jData);
		
		this.setFieldFromJsonData<string>("userId", jData);
		this.setFieldFromJsonData<string>("userName", jData);
		this.setFieldFromJsonData<int>("userLevel", jData);
		this.setFieldFromJsonData<string>("userUseTime", jData);
		this.setFieldFromJsonData<int>("userScore", jData);
		this.setFieldFromJsonData<string>("userCarPk", jData);
		this.setFieldFromJsonData<string>("userCarName", jData);
		this.setFieldFromJsonData<int>("userCarLevel", jData);
		this.setFieldFromJsonData<string>("joinUserId", jData);
		this.setFieldFromJsonData<string>("joinUserName", jData);
		this.setFieldFromJsonData<int>("joinUserLevel", jData);
		this.setFieldFromJsonData<string>("joinUserUseTime", jData);
		this.setFieldFromJsonData<int>("joinUserScore", jData);
		this.setFieldFromJsonData<string>("joinUserCarPk", jData);
		this.setFieldFromJsonData<string>("joinUserCarName", jData);
		this.setFieldFromJsonData<int>("joinUserCarLevel", jData);
		// Nested objects go through setModelFieldFromJsonData so each side becomes a full user
		// info model with its own car and copilot.
		this.setModelFieldFromJsonData<CompititionMatchItemUserInfoModel>("createInfo", jData);
		this.setModelFieldFromJsonData<CompititionMatchItemUserInfoModel>("joinInfo", jData);

		this.setFieldFromJsonData<string>("addDtime", jData);
		this.setFieldFromJsonData<string>("joinDtime", jData);
		
		this.setFieldFromJsonData<string>("winUserId", jData);
		this.setFieldFromJsonData<string>("isJoinWin", jData);
		this.setFieldFromJsonData<string>("winnerReward", jData);
		
		this.setFieldFromJsonData<string>("finish", jData);
		this.setFieldFromJsonData<string>("stat", jData);
		this.setFieldFromJsonData<int>("clearLeaveTime", jData);
	}
}

public class CompititionMatchItemUserInfoModel:MyModel
{
	public string userId;
	public string userName;
	public int userLevel;
	/// <summary>
	/// worldPaiming starts as the string "0" before parsing.
	/// </summary>
	public string worldPaiming = "0";
	public string userUseTime;
	public int userScore;
	public string userBestScore;
	public string stat;
	public CarModel carInfo;
	public CopilotInfoModel copilotInfo;

	public CompititionMatchItemUserInfoModel() {
	}
	
	/// <summary>
	/// Types differ by field: userScore is read as an int while userBestScore and userUseTime stay
	/// strings; carInfo and copilotInfo are parsed as nested models.
	/// </summary>
	public override void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		this.setFieldFromJsonData<string>("userId", jData);
		this.setFieldFromJsonData<string>("userName", jData);
		this.setFieldFromJsonData<int>("userLevel", jData);
		this.setFieldFromJsonData<string>("worldPaiming", jData);
		this.setFieldFromJsonData<string>("userBestScore", jData);
		this.setFieldFromJsonData<string>("userUseTime", jData);
		this.setFieldFromJsonData<int>("userScore", jData);
		this.setFieldFromJsonData<string>("stat", jData);
		this.setModelFieldFromJsonData<CarModel>("carInfo", jData);

		this.setModelFieldFromJsonData<CopilotInfoModel>("copilotInfo", jData);

	}
}
