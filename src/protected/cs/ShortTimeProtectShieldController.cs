/*
 * Shows the left and right fire effects for a limited time. Open stores the duration and restarts
 * a named coroutine. The coroutine opens both UVChange components, waits that long, then
 * deactivates both objects. Close stops it early.
 */
using UnityEngine;
using System.Collections;

/*短暂保护罩的控制器。*/
public class ShortTimeProtectShieldController : MonoBehaviour {

	//短暂保护罩的开始效果，
	public GameObject leftComboFireObj;
	public GameObject rightComboFireObj;
	
	private UVChange _leftUVChange;//UV 
	private UVChange _rightUVChange;
	
	private float _totallEffectTime;
	
	void Awake () {
		_leftUVChange = leftComboFireObj.GetComponent<UVChange>();
		_rightUVChange = rightComboFireObj.GetComponent<UVChange>();
		SetAllEffectObjActive(false);
	}
	
	private void SetAllEffectObjActive(bool active){
		leftComboFireObj.SetActive(active);
		rightComboFireObj.SetActive(active);
	}
	
	/*打开短暂保护罩*/
	public void OpenWithLiveTime(float time){
	
	}
	
	/*打开短暂保护罩*/
	public void Open(float time = 1){
		gameObject.SetActive(true);
		// The default is one second; the coroutine reads this value when it waits.
		_totallEffectTime = time;
		OpenShorTimeprotectShield();
	}
	
	/*关闭*/
	public void Close(){
		CloseShorTimeprotectShield();
	}
	
	/*打开短暂保护罩*/
	private void OpenShorTimeprotectShield(){
		// Stopping first means a second Open restarts the timer instead of running two timers.
		CloseShorTimeprotectShield();
		StartCoroutine("holdShorTimeprotectShield");
	}
	
	/*关闭短暂保护罩*/
	private void CloseShorTimeprotectShield(){
		// It stops by name, which works because the coroutine is always started by string.
		StopCoroutine("holdShorTimeprotectShield");
		SetAllEffectObjActive(false);
	}
	
	/*维持短暂保护罩*/
	IEnumerator holdShorTimeprotectShield(){
		SetAllEffectObjActive(false);
		_leftUVChange.Open();
		_rightUVChange.Open();
		yield return new WaitForSeconds(_totallEffectTime);
		CloseShorTimeprotectShield();
	}
}
