/*
 * Declares only the input-type enum, whose brake value is pinned at 2.
 */
using UnityEngine;

/*玩家操作类型：与MyPlayer.PlayerInputContrl(int type)的type一一对应*/
public class PlayerController : MonoBehaviour {
	public enum PlayerInputType {
		brake=2		//关闭加速（刹车）
	}
}
