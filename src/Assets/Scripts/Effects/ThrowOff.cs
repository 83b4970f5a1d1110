/*
 * Plays a thrown-off motion through the rigidbody. InitValue moves the object to its start pose,
 * shows its renderer, stamps the start time and copies AddForce as the current velocity. Each
 * frame, Control then subtracts gravity from that velocity and writes it to the rigidbody until
 * duration has passed. At that point it hides the renderer, stops the body and disables the
 * component.
 */
using UnityEngine;

public class ThrowOff : MonoBehaviour {

	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
	
	public float duration = 1.0f;
	public Vector3 posFrom = Vector3.zero;
	public Vector3 posTo = Vector3.zero;
	
	public Vector3 roateFrom = Vector3.zero;
	public Vector3 roateTo = Vector3.zero;
	public Vector3 AddForce = Vector3.zero;
	bool m_bStart = false;
	float m_fStartTime = 0.0f;
	Vector3 m_vctMove;
	Vector3 m_vctRoate;
	Vector3 m_curForce;
	void Start ()
	{
		InitValue ();
	}

	public void InitValue ()
	{
		transform.localPosition = posFrom;
		transform.localRotation = Quaternion.Euler(roateFrom);
		
		m_bStart = true;
		if (gameObject.GetComponent<Renderer> () && !renderer.enabled) {
			renderer.enabled = true;
		}
		m_fStartTime = Time.time;
		// A copy is taken so that calling InitValue again restarts from the configured force.
		m_curForce = AddForce;
	}
	
	void Update ()
	{
		if (m_bStart) {
			Control ();
		}
	}
	
	
	void Control ()
	{
		float timer = Time.time - m_fStartTime;
		float playBackTime = Mathf.Clamp01 (timer / duration);
		if (timer < duration) {
			// Gravity is 9.8 units per second squared. For example, an upward 5 falls to about 0.1
			// after 0.5 s.
			m_curForce.y -= 9.8f*Time.deltaTime;
			rigidbody.velocity=m_curForce;
		} else {
			m_bStart = false;
			if (gameObject.GetComponent<Renderer> () && renderer.enabled) {
				renderer.enabled = false;
			}
			this.enabled=false;
			rigidbody.velocity=Vector3.zero;
		}

	}
}
