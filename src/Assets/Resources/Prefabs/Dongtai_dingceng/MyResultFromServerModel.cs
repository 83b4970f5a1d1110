/*
 * Parses the server's reply to an uploaded race result. It overrides fillWithResultData and calls
 * the base first. It then reads the gold, gem, jingyan, changeLevel and fenshu rewards as ints and
 * isFinishTask as a string. goodList and userResList are read as lists of item models, and
 * userInfo as one nested UserInfoModel.
 */
using System.Collections;
using LitJson;

//比赛结果上传 (副本 / 排位赛 / PK) 的返回
public class MyResultFromServerModel : AppServiceRespone{
	public string action;
	public string msg;
	public int gold;
	public int gem;
	public int jingyan;
	public int changeLevel;
	public int fenshu;
	public string isFinishTask;
	public ArrayList goodList;
	public UserInfoModel userInfo;
	public ArrayList userResList;
	public MyResultFromServerModel()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setFieldFromJsonData<string>("action", jData);
		setFieldFromJsonData<string>("msg", jData);
		setFieldFromJsonData<int>("gold", jData);
		setFieldFromJsonData<int>("gem", jData);
		setFieldFromJsonData<int>("jingyan", jData);
		setFieldFromJsonData<int>("changeLevel", jData);
		setFieldFromJsonData<int>("fenshu", jData);
		setFieldFromJsonData<string>("isFinishTask", jData);
		setArrayModelFromJsonData<MyResultFromServerGoodsListItem>("goodList", jData);
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		setArrayModelFromJsonData<MyResultFromServerUserResources>("userResList", jData);
	}
}
