/*
 * Result of one FuBen play: the FuBen pk, play key and user id, the win flag, rank, gold, jingYan,
 * time taken, coin and kill counts, and the boss flag. Each is read with its field's own type:
 * bool, int, double or string.
 */
using LitJson;
using System.Collections;

public class PlayResultModel : MyModel
{
	public string fubenPk = null;
	public string playSkey = null;
	public string userId = null;
	public bool isWin = false;
	/// <summary>
	/// 副本排名
	/// </summary>
	public int paiMing = 0;
	public int gold = 0;
	public int jingYan = 0;
	/// <summary>
	/// 游戏耗时
	/// </summary>
	public double useTime = 0.0;
	public int goldCoinCount = 0;
	/// <summary>
	/// 玩家杀敌数
	/// </summary>
	public int killCount = 0;
	/// <summary>
	/// 是否击毙boss
	/// </summary>
	public bool killTheBoss = false;
	/// <summary>
	/// 拾取道具列表
	/// </summary>
	public ArrayList pickupItems;

	public PlayResultModel ()
	{

	}

	/// <summary>
	/// pickupItems is never requested here and has no initializer, so it stays null unless other
	/// code sets it.
	/// </summary>
	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string> ("fubenPk", jData);
		setFieldFromJsonData<string> ("playSkey", jData);
		setFieldFromJsonData<string> ("userId", jData);
		setFieldFromJsonData<bool> ("isWin", jData);
		setFieldFromJsonData<int> ("paiMing", jData);
		setFieldFromJsonData<int> ("gold", jData);
		setFieldFromJsonData<int> ("jingYan", jData);
		setFieldFromJsonData<double> ("useTime", jData);
		setFieldFromJsonData<int> ("goldCoinCount", jData);
		setFieldFromJsonData<int> ("killCount", jData);
		setFieldFromJsonData<bool> ("killTheBoss", jData);
	}
}
