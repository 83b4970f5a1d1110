/*
 * Holds road configuration. RoadContainsModel and RoadCreatModel are filled from JSON, and
 * RoadProperty uses that data to set up an optional LoopPaveSingleSceneController. Init must run
 * once with the followed transform before OpenController, which starts paving up to this road's
 * len, and CloseController stops it.
 */
using UnityEngine;

/*
	用于车道平台游戏用
	任务 69678
 */
[System.Serializable]
public class RoadContainsModel : MyModel
{
	//道路包含的预制体名称
	public string perfabName = string.Empty;

	//预制体的纹理高度
	public string stepLen = "0";
	
	//最小数量
	public int minNum = 1;
	
	//最大数量
	public int maxNum = 1;

	//生成的百分比
	public int MakePercent = 100;
	
	/// <summary>
	/// Each field is requested by a string equal to its own name.
	/// </summary>
	public override void fillWithJsonData( LitJson.JsonData jData )
	{
		setFieldFromJsonData<string>("perfabName", jData);
		
		setFieldFromJsonData<string>("stepLen", jData);
		
		setFieldFromJsonData<int>("minNum", jData);

		setFieldFromJsonData<int>("maxNum", jData);

		setFieldFromJsonData<int>("MakePercent", jData);
	}
}

[System.Serializable]
public class RoadCreatModel :MyModel
{
	public RoadContainsModel[] itemRoadContains;
	
	public override void fillWithJsonData( LitJson.JsonData jData )
	{
		// The base fill runs before the array of contents is read.
		base.fillWithJsonData(jData);
		
		setArrayModelFromJsonData<RoadContainsModel>("itemRoadContains", jData);
	}
}

/// <summary>
/// 道路上的属性配置
/// </summary>
public class RoadProperty : MonoBehaviour
{
	/// <summary>
	/// 道路类型
	/// </summary>
	[HideInInspector]
	public int type;
	
	/// <summary>
	/// 是否冒气体
	/// 
	/// 冒气体的话，补限制，冒气体的位置是不规则的
	/// </summary>
	[HideInInspector]
	public bool isMakeSmoke;
	
	/// <summary>
	/// 道路上布放东西的数量（不包含金币）
	/// </summary>
	[HideInInspector]
	public int nItem;
	
	/// <summary>
	/// 物品的关联数量
	/// </summary>
	[HideInInspector]
	public int nItemCar;
	
	/// <summary>
	/// 道路的长度
	/// </summary>
	[HideInInspector]
	public float len = 40.5f;

	//用于完整不同路段的
	public string linkRoadForward = string.Empty;
	public string linkRoadBehind = string.Empty;
	
	//道路内的包含物
	public RoadCreatModel rcModel = null;
	
	public LoopPaveSingleSceneController loopPaveSingleSceneCon = null;
	
	//该对象需要在第一次启用的时候初始化，第一次启用需要调用该初始化方法，并传入被跟踪的物体
	public void Init(Transform target)
	{
		if(loopPaveSingleSceneCon != null)
		{
			float singleLen = 0;
			
			// The segment length comes from the stepLen of the "centre" entry; with no such entry
			// it stays 0.
			foreach(RoadContainsModel rcm in rcModel.itemRoadContains)
			{
				if(rcm.perfabName == "centre")
				{
					singleLen = MyFunc.StrToFloat(rcm.stepLen);
					
					break;
				}
			}
			
			loopPaveSingleSceneCon.Init(target, singleLen);
		}
	}
	
	public void OpenController()
	{
		// The road length, 40.5 by default, is the total length the paving may reach.
		if(loopPaveSingleSceneCon != null)
			loopPaveSingleSceneCon.Open(len);
	}
	
	public void CloseController()
	{
		if(loopPaveSingleSceneCon != null)
			loopPaveSingleSceneCon.Close();
	}
	
	public struct LinkRoadInfo
	{
		public string roadName;
		public float roadLen;
	}
}
