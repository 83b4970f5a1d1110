// UIController.showCheckingUI 的 styleIndex
public static class CheckType
{
	/// <summary>
	/// These values match ControllerObjectState.Nowk_Boxing and Nowk_RetryExitBtn, which serve the
	/// same styleIndex.
	/// </summary>
	public const int LOADING = 1;	// 正在加载
	public const int NORMAL = 3;	// 提示框
}
