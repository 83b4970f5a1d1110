// 发起挑战的方式：世界赛 / 微信好友
public enum StartGameChooseType
{
	/// <summary>
	/// The StartGameType on the clicked challenge button carries one of these values.
	/// </summary>
	WorldPlayer,
	WeChatPlayer
}
