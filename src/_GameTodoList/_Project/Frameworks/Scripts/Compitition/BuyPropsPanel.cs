/*
 * Shows its game object, then calls the inherited InitScoreModel with Model.
 */
using UnityEngine;

// CompititionResultInterface 里面的购买道具面板 (就是 BuyPropsModule)
public class BuyPropsPanel : BuyPropsModule
{
	public void InitDataBugPropsInfo()
	{
		gameObject.SetActive(true);
		InitScoreModel(Model);
	}
}
