/*
 * Parents two trail-renderer objects to the car's light objects and sizes their trail time from
 * the car's top speed. The trails are shown either by counted Open/Close calls or by a timed hold
 * run in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class TrailLightController : MonoBehaviour {

	public GameObject leftTrailRendererObj;
	public GameObject rightTrailRenderObj;

	public TrailRenderer _leftTrailRenderer;
	public TrailRenderer _rightTrailRenderer;
	
	private float _effectLiveTime;
	private bool _isHoldEffect;

	const float _const_max_trailLightLen=3f;
	private int _callerCount;
	
	void Awake() {
	
	}
	
	public void Init(MyCarPartsController carParts){
		leftTrailRendererObj.transform.parent=carParts.carLeftLight.transform;
		leftTrailRendererObj.transform.localPosition=Vector3.zero;

		rightTrailRenderObj.transform.parent=carParts.carRightLight.transform;
		rightTrailRenderObj.transform.localPosition=Vector3.zero;

		float carTopSpeed=MyGame.m_Game.mPlayer.getCarTopSpeed();
		// Trail time is the maximum length divided by top speed. A top speed of 30 gives 0.1 s,
		// which is about 3 units of trail at that speed.
		float lightTrailTime=_const_max_trailLightLen/carTopSpeed;
		_leftTrailRenderer.time=lightTrailTime;
		_rightTrailRenderer.time=lightTrailTime;

		SetAllObjActive(false);

		_effectLiveTime=0f;
	}
	
	public void Open(){
		// Every Open raises the count, and only the Close that brings it back to zero hides the
		// trails.
		_callerCount++;
		SetAllObjActive(true);
	}

	void SetAllObjActive(bool active){
		leftTrailRendererObj.SetActive(active);
		rightTrailRenderObj.SetActive(active);
	}

	/// <summary>
	/// Counts _effectLiveTime down once per fixed update, then calls Close, which gives back the
	/// count taken by OpenWithLiveTime.
	/// </summary>
	IEnumerator HoldEffect(){
		_isHoldEffect = true;
		while (_effectLiveTime > 0f) {
			_effectLiveTime-=Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
		Close();
		_isHoldEffect=false;
	}

	void StopHoldCoroutine()
	{
		StopCoroutine("HoldEffect");
		_isHoldEffect = false;
	}

	public void OpenWithLiveTime(float lTime){
		// A shorter time never cuts an active hold; only a longer one replaces it.
		if (_effectLiveTime > lTime) {
			return ;
		}
		_effectLiveTime = lTime;
		// While a hold is running, the larger time just extends it without a second Open, so one
		// Close is enough to balance it.
		if (!_isHoldEffect) {
			Open();
			StartCoroutine("HoldEffect");
		}
	}

	public void Close(bool killAll=false){
		_callerCount--;
		// killAll hides the trails whatever the count, and the count is reset to zero so it never
		// stays negative.
		if (_callerCount <= 0||killAll) {
			SetAllObjActive(false);
			_callerCount=0;
		}
	}
	
}
