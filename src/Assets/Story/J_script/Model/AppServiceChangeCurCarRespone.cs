/*
 * Current-car change response. After the base result handling, it reads curCarId as an int and the
 * car details as a CarModel under "userCarInfo". The id is an int here, although the request sends
 * carId as a string.
 */
using UnityEngine;
using LitJson;
using common;

/// <summary>
/// 更换当前赛车返回
/// </summary>
public class AppServiceChangeCurCarRespone : AppServiceRespone
{
	/// <summary>
	/// 当前赛车Id
	/// </summary>
	public int curCarId;
	
	/// <summary>
	/// 当前赛车信息
	/// </summary>
	public CarModel userCarInfo = null;
	
	public AppServiceChangeCurCarRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

        setFieldFromJsonData<int>("curCarId", jData);

		setModelFieldFromJsonData<CarModel>("userCarInfo", jData);
	}
}
