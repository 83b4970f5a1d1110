using UnityEngine;

public class CheckingPanelTips : MonoBehaviour
{
	// UIController.showCheckingUI 的 styleIndex
	public static class UIType
	{
		public const int LOADING = 1;	// 正在加载
		public const int ERROR = 3;		// 错误提示框
	}
}
