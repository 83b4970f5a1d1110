using UnityEngine;

/*玩家本局比赛的计分（MyPlayer累加，MyGame结算时读取）*/
public class PlayerGameScore : MonoBehaviour {
	/// <summary>
	/// All counts start at 0 with the component; nothing here resets them.
	/// </summary>
	public int playerGoldCount;		//获得的金币
	public int hitCarNum;			//撞毁的车辆数
	public int hitCarGetScore;		//撞车得分
	public int passCheckPointCount;	//通过的检查点数
	public int passCheckPointScore;	//通过检查点得分
	public int getDiamondCount;		//获得的钻石
	public int getGiftBoxCount;		//获得的礼盒
	public int hitComboCount;		//当前连击数
}
