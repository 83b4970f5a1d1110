/*
 * A chase camera for followTarget. In LateUpdate it eases x and y toward the target, with y raised
 * by viewHeight. On z it trails behind at a distance that stretches with the target's change in
 * speed and relaxes back to viewDistance. Two view presets are chosen by an index saved through
 * AppDefaultData. A static "pediment" effect, called on the instance stored in Awake, pushes the
 * camera back by farViewDistanceRange. Nested starts are counted, and the distance returns only
 * when the count reaches zero.
 */
using UnityEngine;
using System.Collections;

public class MyCamera : MonoBehaviour
{
	private const float c_Pediment_View_Field = 105f;
	private const float Const_holdPedimentTime = 0.5f;

	public Transform followTarget;
	public float viewDistance = 4.8f;
	public float viewHeight = 2.0f;
	public float viewAngle = 24.0f;	// 上下視角

	public float changeRoadDamping = 3.0f;
	public float distanceDamping = 3.0f;
	public float distanceRange = 2.0f;
	public float farViewDistanceRange = 1f;

	private float lastTargetPosition;
	private float currentSpeed;
	private float currentDistance;

	private int curSetViewAngleIndex = 0;
	private int totalViewAngleNumber = 2;
	private float angleY = 0;

	[HideInInspector]
	public Transform tr;
	private Camera _Camera;
	private int _holdPedimentEffectCount;
	private bool _isDecDistanceRun;
	private float _cameraFieldOfView;
	private float _farViewDistance;

	public static MyCamera mCamera;
	
	void Awake(){
		tr = transform;
		_Camera = gameObject.GetComponent<Camera>();
		_cameraFieldOfView = _Camera.fieldOfView;
		_holdPedimentEffectCount = 0;
		_farViewDistance = viewDistance + farViewDistanceRange;
		_isDecDistanceRun = false;

		mCamera = this;
	}

	void Start ()
	{
		transform.rotation = Quaternion.Euler (viewAngle, 0, 0);
		currentDistance = viewDistance;
		lastTargetPosition = followTarget.position.z;
		// The saved index picks a preset. SetViewAngleByChangeIndex switches on the field, which
		// equals its argument at both call sites. Indices other than 0 and 1 keep the inspector
		// values.
		curSetViewAngleIndex = MyFunc.StrToInt(AppDefaultData.getCurCameraViewSet());
		SetViewAngleByChangeIndex(curSetViewAngleIndex);
	}

	private void SetViewAngleByChangeIndex(int index){
		switch(curSetViewAngleIndex){
			case 0:
				viewHeight = 2.0f;
				viewDistance = 3;
				viewAngle = 18.2f;
			break;
			case 1:
				viewHeight = 1.3f;
				viewDistance = 3;
				viewAngle = 12f;
			break;
		}
		// Recomputed because the preset changes viewDistance, and the pediment effect moves back
		// and forth between this value and the base.
		_farViewDistance = viewDistance + farViewDistanceRange;
	}

	public void OnChangeViewAngle(){
		// Cycles 0, 1, 0 and saves the choice as a string.
		curSetViewAngleIndex= (curSetViewAngleIndex+1)%totalViewAngleNumber;
		SetViewAngleByChangeIndex(curSetViewAngleIndex);
		AppDefaultData.setCurCameraViewSet(curSetViewAngleIndex.ToString());
	}

	void LateUpdate ()
	{
		// Frames with a zero deltaTime are skipped, which also keeps calculePositionZ from
		// dividing by zero.
		if(Time.deltaTime==0) return ;
		transform.rotation = Quaternion.Euler (viewAngle, angleY, 0);
		float xPos = Mathf.Lerp (transform.position.x, followTarget.position.x, Time.deltaTime * changeRoadDamping);
		float yPos = Mathf.Lerp(transform.position.y, followTarget.position.y + viewHeight, Time.deltaTime * changeRoadDamping);
		float zPos = calculePositionZ ();
		transform.position = new Vector3 (xPos, yPos, zPos);
	}

	/// <summary>
	/// Resyncs the last z so that a jump of the target, such as a reset position, is not read as a
	/// burst of speed.
	/// </summary>
	public void cReset(){
		currentDistance = viewDistance;
		currentSpeed = 0;
		lastTargetPosition = followTarget.position.z;
	}

	private float calculePositionZ ()
	{
		// Example: the target moves 0.5 in 0.02 s, so curSpeed is 25; with currentSpeed at 20, the
		// gap grows by 0.1. The gap is clamped to viewDistance plus or minus distanceRange, for
		// example 1 to 5 for 3 and 2. On a clamp, currentSpeed snaps to curSpeed so the gap stops
		// drifting; otherwise both values ease toward their targets.
		float curSpeed = (followTarget.position.z - lastTargetPosition) / Time.deltaTime;
		lastTargetPosition = followTarget.position.z;
		currentDistance += (curSpeed - currentSpeed) * Time.deltaTime;
		if (currentDistance > viewDistance + distanceRange) {
			currentDistance = viewDistance + distanceRange;
			currentSpeed = curSpeed;
		} else if (currentDistance < viewDistance - distanceRange) {
			currentDistance = viewDistance - distanceRange;
			currentSpeed = curSpeed;
		} else {
			currentDistance = Mathf.Lerp (currentDistance, viewDistance, Time.deltaTime * distanceDamping);
			currentSpeed = Mathf.Lerp (currentSpeed, curSpeed, Time.deltaTime * distanceDamping);
		}
		return followTarget.position.z - currentDistance;
	}
	
	private IEnumerator PlayDecDistanceAni(){
		_isDecDistanceRun = true;
		// _farViewDistance minus farViewDistanceRange is the base distance. With a range of 1, it
		// takes about 25 steps of 0.04, one per fixed update.
		while(viewDistance > _farViewDistance - farViewDistanceRange) {
			viewDistance -= 0.04f;
			yield return new WaitForFixedUpdate();
		}
		_isDecDistanceRun = false;
	}
	
	private void _StartPedimentEffect(){
		if(_isDecDistanceRun) {
			// Stopping by name works because the coroutine is started by the same name.
			StopCoroutine("PlayDecDistanceAni");
			_isDecDistanceRun = false;
		}
		_holdPedimentEffectCount++;
		viewDistance = _farViewDistance;
	}
	
	/// <summary>
	/// Returns to the base distance at once, but only when the last nested start is undone; extra
	/// stops leave the count at zero.
	/// </summary>
	private void _StopPedimentEffect(){
		_holdPedimentEffectCount--;
		if(_holdPedimentEffectCount <= 0) {
			_holdPedimentEffectCount = 0;
			viewDistance = _farViewDistance - farViewDistanceRange;
		}
	}
	
	private void _smoothStopPedimentEffect(){
		_holdPedimentEffectCount--;
		if(_holdPedimentEffectCount <= 0) {
			_holdPedimentEffectCount = 0;
			if(!_isDecDistanceRun){
				StartCoroutine("PlayDecDistanceAni");
			}
		}
	}
	
	private void _PlayPedimentEffect(float holdTime) {
		_StartPedimentEffect();
		Invoke("_smoothStopPedimentEffect",holdTime);
	}

	public static void StartPedimentEffect() {
		mCamera._StartPedimentEffect();
	}
	
	public static void StopPedimentEffect() {
		mCamera._StopPedimentEffect();
	}
	
	/// <summary>
	/// A holdTime of 0 uses the default of 0.5 s. After the hold, the distance eases back through
	/// PlayDecDistanceAni.
	/// </summary>
	public static void PlayOnePedimentEffect(float holdTime = 0) {
		if(holdTime == 0) {
			mCamera._PlayPedimentEffect(Const_holdPedimentTime);
		}else{
			mCamera._PlayPedimentEffect(holdTime);
		}
	}
}
