// PK 我的挑战：点击Item后要弹出的对话窗
public enum PKMatchState4Dialog
{
	Error,
	WaitGameUser,		// 等待游戏玩家完成比赛
	WaitSomeOneAddIn,	// 等待有玩家加入
	WaitWeiChar,		// 等待微信好友完成比赛
	WaitWeiCharAddIn,	// 等待微信好友加入
	UserNotFinish		// 自己还没有完成比赛
}

// PK 比赛对当前用户的状态 (BaseItem.CheckState)
public enum PKMatchSate
{
	Challenge,	// 可以接受挑战
	Wait,		// 等待对手
	Continue,	// 自己还没有完成
	Win,
	Lose,
	NoJoin		// 结束了, 没有人加入: 入场费用退回
}

// CompititionMatchItemModel.type : "0" "1" "2" "3"
public enum PKMatchUserType
{
	DefaultUser,
	GamePlayer,
	WeiChat,
	WeiChatFriends,
	Omi,
	Error
}
