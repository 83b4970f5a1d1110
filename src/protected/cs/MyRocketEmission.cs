/*
 * Holds the player's rocket count and fires rockets from pooled Rocket_Effect objects. A shot
 * needs at least 0.3 s since the last one and a rocket left. If the spawned object has a
 * RocketMove, one rocket is spent, a sound plays, the UI label updates and the flight starts.
 * Otherwise the object goes back to the pool.
 */
using UnityEngine;

public class MyRocketEmission : MonoBehaviour {
	
	private const float m_kMinShootStepTime = 0.3f; // 导弹发射最小间隔.
	
	private int m_nRocketNumber; 	// 导弹数量。
	private float m_fCurShootStepTime;

	private MyGameSounder mGameSound;
	
	void Awake(){
		mGameSound = FindObjectOfType(typeof(MyGameSounder)) as MyGameSounder;
	}
	
	// Use this for initialization
	void Start () {
		m_nRocketNumber = GameInfo.startPlayerRocketNumber;
		// The last-shot time is set to Start's time, so the first shot is refused until 0.3 s
		// after Start.
		m_fCurShootStepTime = Time.time;
		UpdateUIRocketNum();
	}
	
	// 初始化导弹飞行.
	private void InitRocketMove(RocketMove move, Vector3 playPos){
		// 初始化基本数据.
		move.addSpeed = 30.0f;
		move.duration = 6.0f;
		move.vctStart = playPos;
		move.Health = 1.0f;
		// InitValue resets the start time and working health, so a reused pooled rocket begins a
		// fresh flight.
		move.InitValue();
		move.enabled = true;
	}

	// 更新UI导弹数量.
	private void UpdateUIRocketNum(){
		MyGame.m_Game.mUI.changeUIRocketCountLabel(m_nRocketNumber);
	}
	
	public void ShootRokect(Vector3 vct){
		// Both checks run before spawning, so a refused shot touches neither the pool nor the
		// count.
		if(Time.time - m_fCurShootStepTime < m_kMinShootStepTime || m_nRocketNumber <= 0) return;
		// 发射导弹特效
		GameObject goObj = MyReusableGObjManager.SpawnObj(GameInfo.GoodsType.Rocket_Effect, vct, Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f)));
		RocketMove move = goObj.GetComponent<RocketMove>();
		if (move){
			m_nRocketNumber--;
			m_fCurShootStepTime = Time.time;
			// 发射导弹。
			mGameSound.PlayShootRocketSound();

			UpdateUIRocketNum();
			// 开始导弹飞行.
			InitRocketMove(move, vct);
		}else{
			// The count and the timer stay unchanged here, so the next call may try again at once.
			MyReusableGObjManager.UnspawnObj(GameInfo.GoodsType.Rocket_Effect, goObj);
		}
	
	}

	//获取子弹包.
	public void GetRocketBulletBox(int amount){
		m_nRocketNumber += amount;
		UpdateUIRocketNum();
	}
}
