using UnityEngine;

// Boss 的攻击控制 (MyFighter.bossAttackCon)
public class BAttackController : MonoBehaviour {
}
