/*
 * Controls a tail pipe fire object: Init hides it, and Open restarts the UVChange animation cached
 * in Awake.
 */
using UnityEngine;

public class TailPipeExplosionController : MonoBehaviour {

	public GameObject mTailPipeFireObj;
	private UVChange _fireUVChange;

	void Awake(){
		_fireUVChange=mTailPipeFireObj.GetComponent<UVChange>();
	}

	public void Init	(){
		mTailPipeFireObj.SetActive(false);
	}

	void Update () {
	
	}

	public void Open(){
		_fireUVChange.Open();
	}

	public void Close(){

	}


}
