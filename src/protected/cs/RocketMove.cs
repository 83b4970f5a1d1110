/*
 * Flies a rocket for duration seconds, counted from InitValue. For the first 0.3 s it sits just
 * ahead of the player's car, rises, and takes a launch speed from the car's speed. After that it
 * moves along world +z at the launch speed plus addSpeed scaled by animationCurve. It spins the
 * whole time and returns to the pool when time runs out. Hits on the boss car, AI cars and car
 * obstacles reduce its working health through ChangeRocketHealth.
 */
using UnityEngine;

public class RocketMove : MonoBehaviour {

	public float duration = 1.0f;
	public float addSpeed = 30.0f;
	public float high = 0;  // 当前高度.
	public Vector3 vctStart = Vector3.zero;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe[2] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });
	public AnimationCurve animationCurveY = new AnimationCurve(new Keyframe[2] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });
	
	public float Health = 1;
	public float attack = 10;

	private float m_fStartTime;
	private float m_fAddSpeed;
	private float m_fStartSpeed;
	private Vector3 vctMove = Vector3.zero; // 移动.
	private Vector3 vctCurpos;
	private Transform m_tr;
	private MyPlayer mPlayer;
	private MyGameSounder mGameSound;
	
	/// <summary>
	/// This is the working health. It is set from Health on each InitValue and again when the
	/// rocket is pooled.
	/// </summary>
	private float mHealth;

	void Awake(){
		mGameSound = FindObjectOfType(typeof(MyGameSounder)) as MyGameSounder;
	}
	// Use this for initialization
	void Start () {
		m_tr = transform;
		mPlayer = MyGame.m_Game.mPlayer;
	}
	
	public void InitValue(){
		m_fStartTime = Time.time;		
		vctMove = Vector3.zero;
		mHealth = Health;
	}
	
	// Update is called once per frame
	void Update () {
		Control();
	}
	
	void Control(){
		float curTime = Time.time - m_fStartTime;
		// v is the fraction of the flight used: 3 s of 6 gives 0.5, which is fed to the curve.
		float v = Mathf.Clamp01(curTime / duration);
		if(curTime < duration){
			if(curTime <= 0.3f){
				// Height starts at 0.17 and rises 1.5 per second, reaching 0.62 at 0.3 s. The
				// rocket stays one unit ahead of the car in z.
				vctCurpos = new Vector3(mPlayer.getCarRealRacePosX(),0.17f+(curTime*1.5f),mPlayer.getCarRealRacePosZ() + 1.0f); // 上升.
				m_tr.position = vctCurpos;
				vctStart = vctCurpos;
				m_fStartSpeed = mPlayer.getCarCurSpeed() + 10.0f;
				// The launch speed is the car's speed plus 10, with a floor of 20. A car at 5
				// gives 20; a car at 30 gives 40.
				if(m_fStartSpeed < 20.0f) m_fStartSpeed = 20.0f;
				
			}else{
				// The default curve is linear from 0 to 1. So at v 0.5, with addSpeed 30 and
				// launch speed 20, the speed is 35.
				m_fAddSpeed = addSpeed * animationCurve.Evaluate(v) + m_fStartSpeed;
				vctMove = new Vector3(0.0f,0.0f,m_fAddSpeed * Time.deltaTime); 
				m_tr.Translate(vctMove,Space.World); 
			}
			
			// 旋转.
			m_tr.Rotate(Vector3.up *  Time.deltaTime * 180 * 4, Space.World);
		}else{
			MyReusableGObjManager.UnspawnObj(GameInfo.GoodsType.Rocket_Effect,gameObject);
		}
	}
	
	/*碰撞处理*/
	public void OnCollisionEnter(Collision other){
		GameObject otherObj = other.gameObject;
		Transform tr = otherObj.transform;
		switch (otherObj.tag){
		case "Player":
		    // Only a root named MyBoss takes damage. Other Player-tagged hits are ignored and the
		    // rocket keeps flying.
		    if(tr.root.name == "MyBoss"){
				mGameSound.PlayCarExplosionSound();
				Vector3 vct = tr.position;
				vct.y = 1.0f;
				EffectController.PlayExplosion(vct);
				MyPlayer player = otherObj.GetComponent<MyPlayer>();
				player.ChangeHealth(-1 * attack);
				// Subtracting the full Health brings mHealth to zero, so one boss hit removes the
				// rocket.
				ChangeRocketHealth(Health);
				
			}
		break;
		case "AICar":
			MyIteamCarAI iteamCar = otherObj.GetComponent<MyIteamCarAI>();
			iteamCar.HitDeal(true);     // 对方跟着爆炸方式一起爆炸.
			mPlayer.PlayerHitCarExplosionDeal(iteamCar.GetPriceAfterAAitinProperty()); // 自己也给钱.
			// With the default Health of 1, subtracting 1 pools the rocket at once.
			ChangeRocketHealth(1);      // 直接死亡.
			break;
		case "Obstacle":
			HitObstacle(otherObj);
			break;
		}
	}
	
	private void HitObstacle(GameObject target){
		MyItemProperty itemProperty = target.GetComponent<MyItemProperty>();
		MyGoodsProperty goodsProperty = target.GetComponent<MyGoodsProperty>();
		Transform parentTr = target.transform;

		// Only car_obstacle items react. Other obstacles leave the rocket flying.
		if(itemProperty.type == GameInfo.MyItemType.car_obstacle){
			Vector3 vct = mPlayer.getRealExplosion(target.transform.position);
			// 爆炸.
			EffectController.PlayExplosion(vct);
			// 爆炸
			mGameSound.PlayCarExplosionSound();
			// 四散
			EffectController.PlayCarPartsThrowOff(vct,true,GameInfo.GoodsType.None);
			Vector3 v3 = parentTr.position;
			v3.y = 2;
			mPlayer.PlayerHitCarExplosionDeal(itemProperty.price);
			MyReusableGObjManager.UnspawnObj(goodsProperty.goodsType, target);
			ChangeRocketHealth(1.0f);

		}
	}
	
	private void ChangeRocketHealth(float value){
		mHealth -= value;
		if(mHealth <= 0 ){
			mHealth = Health;
			MyReusableGObjManager.UnspawnObj(GameInfo.GoodsType.Rocket_Effect,gameObject);
		}
	}
}
