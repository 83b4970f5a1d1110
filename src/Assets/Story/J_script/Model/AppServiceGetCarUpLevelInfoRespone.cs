/*
 * Car upgrade info response. After the base result handling, it reads action and msg, then the
 * next level's CarPropertyModel, then two UpdateCarCostModel values: one for the next level and
 * one for gaizhuang.
 */
using UnityEngine;
using LitJson;
using common;

/// <summary>
/// 获取升级信息返回
/// </summary>
public class AppServiceGetCarUpLevelInfoRespone : AppServiceRespone
{

	
	public string action = "";
	
	public string msg = "";
	
	/// <summary>
	/// 下一等级赛车属性
	/// </summary>
	public CarPropertyModel nextLevelCarProperty = null;
	
	/// <summary>
	/// 下一等级升级所需花费
	/// </summary>
	public UpdateCarCostModel nextLevelCost = null;
	
	/// <summary>
	/// 改装所需花费
	/// </summary>
	public UpdateCarCostModel gaizhuangCost = null;

	public AppServiceGetCarUpLevelInfoRespone()
	{
		
	}
	
	protected  override void fillWithResultData(JsonData jData) {
		base.fillWithResultData(jData);

		setFieldFromJsonData<string>("action", jData);

		setFieldFromJsonData<string>("msg", jData);

		setModelFieldFromJsonData<CarPropertyModel>("nextLevelCarProperty", jData);

		setModelFieldFromJsonData<UpdateCarCostModel>("nextLevelCost", jData);

		// Same model type as nextLevelCost but read from its own key, so the two cost models are
		// filled independently.
		setModelFieldFromJsonData<UpdateCarCostModel>("gaizhuangCost", jData);
	}
}
