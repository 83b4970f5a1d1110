using UnityEngine;

/*玩家操作类型：与MyPlayer.PlayerInputContrl(int type)的type一一对应*/
public class PlayerController : MonoBehaviour {
	public enum PlayerInputType {
		shoot=0,		//发射火箭
		speedUp=1,		//开启加速
		brake=2,		//关闭加速（刹车）
		turnLeft=3,		//向左变道
		turnRight=4		//向右变道
	}
}
