/*
 * Open sets the time left, shows the object and starts a coroutine that counts down on each fixed
 * update and then calls Close; ResetTime changes only the count. While the object is shown, gold
 * and gold bars entering the trigger move toward the player at 1.5 times the car's top speed. A
 * MoveFowardObj is added to a coin that lacks one.
 */
using UnityEngine;
using System.Collections;

/*磁铁效果：开启期间把进入磁场的金币吸向玩家车，时间到后关闭。*/
public class MagnetController : MonoBehaviour {

	private float _leftTime;

	public void Open(float time){
		_leftTime = time;
		gameObject.SetActive(true);
		StartCoroutine("HoldMagnet");
	}

	//重新计时
	public void ResetTime(float time){
		_leftTime = time;
	}

	public void Close(){
		StopCoroutine("HoldMagnet");
		gameObject.SetActive(false);
	}

	IEnumerator HoldMagnet(){
		while(_leftTime > 0f){
			_leftTime -= Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
		Close();
	}

	//金币进入磁场：让金币飞向玩家车
	void OnTriggerEnter(Collider other){
		MyItemProperty item = other.GetComponent<MyItemProperty>();
		if(item == null || (item.type != GameInfo.MyItemType.Gold && item.type != GameInfo.MyItemType.goldBar)){
			return;
		}
		MoveFowardObj mf = other.GetComponent<MoveFowardObj>();
		if(!mf){
			mf = other.gameObject.AddComponent<MoveFowardObj>();
		}
		mf.towardObj = MyGame.m_Game.mPlayer.transform;
		mf.speed = MyGame.m_Game.mPlayer.getCarTopSpeed() * 1.5f;
		mf.enabled = true;
	}
}
