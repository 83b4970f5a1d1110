// 抽奖抽到的东西
public enum CurrentRandomDrawType
{
	/// <summary>
	/// Default values apply: Car is 0, Copilot 1, Part 2 and Gold 3.
	/// </summary>
	Car,
	Copilot,
	Part,
	Gold
}
