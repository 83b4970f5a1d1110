/*
 * Parents the two jet objects to the car's pipes and shows them while a count of callers is above
 * zero. Open adds one caller. Close removes one and hides both jets when the count reaches zero or
 * when killAll is set. OpenWithLiveTime opens once and starts a coroutine that counts the longest
 * time requested down to zero and then closes its own caller.
 */
using UnityEngine;
using System.Collections;

/*加速时排气管的喷射火焰（与TrailLightController用法相同）*/
public class JetEffectController : MonoBehaviour {

	public GameObject leftJetObj;
	public GameObject rightJetObj;

	private float _effectLiveTime;
	private bool _isHoldEffect;
	private int _callerCount;

	public void Init(MyCarPartsController carParts){
		leftJetObj.transform.parent=carParts.carLeftPipe.transform;
		leftJetObj.transform.localPosition=Vector3.zero;

		rightJetObj.transform.parent=carParts.carRightPipe.transform;
		rightJetObj.transform.localPosition=Vector3.zero;

		SetAllObjActive(false);

		_effectLiveTime=0f;
	}

	public void Open(){
		// Each Open needs a matching Close before the jets hide, unless Close is called with
		// killAll.
		_callerCount++;
		SetAllObjActive(true);
	}

	void SetAllObjActive(bool active){
		leftJetObj.SetActive(active);
		rightJetObj.SetActive(active);
	}

	IEnumerator HoldEffect(){
		_isHoldEffect = true;
		while (_effectLiveTime > 0f) {
			_effectLiveTime-=Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
		Close();
		_isHoldEffect=false;
	}

	public void OpenWithLiveTime(float lTime){
		// A shorter request is ignored and a longer one raises the time left. With 1 s left, a
		// call with 3 sets the time to 3; a call with 0.5 changes nothing.
		if (_effectLiveTime > lTime) {
			return;
		}
		_effectLiveTime = lTime;
		// While the countdown is running, only the time is updated; no second caller is added.
		if (!_isHoldEffect) {
			Open();
			StartCoroutine("HoldEffect");
		}
	}

	public void Close(bool killAll=false){
		_callerCount--;
		if (_callerCount <= 0||killAll) {
			SetAllObjActive(false);
			_callerCount=0;
		}
	}
}
