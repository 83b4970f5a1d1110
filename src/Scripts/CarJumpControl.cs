/*
 * Moves the object through a jump each time the component is enabled. z advances linearly by Len
 * over duration, while y and the x-axis pitch follow animationCurve, scaled by Higth and by -30
 * degrees. After duration, the next Update snaps the object to (0, 0, Len) with no rotation and
 * disables the component.
 */
using UnityEngine;

public class CarJumpControl : MonoBehaviour {

    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 0.0f));
    public Vector3 start = Vector3.zero;
    public float duration = 1.0f;
    public float Len = 0.0f;
    public float Higth = 0.0f;

    bool m_IsJump = false;
    Vector3 m_vctStart = new Vector3();
    Vector3 m_vctMove = new Vector3();
    Vector3 m_vctStartRoate = new Vector3();
    Vector3 m_vctMoveRoate = new Vector3();
    float m_fStartTime = 0.0f;

    void InitValue()
    {
        m_vctStart = start;
        m_vctMove = new Vector3(0,Higth,0);
        m_vctStartRoate = new Vector3(0, 0, 0);
        m_vctMoveRoate = new Vector3(-30, 0, 0);
        m_fStartTime = Time.time;
        m_IsJump = true;
    }

    void OnEnable()
    {
        InitValue();
    }

    void Update()
    {
		if(true == m_IsJump)
		{
	        float fTempTime = Time.time - m_fStartTime;
	        float fTemp = Mathf.Clamp01(fTempTime / duration);
	        // For example, with duration 1 and Len 10, at 0.5 s z is start.z + 5. The final snap
	        // ignores start, so a non-zero start jumps to (0, 0, Len).
	        if (fTempTime < duration)
	        {
	            float curveValueX = animationCurve.Evaluate(fTemp);
	            Vector3 vctTemp = Vector3.zero;
                vctTemp.z = fTemp * Len;
	            vctTemp.y = curveValueX * Higth;
	            transform.localPosition = m_vctStart + vctTemp;
	            transform.localRotation = Quaternion.Euler(m_vctStartRoate + m_vctMoveRoate * curveValueX);
	        }
			else
			{
				m_IsJump = false;
			}
		}
		else
		{
			transform.localPosition = new Vector3(0,0,Len);
			transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
			this.enabled = false;
		}
	}
}
