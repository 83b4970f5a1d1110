/*
 * Each frame slides the object along negative z at m_wind.windSpeed, looping it forward once it
 * passes the camera.
 */
using UnityEngine;

/*高速风的一片风：由MyWind管理，显示时向镜头飞过，飞到镜头后面时移到最前面循环。*/
public class HighSpeedWind : MonoBehaviour {

	[HideInInspector]
	public MyWind m_wind;

	void Update () {
		Vector3 pos = transform.position;
		pos.z -= m_wind.windSpeed * Time.deltaTime;
		if(pos.z < m_wind.cameraObj.position.z){
			// Jumps one loop length: windLenght times the number of m_wind's children, e.g. 10 × 5
			// = 50.
			pos.z += m_wind.windLenght * m_wind.transform.childCount;
		}
		transform.position = pos;
	}
}
