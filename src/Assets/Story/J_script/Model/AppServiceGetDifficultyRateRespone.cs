using UnityEngine;
using LitJson;

/// <summary>
/// 获取难度系数返回
/// </summary>
public class AppServiceGetDifficultyRateRespone : AppServiceRespone
{
	
	/// <summary>
	/// 难度系数
	/// </summary>
	public string difficultyRate;
	
	/// <summary>
	/// 距离分
	/// </summary>
	public string disSingleScore;
	
	/// <summary>
	/// 金币分
	/// </summary>
	public string coinSingleScore;
	
	/// <summary>
	/// 车子分
	/// </summary>
	public string carSingleScore;
	
	/// <summary>
	/// 比赛时间
	/// </summary>
	public string raceLevelTime;
	
	/// <summary>
	/// 加速系数
	/// </summary>
	public string raceAddModulus;
	
	/// <summary>
	/// 比赛速度
	/// </summary>
	public string raceSpeed;
	
	/// <summary>
	/// 礼包概率
	/// </summary>
	public string giftProportion;

	/// <summary>
	/// 微信群
	/// </summary>
	public string weChatCompititionModule;

    //Oil and life gem note information strings
    public string fillOillGemInfo;
    /// <summary>
    /// Read under the key fillHPGemInfo.
    /// </summary>
    public string fillHPGemInfo;
	

	public AppServiceGetDifficultyRateRespone()
	{
		
	}
	
	/// <summary>
	/// Every tuning value, rates and times included, is read as a string. Callers must parse a
	/// value before doing arithmetic with it.
	/// </summary>
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);
		
		setFieldFromJsonData<string>("difficultyRate", jData);

		setFieldFromJsonData<string>("disSingleScore", jData);

		setFieldFromJsonData<string>("coinSingleScore", jData);

		setFieldFromJsonData<string>("carSingleScore", jData);

		setFieldFromJsonData<string>("raceLevelTime", jData);

		setFieldFromJsonData<string>("raceAddModulus", jData);

		setFieldFromJsonData<string>("raceSpeed", jData);

		setFieldFromJsonData<string>("giftProportion", jData);

		setFieldFromJsonData<string>("weChatCompititionModule", jData);

        // The key keeps the spelling fillOillGemInfo, so the field name and the key must change
        // together.
        setFieldFromJsonData<string>("fillOillGemInfo", jData);

        setFieldFromJsonData<string>("fillHPGemInfo", jData);
	}
}
