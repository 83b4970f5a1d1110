using UnityEngine;

/// <summary>
/// 创建此类是为了作为回调函数的应列缓冲
/// 回到调用者 包含类型
/// 类型是金币还是钻石
/// </summary>
public class TmpGetRewardItem
{
	/// <summary>
	/// IsGold tells the receiver which of the two string counts applies.
	/// </summary>
	public string				strGoldCount;
	public string				strGemCount;
	public bool					IsGold;
}
