/*
 * Spins the object about world up and cycles its material's _TintColor back and forth between
 * colorStart and colorEnd.
 */
using UnityEngine;

/*符文光的效果*/
public class RuneLightControl : MonoBehaviour {

	public float roateSpeed = 1.0f;
	public float uvSpeed = 1.0f;
	public Color colorStart = Color.red;
	public Color colorEnd = Color.green;
	public string colorName = "TintColor";
	
	private float m_fCurValue;
	private Color m_setColor = new Color(0,0,0,1);
	
	private void SetColor(){
		//控制颜色
		m_fCurValue = Mathf.PingPong(Time.time,uvSpeed)/uvSpeed;
		m_setColor = Color.Lerp(colorStart,colorEnd,m_fCurValue);
		renderer.material.SetColor("_TintColor",m_setColor);
	}
	
	void Update () {
		// The factor of 100 means a roateSpeed of 1 gives 100 degrees per second.
		transform.Rotate(Vector3.up,roateSpeed * Time.deltaTime * 100,Space.World);
	}
	
	void FixedUpdate(){
		SetColor();
	}
}
