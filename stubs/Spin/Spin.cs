// Stand-in for NGUI's example script Spin (not the real script): turns its object while enabled.
using UnityEngine;

public class Spin : MonoBehaviour
{
	public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

	protected void Update ()
	{
		transform.localRotation = transform.localRotation * Quaternion.Euler(rotationsPerSecond * (360f * Time.deltaTime));
	}
}
