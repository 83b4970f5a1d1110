using UnityEngine;
using LitJson;
using NewSceneStory;

/// <summary>
/// 拉力赛详细信息
/// </summary>
public	class RallyDetailModel : MyModel
{

	public RallyDetailModel ()
	{
		
	}

	/// <summary>
	/// 拉力赛分组Id
	/// </summary>
	public  string groupId;

	/// <summary>
	/// 拉力赛游戏Skey
	/// </summary>
	public  string playSkey;

	/// <summary>
	/// 备注信息
	/// </summary>
	public  string note;

	/// <summary>
	/// 拉力赛的场景信息
	/// </summary>
	public  AppGameFubenSceneModel scene;
	
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		// groupId, playSkey and note are strings. The key in each call must equal its field name.
		setFieldFromJsonData<string>("groupId", jData);

		setFieldFromJsonData<string>("playSkey", jData);

		setFieldFromJsonData<string>("note", jData);

		// scene is read as a nested AppGameFubenSceneModel rather than as a plain string.
		setModelFieldFromJsonData<AppGameFubenSceneModel>("scene", jData);
	}
}
