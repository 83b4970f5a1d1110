/*
 * Holds a MyCar reference; its frame methods are empty and cReset is a virtual hook with no body.
 */
using UnityEngine;

public class MyBoss:MonoBehaviour {
	
	public MyCar mCar;
	
	void Start() { 
	}
	
	void Update() { 
	}

	public virtual void cReset(){
	}
	
}
