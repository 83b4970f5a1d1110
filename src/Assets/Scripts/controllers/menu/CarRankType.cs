// CarModel.rank : 车的星级
public static class CarRankType
{
	/// <summary>
	/// Ranks run from 1 to 5, and there is no constant for 0.
	/// </summary>
	public const int RANK_1 = 1;
	public const int RANK_2 = 2;
	public const int RANK_3 = 3;
	public const int RANK_4 = 4;
	public const int RANK_5 = 5;
}
