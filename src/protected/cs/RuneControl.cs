/*
 * Moves the child rune_JT from its start position each frame while this object turns to face
 * directObj. Once the child is within half the distance from this object to the target, it snaps
 * back to the start. Its speed scales with that distance. FixedUpdate sets the child's _TintColor
 * to white on the step after a snap-back. Otherwise the color is lerped from white toward
 * transparent black by 1 over that distance.
 */
using UnityEngine;

public class RuneControl : MonoBehaviour {

	public Transform directObj;		//火苗移动的方向
	public float speed = 1.0f;
	
	private Transform m_runeobj;
	private Transform m_runeJTobj;
	private Vector3 m_vctStartPos;
	private Vector3 m_vctForward;
	private Vector3 m_vctTemp;
	private float m_fStep;
	private bool m_bReset;
	
	private string m_runeName = "rune";
	private string m_runeJTName = "rune_JT";
	
	private Color m_setColor = new Color(1,1,1,1);
	private Color m_setColorStart = new Color(1.0f,1.0f,1.0f,1.0f);
	private Color m_setColorEnd = new Color(0.0f,0.0f,0.0f,0.0f);
	
	// Use this for initialization
	void Start () {
		// Only direct children are searched. If a name is missing, the matching field stays null.
		foreach(Transform child in transform){
			if(child.name == m_runeName){
				m_runeobj = child;
			}
			if(child.name == m_runeJTName){
				m_runeJTobj = child;
				m_vctStartPos = child.localPosition;
			}
		}
	}
	
	void FixedUpdate () {
		if(m_bReset){
			m_setColor = new Color(1,1,1,1);
			m_bReset = false;
		}else{
			// Color.Lerp clamps t. A distance of 4 gives t 0.25, a quarter faded, and any distance
			// of 1 or less gives fully transparent.
			m_setColor = Color.Lerp(m_setColorStart,m_setColorEnd,1/m_fStep);
		}
		m_runeJTobj.renderer.material.SetColor("_TintColor",m_setColor);
	}
	
	void Update () {
		if(directObj){
			transform.forward = (directObj.position - m_runeJTobj.position).normalized;
			//判断是否到达终点。
			m_vctTemp = new Vector3(directObj.position.x,m_runeJTobj.position.y,directObj.position.z);
			m_fStep = (directObj.position-transform.position).magnitude;
			if((m_vctTemp - m_runeJTobj.position).magnitude <= m_fStep/2){
			   m_runeJTobj.localPosition = m_vctStartPos;
			   m_bReset = true;
			}else{
			   // This moves along world -z, regardless of the facing set above. With a distance of
			   // 10 and speed 1, it covers 10 units per second.
			   m_runeJTobj.Translate(-Vector3.forward * Time.deltaTime * speed * m_fStep,Space.World);
			}
			transform.LookAt(directObj);
		}
	}
	
}
