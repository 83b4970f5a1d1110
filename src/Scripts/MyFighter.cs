/*
 * A player that switches its boss attack controller on and off and schedules a follow step to run
 * after a delay.
 */
using UnityEngine;

public class MyFighter : MyPlayer {
	public BAttackController bossAttackCon;

	public MyTools.MyDelegateVoidFloat onGetFighterRealDisEvent;
	public MyTools.MyDelegateVoidFloat onGetFighterRealPosXEvent;
	
	public void BeginAttack() {
		bossAttackCon.enabled = true;
	}

	public void StopAttack() {
		bossAttackCon.enabled = false;
	}

	public void StartFollow() {
		Invoke("SpeedUp", 3);
	}

	public void StopFollow() {
		// Cancels every pending Invoke on this component, not only SpeedUp.
		CancelInvoke();
	}

	void SpeedUp() {
	}
}
