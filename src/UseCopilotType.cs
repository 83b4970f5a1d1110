// 使用副驾驶时的提示类型
public enum UseCopilotType
{
	/// <summary>
	/// Null is 0, so it is the default for an unset field.
	/// </summary>
	Null,			// 只查看
	Conflict,		// 副驾驶已经在别的车上
	NormalAlarm		// 普通确认
}
