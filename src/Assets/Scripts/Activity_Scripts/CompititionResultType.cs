// 比赛结果 (MyReceiveFromServerModel.isUserWin)
public enum CompititionResultType
{
	/// <summary>
	/// In this declaration order win is 0 and lost is 1.
	/// </summary>
	win,
	lost
}

public enum CompititionUserType
{
}
