/*
 * Request payload with the user's id, token and name, a car's id and pk, two car levels, and a
 * matchId. matchId and both levels are read as int, and the rest are read as strings.
 */
using LitJson;

public class AppServiceJoinPKMatchRequest : AppServiceRequest{
	/// <summary>
	/// Held as an int here, unlike the string matchId in most other requests, so a string id has to
	/// be converted before it is assigned.
	/// </summary>
	public int matchId;
	public string userId;
	public string userToken;
	public string userCarId;
	public string userName;
	public string userCarPk;
	public int userCarLevel;
	public int userCarGaizhuangLevel;
	public AppServiceJoinPKMatchRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<int>("matchId", jData);
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("userToken", jData);
		setFieldFromJsonData<string>("userCarId", jData);
		setFieldFromJsonData<string>("userName", jData);
		setFieldFromJsonData<string>("userCarPk", jData);
		setFieldFromJsonData<int>("userCarLevel", jData);
		setFieldFromJsonData<int>("userCarGaizhuangLevel", jData);
	}
}
