using UnityEngine;

public class WindAnimiation : MonoBehaviour {

	void windRoate () {
		// 5 minus a random 0 to 10 gives a tilt between -5 and 5 degrees about z.
		transform.localRotation = Quaternion.Euler(new Vector3( 0f , 0f , 5f - Random.Range(0f,10f) ) );
		transform.renderer.enabled=true;
	}

	void windEnd(){
		// Hides the renderer that windRoate showed.
		transform.renderer.enabled=false;
	}
}
