/*
 * Adds paiMing, jingYan, useTime, killTheBoss, carId, carGaizhuangLevel and isFirstWin to the
 * shared payload. useTime is read as a double and killTheBoss as a bool, while isFirstWin stays a
 * string.
 */
using LitJson;

public class AppServiceSendPlayResultRequest : AppServiceSendResultRequest{
	public int paiMing;
	public int jingYan;
	public double useTime;
	public bool killTheBoss;
	public string carId;
	public int carGaizhuangLevel;
	public string isFirstWin;
	public AppServiceSendPlayResultRequest()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<int>("paiMing", jData);
		setFieldFromJsonData<int>("jingYan", jData);
		setFieldFromJsonData<double>("useTime", jData);
		setFieldFromJsonData<bool>("killTheBoss", jData);
		setFieldFromJsonData<string>("carId", jData);
		setFieldFromJsonData<int>("carGaizhuangLevel", jData);
		setFieldFromJsonData<string>("isFirstWin", jData);
	}
}
