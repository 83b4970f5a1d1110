// CompititionResultInterface 的界面类型 (show(model, nType) 里面的 nType)
public enum CompititionPanelResultType
{
	CreateChallenge,
	Challenge,
	ViewResults
}

public enum CompititionDialogType
{
}

public enum ItemTypeForArena
{
}
