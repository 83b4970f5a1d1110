using UnityEngine;
using LitJson;
using common;

/// <summary>
/// 检测玩家返回
/// </summary>
public class AppServiceCheckUserRespone : AppServiceRespone
{
	/// <summary>
	/// 消息编码
	/// </summary>
	public string action;
	
	/// <summary>
	/// 二次请求的数据接口
	/// </summary>
	public string url;
	
	/// <summary>
	/// 消息信息
	/// </summary>
	public string msg;
	
	/// <summary>
	/// Read as a string, like the other scalar fields here.
	/// </summary>
	public string dtime;
	
	/// <summary>
	/// 用户信息列表
	/// </summary>
	public UserInfoModel userInfo = null;
	
	/// <summary>
	/// 当前赛车信息
	/// </summary>
	public CarModel userCarInfo = null;
	
	/// <summary>
	/// 用户标识
	/// </summary>
	public string token = null;
	
	/// <summary>
	/// 是否有账号
	/// </summary>
	public string hasAccout = " ";
	
	
	/// <summary>
	/// 新手礼包信息
	/// </summary>
    public UserPresentModel presentation = null;
	
	/// <summary>
	/// 是否显示首充.0不显示，1显示
	/// </summary>
	public string showFirstPay;
	
	/// <summary>
	/// 用户数据版本
	/// </summary>
	public UserDataVersionModel dataVersion = null;

	public AppServiceCheckUserRespone()
	{
	}

	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setFieldFromJsonData<string>("action", jData);

		setFieldFromJsonData<string>("url", jData);
		
		setFieldFromJsonData<string>("msg", jData);
		
		setFieldFromJsonData<string>("dtime", jData);
		
		setModelFieldFromJsonData<UserInfoModel>("userInfo", jData);
		
		setModelFieldFromJsonData<CarModel>("userCarInfo", jData);
		
		// Unlike most strings in these models, token starts as null.
		setFieldFromJsonData<string>("token", jData);
		
		// hasAccout starts as a single space, which differs from both null and empty, so checks on
		// it should compare exact values.
		setFieldFromJsonData<string>("hasAccout", jData);
		
		setModelFieldFromJsonData<UserPresentModel>("presentation", jData);

        // showFirstPay stays a string, so compare it with "0" or "1" rather than with a number.
        setFieldFromJsonData<string>("showFirstPay", jData);
        
        // dataVersion carries the per-section version strings of UserDataVersionModel.
        setModelFieldFromJsonData<UserDataVersionModel>("dataVersion", jData);
	}
}
