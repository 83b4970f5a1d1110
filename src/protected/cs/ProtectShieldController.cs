/*
 * Plays a shield in three phases. Start particles run for one second, then a hold effect plays
 * until Close, then end particles run for one second before the object deactivates. Open starts
 * the first phase by name. Close cancels it and runs the end phase, and _isEndStatus keeps Close
 * from starting a second end phase.
 */
using UnityEngine;
using System.Collections;

/*保护罩效果*/
public class ProtectShieldController : MonoBehaviour {

	public GameObject startObj;		// 开关屏蔽罩的开始
	public GameObject holdObj;		//开关屏蔽罩的时候
	public GameObject endObj;		//开关屏蔽罩的结束
	
	private ParticleSystem _pSystemStart;
	private ParticleSystem _pSystemHold;
	private ParticleSystem _pSystemEnd;
	
	private bool _isEndStatus = false;//是否处于结束状态
	
	void Awake () {
		_pSystemStart = startObj.GetComponent<ParticleSystem>();
		_pSystemHold = holdObj.GetComponent<ParticleSystem>();
		_pSystemEnd = endObj.GetComponent<ParticleSystem>();
		startObj.SetActive(false);
		holdObj.SetActive(false);
		endObj.SetActive(false);
	}
	
	/*打开保护罩*/
	public void Open(){
		_isEndStatus = false;
		gameObject.SetActive(true);
		// It is started by string so that Close can stop it with StopCoroutine by the same name.
		StartCoroutine("StartEffect");
	}
	
	IEnumerator StartEffect(){
		startObj.SetActive(true);
		_pSystemStart.Play();
		yield return new WaitForSeconds(1.0f);
		_pSystemStart.Stop();
		startObj.SetActive(false);
		holdObj.SetActive(true);
		_pSystemHold.Play();
	}
	 
	IEnumerator StopEffect(){
		// This is set at once, so a Close during the closing second does nothing; Open clears it.
		_isEndStatus = true;
		_pSystemHold.Stop();
		holdObj.SetActive(false);
		endObj.SetActive(true);
		_pSystemEnd.Play();
		yield return new WaitForSeconds(1.0f);
		endObj.SetActive(false);
		_pSystemEnd.Stop();
		gameObject.SetActive(false);
	}
	
	/*关闭保护罩*/
	public void Close(){
		if(_isEndStatus == false){
			// A Close within the first second cancels the pending switch to the hold effect.
			StopCoroutine("StartEffect");
			_pSystemStart.Stop();
			startObj.SetActive(false);
			StartCoroutine(StopEffect());
		}
	}
	
}
