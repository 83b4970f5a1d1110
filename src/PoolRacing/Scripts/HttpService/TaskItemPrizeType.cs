/// <summary>
/// Names seven prize kinds as lowercase string constants, so prize types can be matched as plain
/// text.
/// </summary>
public class TaskItemPrizeType
{
	public const string Car					= "car";       // 汽泡
	public const string Copilot				= "copilot";   // 副驾驶
	public const string Carparts			= "carparts";  // 配件
	public const string Gem					= "gem";       // 钻石
	public const string Gold				= "gold";      // 金币
	public const string Prop				= "prop";      // 道具
	public const string Tili				= "tili";      // 体力
}
