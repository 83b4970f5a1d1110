// UIController.showCheckingUI 的 styleIndex
public static class ControllerObjectState
{
	public const int Nowk_Boxing = 1;		// 正在加载
	public const int Nowk_RetryExitBtn = 3;	// 带按钮的提示框
}

// UIController.showCheckingUI 的 btnCount
public static class ControllerObjectOperationType
{
	/// <summary>
	/// These counts differ from the styleIndex values of the same meaning: loading is style 1 but
	/// count 2.
	/// </summary>
	public const int ADialogPanel = 1;	// 一个按钮
	public const int AProcessPanel = 2;	// 加载中
}
