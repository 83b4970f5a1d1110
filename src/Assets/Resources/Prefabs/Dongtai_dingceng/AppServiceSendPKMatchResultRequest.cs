/*
 * Extends the shared play-result payload with match and car fields. base.fillWithJsonData fills
 * the shared fields first, then matchId and both car levels are read as int and the rest as
 * strings. useTime is a string here but a double in AppServiceSendPlayResultRequest.
 */
using LitJson;

public class AppServiceSendPKMatchResultRequest : AppServiceSendResultRequest{
	public int matchId;
	public string carId;
	public string carPk;
	public int carLevel;
	public int carGaizhuangLevel;
	public string useTime;
	public string isJoinUser;
	public AppServiceSendPKMatchResultRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<int>("matchId", jData);
		setFieldFromJsonData<string>("carId", jData);
		setFieldFromJsonData<string>("carPk", jData);
		setFieldFromJsonData<int>("carLevel", jData);
		setFieldFromJsonData<int>("carGaizhuangLevel", jData);
		setFieldFromJsonData<string>("useTime", jData);
		setFieldFromJsonData<string>("isJoinUser", jData);
	}
}
