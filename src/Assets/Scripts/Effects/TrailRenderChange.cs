/*
 * Sways a trail's local position, rotation and trail time around their starting values, each on
 * its own cycle. Each channel ramps linearly to its full offset over its cycle, then flips
 * direction and restarts from the base. The result swings start to start+offset, then start to
 * start-offset, and so on.
 */
using UnityEngine;

public class TrailRenderChange : MonoBehaviour {

	public Vector3 changePos=Vector3.zero;
	public float changePosCycle=1f;
	private float _changePosDirection;

	public Vector3 changeRotation=Vector3.zero;
	public float changeRoateCycle=1f;
	private float _changeRoateDirection;

	public float changeLen=0.02f;
	public float changeLenCycle=1f;
	private float _changeLenDirection;

	private Vector3 _startPosition;
	private float _curChangePosTime;

	private Vector3 _startRotation;
	private float _curChangeRoateTime;

	private float _startLen;
	private float _curChangeLenTime;

	private float _fTemp;
	private Vector3 _vctTemp=Vector3.zero;

	private Transform _tr;
	private TrailRenderer _trailRenderer;

	void Awake (){
		_tr=transform;
		_trailRenderer=gameObject.GetComponent<TrailRenderer>();
	}

	void Start () {
		_startPosition=_tr.localPosition;
		_startRotation=_tr.localRotation.eulerAngles;
		// The base length is the trail time minus changeLen. A time of 0.5 with changeLen 0.02
		// then swings 0.48 to 0.50, then 0.48 to 0.46.
		_startLen=_trailRenderer.time-changeLen;
		_curChangePosTime=0f;
		_curChangeRoateTime=0f;
		_curChangeLenTime=0f;
		_changePosDirection=1f;
		_changeRoateDirection=1f;
		_changeLenDirection=1f;
	}
	

	void Update () {
		_curChangePosTime+=Time.deltaTime;
		// On the frame a cycle ends only the direction flips, and the value set on the previous
		// frame stays.
		if(_curChangePosTime>=changePosCycle ){
			_curChangePosTime=0f;
			_changePosDirection=-_changePosDirection;
		}else{
			// The clamp keeps the fraction within 0 to 1.
			_fTemp=Mathf.Clamp01(_curChangePosTime/changePosCycle);
			_vctTemp=_startPosition+_changePosDirection*_fTemp*changePos;
			_tr.localPosition=_vctTemp;
		}


		_curChangeRoateTime+=Time.deltaTime;
		if(_curChangeRoateTime>=changeRoateCycle){
			_curChangeRoateTime=0f;
			_changeRoateDirection=-_changeRoateDirection;
		}else{
			_fTemp=Mathf.Clamp01(_curChangeRoateTime/changeRoateCycle);
			_vctTemp=_startRotation+_changeRoateDirection*_fTemp*changeRotation;
			_tr.localRotation=Quaternion.Euler(_vctTemp);
		}

		_curChangeLenTime+=Time.deltaTime;
		if(_curChangeLenTime>= changeLenCycle ){
			_curChangeLenTime=0f;
			_changeLenDirection=-_changeLenDirection;
		}else{
			_fTemp=Mathf.Clamp01(_curChangeLenTime/changeLenCycle)*_changeLenDirection*changeLen;
			_trailRenderer.time=_startLen+_fTemp;
		}
	}
}
