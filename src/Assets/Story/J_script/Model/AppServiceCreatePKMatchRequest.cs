using UnityEngine;
using LitJson;

/// <summary>
/// 创建PK比赛请求
/// </summary>
public class AppServiceCreatePKMatchRequest : AppServiceRequest
{
	/// <summary>
	/// 一般pk
	/// </summary>
	public const string const_matchType_default = "0";

	/// <summary>
	/// 个人对个人pk
	/// </summary>
	public const string const_matchType_pk_user = "1";

	/// <summary>
	/// 微信个人对个人
	/// </summary>
	public const string const_matchType_pk_wx_user = "2";

	/// <summary>
	/// 微信群
	/// </summary>
	public const string const_matchType_pk_wx_group = "3";

	/// <summary>
	/// 匹配组服id
	/// </summary>
	public int matchGroupId;

	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;
	
	/// <summary>
	/// 用户token
	/// </summary>
	public string userToken;
	
	/// <summary>
	/// 用户主驾id
	/// </summary>
	public string userCarId;
	
	/// <summary>
	/// 用户名称
	/// </summary>
	public string userName;
	
	/// <summary>
	/// 用户主驾pk
	/// </summary>
	public string userCarPk;
	
	/// <summary>
	/// 用户主驾级别
	/// </summary>
	public int userCarLevel;
	
	/// <summary>
	/// 用户主驾改装级别
	/// </summary>
	public int userCarGaizhuangLevel;

    /// <summary>
    /// PK类型
    /// </summary>
    public string matchType;

    /// <summary>
    /// 如果对方分配了userId,则填pkUserId
    /// </summary>
    public string pkUserId;

    /// <summary>
    /// 昵称
    /// </summary>
    public string pkUserName;
	
	public AppServiceCreatePKMatchRequest()
	{
		
		
	}
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		// matchGroupId, userCarLevel and userCarGaizhuangLevel are read as int and the rest as
		// strings. Each type argument must match its field.
		setFieldFromJsonData<int>("matchGroupId", jData);

		setFieldFromJsonData<string>("userId", jData);

		setFieldFromJsonData<string>("userToken", jData);

		setFieldFromJsonData<string>("userCarId", jData);

		setFieldFromJsonData<string>("userName", jData);

		setFieldFromJsonData<string>("userCarPk", jData);
		
		setFieldFromJsonData<int>("userCarLevel", jData);

		setFieldFromJsonData<int>("userCarGaizhuangLevel", jData);

		// matchType is a string, so set it from the const_matchType_ constants ("0" to "3") rather
		// than from integers.
		setFieldFromJsonData<string>("matchType", jData);

		// Per its summary, pkUserId only applies when the other side has a userId. pkUserName
		// carries the nickname.
		setFieldFromJsonData<string>("pkUserId", jData);

		setFieldFromJsonData<string>("pkUserName", jData);

	}
}
