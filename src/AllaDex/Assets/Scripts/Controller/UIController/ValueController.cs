/*
 * Animates values shown on NGUI widgets. Most setValue overloads tween the public _fValue or
 * _iValue fields with HOTween and write each step into the attached label or slider, then fire the
 * optional update and complete delegates. setAnchorOffsetValue tweens a UIAnchor offset and can
 * repeat back and forth. The three-argument float overload instead sets a start value and lets
 * Update raise a sprite's fillAmount frame by frame.
 */
using UnityEngine;
using Holoville.HOTween;

public class ValueController : MonoBehaviour {

	//自动改值控制脚本
	public float _fValue;//浮点临时值
	public int _iValue;//整数临时值
	public UILabel label;
	public UISlider slider;
	public UISprite sprite;

	/// <summary>
	/// Suffix that the unit overload appends to the integer text.
	/// </summary>
	private string unit;

	#region OnEvents
	public MyTools.MyDelegateVoidVoid onIntValUpdateEvent;
	public MyTools.MyDelegateVoidVoid onIntValCompleteEvent;
	public MyTools.MyDelegateVoidVoid onFloatValUpdateEvent;
	public MyTools.MyDelegateVoidVoid onFloatValCompleteEvent;
	#endregion


	/// <summary>
	/// These fields hold the state of the frame-driven sprite fill that Update advances.
	/// </summary>
	bool isSmoothValue = false;
	float duration;
	float endVal;
	float smoothTime;

	public void setValue(float duration , float endVal)
	{
		// Tweens from the current _fValue, so back-to-back calls continue from wherever the last
		// tween reached.
		TweenParms tToptParams = new TweenParms().Prop("_fValue",endVal).OnUpdate(onFloatValUpdate).OnComplete(onFloatValComplete);
		HOTween.To(this, duration, tToptParams);
	}

	void onFloatValUpdate()
	{
		if (onFloatValUpdateEvent != null) 
		{
			onFloatValUpdateEvent();
		}
		if (label) 
		{
			label.text = _fValue + "";
		}
		if (slider) 
		{
			slider.sliderValue = _fValue;
		}
	}

	void onFloatValComplete()
	{
		if (onFloatValCompleteEvent !=null)
		{
			onFloatValCompleteEvent();
		}
	}
	
	public void setValue(float duration , int endVal)
	{
		TweenParms tToptParams = new TweenParms().Prop("_iValue",endVal).OnUpdate(onIntValUpdate).OnComplete(onIntValComplete);
		HOTween.To(this, duration, tToptParams);
	}

	void onIntValUpdate()
	{
		if (onIntValUpdateEvent != null) 
		{
			onIntValUpdateEvent();
		}
		if (label) 
		{
			label.text = _iValue + "";
		}
	}
	
	void onIntValComplete()
	{
		if (onIntValCompleteEvent !=null)
		{
			onIntValCompleteEvent();
		}
	}

	public void setValue(string strVal)
	{
		if (label) 
		{
			label.text = strVal;
		}
	}
	
	public void setValue(float duration , int endVal , string strUnit)
	{
		this.unit = strUnit;
		// This overload has no complete callback, so onIntValCompleteEvent does not fire for it.
		TweenParms tToptParams = new TweenParms().Prop("_iValue",endVal).OnUpdate(onIntValWithUnitUpdate);
		HOTween.To(this, duration, tToptParams);
	}

	void onIntValWithUnitUpdate()
	{
		if (label) 
		{
			label.text = _iValue + unit;
		}
	}
	//往复values
		public void setAnchorOffsetValue(float endValue , string dir)
	{
		if (dir == "y") 
		{
			_fValue = this.gameObject.GetComponent<UIAnchor>().relativeOffset.y;
		}
		if (dir == "x") 
		{
			_fValue = this.gameObject.GetComponent<UIAnchor>().relativeOffset.x;
		}

		float time = 0.3f;
		TweenParms tToptParams = new TweenParms().Prop("_fValue",endValue).OnUpdate(onOffsetValUpdate , dir);
		HOTween.To(this, time, tToptParams);
	}
	//往复values 无限次数
	public void setAnchorOffsetValue(float endValue , string dir , bool isLoop , float reverseEndValue)
	{
		if (dir == "y") 
		{
			_fValue = this.gameObject.GetComponent<UIAnchor>().relativeOffset.y;
		}
		if (dir == "x") 
		{
			_fValue = this.gameObject.GetComponent<UIAnchor>().relativeOffset.x;
		}

		float time = 0.3f;
		TweenParms tToptParams = new TweenParms().Prop("_fValue",endValue).OnUpdate(onOffsetValUpdate , dir).OnComplete(onOffsetValComplete , isLoop , reverseEndValue , dir);
		HOTween.To(this, time, tToptParams);
	}

	void onOffsetValComplete(TweenEvent data)
	{
		// parms holds isLoop, then the reverse target, then dir. Each finished leg starts a new
		// leg toward the reverse target and passes the value just reached as the next reverse
		// target, so the offset keeps swinging between the two values.
		if ((bool)((object[])data.parms)[0]) 
		{
			setAnchorOffsetValue((float)((object[])data.parms)[1] , ((object[])data.parms)[2].ToString() , true , _fValue);
		}
	}

	void onOffsetValUpdate(TweenEvent data)
	{
		// parms[0] is the dir string passed to OnUpdate.
		if ((string)((object[])data.parms)[0] == "y") 
		{
			this.gameObject.GetComponent<UIAnchor>().relativeOffset.Set(this.gameObject.GetComponent<UIAnchor>().relativeOffset.x , _fValue);

		}
		else if ((string)((object[])data.parms)[0] == "x") 
		{
			this.gameObject.GetComponent<UIAnchor>().relativeOffset.Set(_fValue , this.gameObject.GetComponent<UIAnchor>().relativeOffset.y);
		}
	}
	
	/// <summary>
	/// Only sprite.fillAmount is moved, and Update does it instead of a tween.
	/// </summary>
	public void setValue(float time , float fromVal , float toVal)
	{
		smoothTime = 0;
		this.duration = time;
		this.endVal = toVal;
		isSmoothValue = true;
		_fValue = fromVal;
		if (sprite) 
		{
			sprite.fillAmount = _fValue;
		}
	}

	void Update()
	{
		if (isSmoothValue) 
		{
			smoothTime += Time.deltaTime;
			float allVal = endVal - _fValue;
			// Each frame adds (endVal − _fValue) × deltaTime / duration. Example: from 0.2 to 0.8
			// over 0.5 s at 0.02 s frames adds 0.024 per frame, which comes to about 0.6 after 25
			// frames.
			float curVal = allVal/(duration/Time.deltaTime);
			if (sprite) 
			{
				sprite.fillAmount += curVal;
			}
			// The fill stops once the elapsed time reaches the duration.
			if (smoothTime >= duration)
			{
				isSmoothValue = false;
				smoothTime = 0;
			}
		}
	}


}
