/*
 * Shows and hides the HighSpeedWind children near the camera. Awake collects them, deactivates
 * them and registers this instance in the static mWind. ShowWind and HideWind act through mWind,
 * and isShowWind makes repeated calls do nothing.
 */
using UnityEngine;
using System.Collections;

/*主角车加速时，画面出现在镜头周围飞过的特效，给人一种高速车速的感觉。*/
public class MyWind : MonoBehaviour {

	public bool isShowWind;
	public Transform cameraObj;
	
	public float windLenght = 30.0f;
	public float windSpeed = 40.0f;

	private System.Collections.ArrayList winObjects = new System.Collections.ArrayList();// btm wind objs
	private Transform tr;
	public static MyWind mWind;
	
	// Use this for initialization
	void Awake () {
		isShowWind = false;
		HighSpeedWind [] moveWinds = gameObject.GetComponentsInChildren<HighSpeedWind>();
		foreach(HighSpeedWind wind in moveWinds){
			wind.m_wind = this;
			winObjects.Add(wind.transform);
			wind.gameObject.SetActive(false);
		}
		mWind = this;
	}
	
	/*启动风.*/
	void PlayWind(){
		int i = 0;
		foreach (Transform wind in winObjects) {
			// Each object keeps its x and y and is spaced along z ahead of the camera. With
			// windLenght 30, the first sits 45 and the second 75 beyond the camera's z.
			wind.position = new Vector3(wind.position.x,wind.position.y,cameraObj.position.z +(1.5f+i)*windLenght);
			wind.gameObject.SetActive(true);
			i++;
		}
	}
	
	/*停止风.*/
	void StopWind(){
		foreach (Transform wind in winObjects) {
			wind.gameObject.SetActive(false);
		}
	}

	/*启动风动画*/
	private void WindPlayAni () {
		if (isShowWind) return;
		isShowWind = true;
		PlayWind();
	}

	/*停止风动画*/
	private void WindStopAni () {
		if (isShowWind == false) return;
		isShowWind = false;
		StopWind();
	}
	/// <summary>
	/// This depends on an Awake having set mWind. If there are several instances, the last one to
	/// wake is used.
	/// </summary>
	public static void ShowWind(){
		mWind.WindPlayAni();
	}
	public static void HideWind(){
		mWind.WindStopAni();
	}
}
