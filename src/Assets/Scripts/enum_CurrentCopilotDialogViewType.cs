// 副驾驶对话窗当前的用途
public enum enum_CurrentCopilotDialogViewType
{
	/// <summary>
	/// None is the default value 0, so an unset field reads as None.
	/// </summary>
	None,
	Buy
}
