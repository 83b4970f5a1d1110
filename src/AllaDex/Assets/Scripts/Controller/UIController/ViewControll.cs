/*
 * Rotates a target around its Y axis, whether from a drag speed, automatic spinning or tweened
 * moves to a given angle, and tweens the camera rig's height, depth and tilt. Callers feed a speed
 * through setViewRotaXaY. Each frame Update damps that speed and applies it to the rotation, and
 * in auto mode it replaces the speed with a slow constant spin once the delay runs out.
 */
using UnityEngine;

public class ViewControll : MonoBehaviour {
	
	public GameObject DThreeController;

	public Transform rotaYTarget;
	public Transform Camera3d;

	float rX;
	float rY;
	float delayT;
	Vector3 curEulerAngle;
	Vector3 targetCurEulerAngle;

	TweenRotation twr;

	bool isAutoView = true;

	// Use this for initialization
	void Start () 
	{
		setAutoViewDelayTime(2f);
		curEulerAngle = this.transform.eulerAngles;
		if (!rotaYTarget) 
		{
			rotaYTarget = this.transform;
		}
		targetCurEulerAngle = rotaYTarget.eulerAngles;

		twr = rotaYTarget.gameObject.GetComponent<TweenRotation>();
		if (twr == null) 
		{
			twr = rotaYTarget.gameObject.AddComponent<TweenRotation>();
		}
	}
	//等待时间，N秒后连续旋转
	public void setAutoViewDelayTime(float t)
	{
		this.delayT = t;
	}
	//是否连续旋转
	public void setIsAutoView(bool isAuto)
	{
		isAutoView = isAuto;
	}

	/// <summary>
	/// Dragging stops any running rotation tween and turns auto spin off; ending the drag turns it
	/// back on.
	/// </summary>
	public void setViewDraggable(bool isDraggable)
	{
		if (isDraggable) 
		{
			twr.enabled = false;
		}
		setIsAutoView(!isDraggable);
	}
	//设置x y 速度
	public void setViewRotaXaY(float x ,float y)
	{
		rX = x;
		rY = y;
	}


	//设置角度动画，仅限横轴Y
	public void setViewRotaYToAngle(float toYAngle)
	{


		twr.from = rotaYTarget.eulerAngles;

		//角度差距
		float angle = 0f;
		// Uses the shorter way round the circle. For example, going from 350° to 10° gives a raw
		// difference of 340, so the angle is 360 − 340 = 20.
		if(Mathf.Abs(rotaYTarget.eulerAngles.y - toYAngle ) > 180)
		{
			angle = 360 - Mathf.Abs (rotaYTarget.eulerAngles.y - toYAngle);
		}else{
			angle = Mathf.Abs (rotaYTarget.eulerAngles.y - toYAngle);
		}

		//1秒转一个半圆
		float tweenTime = angle/180;


		Vector3 targetAngle = new Vector3(rotaYTarget.eulerAngles.x , toYAngle ,rotaYTarget.eulerAngles.z);
		TweenRotation twObj = TweenRotation.Begin(rotaYTarget.gameObject ,tweenTime, Quaternion.Euler(targetAngle));
		twObj.onFinished = setViewRotaYToAngleFinish2Do;
	}

	void setViewRotaYToAngleFinish2Do(UITweener tw)
	{
	}



	//设置镜头变化
	public void setViewField(float z , float y , float zDuration , float yDuration)
	{
		TweenPosition.Begin(gameObject, yDuration, new Vector3(this.transform.localPosition.x  , y , this.transform.localPosition.z));
		TweenPosition.Begin(Camera3d.gameObject, zDuration, new Vector3(Camera3d.localPosition.x  , Camera3d.localPosition.y , z));
	}

	public void setViewField(float rataX  , float rataXDuration)
	{
		TweenRotation.Begin(Camera3d.gameObject, rataXDuration, Quaternion.Euler(rataX  , Camera3d.localEulerAngles.y , Camera3d.localEulerAngles.z));
	}

	
	// Update is called once per frame
	void Update () 
	{
		curEulerAngle = this.transform.eulerAngles;
		targetCurEulerAngle = rotaYTarget.eulerAngles;


		//慢慢减速x y速度
		rX *= 0.86f;
		rY *= 0.86f;
		if (isAutoView) 
		{
			rY = 0;
			//自动旋转
			delayT -= Time.deltaTime;
			// The delay counts down only while auto mode is on. Once it passes zero, rX is held at
			// ±0.1 per frame and keeps the sign of the last movement.
			if (delayT < 0) 
			{

				if (rX < 0) 
				{
					rX = -0.1f;
				}
				else
				{
					rX = 0.1f;
				}
			}
		}
		// The speed is subtracted from the target's Y angle each frame, so a positive rX turns the
		// target toward smaller angles.
		rotaYTarget.eulerAngles = new Vector3(targetCurEulerAngle.x , targetCurEulerAngle.y -rX, targetCurEulerAngle.z);
	}
}
