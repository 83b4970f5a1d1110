/// <summary>
/// An enum with a single member, CheckBox, whose value is 0.
/// </summary>
public enum NotificationButtonStyle
{
	CheckBox
}
