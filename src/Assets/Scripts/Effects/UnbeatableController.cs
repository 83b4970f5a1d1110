/*
 * Runs a timed invincibility effect. Open stores the duration and a callback, activates the object
 * and starts a countdown that runs once per fixed update. In the last 3 seconds the countdown
 * fires the near-finish callback once and blinks WuDiObj. At zero it raises the close event and
 * deactivates the object 0.3 s later. AddTime and SetEffectTime change the running countdown.
 */
using UnityEngine;
using System.Collections;

public class UnbeatableController : MonoBehaviour {
    
	public GameObject WuDiObj;
	public GameObject ChangeAphObj;
    
	public delegate void UnbeatableNearFinishDelegate();
	private UnbeatableNearFinishDelegate OnUnbeatableNearFinishEvent;//接近无敌时间结束

	public delegate void UnbeatableCloseDelegate();
	public UnbeatableCloseDelegate OnUnbeatableCloseEvent;//关闭

	private float m_fTotallTime;
	
	private bool m_isDone;
      
	IEnumerator StartEffect()
	{
		WuDiObj.SetActive(true);
		m_isDone=false;
		while(m_fTotallTime > 0f)
		{
			m_fTotallTime-=Time.deltaTime;
			if(m_fTotallTime< 3f)
			{
				if(m_isDone==false)
				{
					// The callback is invoked directly, so Open needs a non-null callBack.
					OnUnbeatableNearFinishEvent();
					m_isDone=true;
				}

				// The ping-pong input mixes clock time with remaining time, so the blink pattern
				// changes as the countdown shrinks.
				if(Mathf.PingPong(Time.time*m_fTotallTime*2f, 1) > 0.5f)
				{
					WuDiObj.SetActive(true);
				}
				else
				{
					WuDiObj.SetActive(false);
				}
			}
			
			yield return new WaitForFixedUpdate();
		}
		CloseEffect();
	}

	void CloseEffect()
	{
		// The close event is invoked directly, so it must be assigned before the countdown ends.
		OnUnbeatableCloseEvent();
		StartCoroutine("StopEffect");
	}
	
	IEnumerator StopEffect()
	{
        yield return new WaitForSeconds(0.3f);
		gameObject.SetActive(false);
	}

	public void Open(float time, UnbeatableNearFinishDelegate callBack)
	{
		m_fTotallTime=time;
		OnUnbeatableNearFinishEvent = callBack;
		gameObject.SetActive(true);
        StartCoroutine("StartEffect");

    }

	/// <summary>
	/// Stops the countdown and hides the object without raising the close event.
	/// </summary>
	public void Close()
	{
		StopCoroutine("StartEffect");
		gameObject.SetActive(false);
	}

	public void AddTime(float time)
	{
		m_fTotallTime+=time;
	}

	//set 无敌时间
	public void SetEffectTime(float time)
	{
		m_fTotallTime=time;
	}


}
