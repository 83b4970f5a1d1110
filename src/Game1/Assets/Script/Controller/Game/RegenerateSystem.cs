/*
 * Runs a timed regeneration after OnRegenerate. Enabling starts a coroutine that sends
 * onProgressSignals each step interval and onRegenerateFinish once the wait time passes, and then
 * it disables the component.
 */
using UnityEngine;
using System.Collections;

public class RegenerateSystem : MonoBehaviour {
	
	#region 对外数据
	
	public float regenerateStepTime = 0.5f;		//再生频率 ,默认0.5s
	public float regenerateWaitTime = 2.0f;		//再生时间 ,默认2.0s
	
	#endregion
	
	#region 中间变量
	
	private float curRegenerateValue = 0.0f;		//当前再生值
	
	#endregion
		
	#region 自定义信号接口，外部引用这些接口的引用即可方便在设计中连接信号
	
	public SignalSender onProgressSignals;	//进度信号接口
	public SignalSender onRegenerateFinish;
	
	#endregion
	
	void Awake()
	{
		enabled = false;
	}
	
	public float GetValue() 
	{ 
		return curRegenerateValue; 
	}
	
	/// <summary>
	/// If the component is already enabled, OnEnable does not run again, so the new times only
	/// change the running loop, which reads them each frame.
	/// </summary>
	public void OnRegenerate(float stepTime, float waitTime)
	{
		regenerateStepTime = stepTime;
		regenerateWaitTime = waitTime;
		
		enabled = true;
	}
	
	void OnEnable()
	{
		curRegenerateValue = 0.0f;
		StartCoroutine(Regenerate());
	}
	
    void OnDisable()
    {
		StopCoroutine("Regenerate");
    }
	
	IEnumerator Regenerate()
	{
		float waittime = Time.time;
		float steptime= waittime;
		
		// Checking enabled ends the loop without the finish signal if the component is disabled
		// early. With step 0.5 and wait 2.0, roughly three progress signals are sent.
		while (Time.time - waittime < regenerateWaitTime && enabled)
		{
			if (Time.time - steptime > regenerateStepTime)
			{
				onProgressSignals.SendSignals(this);
				steptime = Time.time;
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		if (enabled)
		{
			onRegenerateFinish.SendSignals(this);
		}
		
		enabled = false;
	}
}
