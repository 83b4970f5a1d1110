/*
 * Hides its own object when play() is called.
 */
using UnityEngine;

public class MyGoldAction : MonoBehaviour {

	public MyGoldAction() {}


	public void play()
	{
		gameObject.SetActive (false);

	}
}
