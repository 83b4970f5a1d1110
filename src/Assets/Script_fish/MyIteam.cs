/*
 * Base component that holds a public size vector, zero by default.
 */
using UnityEngine;

public class MyIteam : MonoBehaviour {

	public Vector3 size = Vector3.zero;


}
