/*
 * Adds groupId and a car's id, pk and levels to the shared play-result payload. The base fields
 * are filled before these, and carLevel and carGaizhuangLevel are read as int.
 */
using LitJson;

public class AppServiceSendPlayRallyResultRequest : AppServiceSendResultRequest{
	public string groupId;
	public string carId;
	public string carPk;
	public int carLevel;
	public int carGaizhuangLevel;
	public AppServiceSendPlayRallyResultRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("groupId", jData);
		setFieldFromJsonData<string>("carId", jData);
		setFieldFromJsonData<string>("carPk", jData);
		setFieldFromJsonData<int>("carLevel", jData);
		setFieldFromJsonData<int>("carGaizhuangLevel", jData);
	}
}
