/*
 * Every frame, stretches the z scale randomly around the base scale captured in Awake. If
 * needRotated is set, it also spins the object about its local z by 0 to 90 degrees.
 */
using UnityEngine;

/// <summary>
/// 枪口火焰动画
/// </summary>
public class MuzzleFlashAnimate : MonoBehaviour {
	public Vector3 scale;
	public float scaleChangeRange = 0.5f;
	public bool needRotated = true;
	
	private Transform tr;
	void Awake(){
		tr = transform;
		scale = tr.localScale;
	}
	
	void Update(){
		// With scaleChangeRange 0.5, the z scale ranges from 0.5 to 1.5 times the base.
		tr.localScale = new Vector3(scale.x,scale.y,scale.z*Random.Range(1-scaleChangeRange,1+scaleChangeRange));
		
		if(needRotated){
			tr.Rotate(Vector3.forward,Random.Range(0,90f));
		}
	}
}
