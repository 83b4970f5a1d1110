// Stand-in for NGUI 2's tweens (not the real library): UITweener and TweenPosition/Scale/Rotation/Alpha run over unscaled frame time and call their finish callbacks.
using UnityEngine;

public class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished (UITweener tween);

	public OnFinished onFinished;
	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public float delay = 0f;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted = false;
	bool mForward = true;
	float mWait = 0f;
	float mFactor = 0f;

	protected void Update ()
	{
		float delta = UpdateRealTimeDelta();
		if (!mStarted)
		{
			mStarted = true;
			mWait = delay;
		}
		if (mWait > 0f)
		{
			mWait -= delta;
			return;
		}

		mFactor += (duration > 0f ? delta / duration : 1000f) * (mForward ? 1f : -1f);

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mForward = false;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mForward = true;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);

			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);

			// 回调里若重新开始了动画（Begin/Play/Reset），则不关闭
			if ((mFactor == 1f && mForward) || (mFactor == 0f && !mForward)) enabled = false;
		}
		else Sample(mFactor, false);
	}

	public void Sample (float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
		else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
		if (animationCurve != null && animationCurve.keys.Length > 0) val = animationCurve.Evaluate(val);
		OnUpdate(val, isFinished);
	}

	/// 从头（反向播放时从尾）重新开始，并回到起始值。
	public void Reset ()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor, false);
	}

	public void Play (bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	protected virtual void OnUpdate (float factor, bool isFinished) { }

	/// 取得（没有则添加）go 上的 T，从头正向播放一次。
	static public T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		// NGUI's Begin also resets animationCurve and clears onFinished, eventReceiver and
		// callWhenFinished; this stub keeps them, so a reused tween still fires callbacks set
		// before.
		comp.mStarted = false;
		comp.mForward = true;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}

	protected void EndAtOnceIfNoDuration ()
	{
		if (duration > 0f) return;
		Sample(1f, true);
		enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate (float factor, bool isFinished) { position = from * (1f - factor) + to * factor; }

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		comp.EndAtOnceIfNoDuration();
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate (float factor, bool isFinished) { scale = from * (1f - factor) + to * factor; }

	static public TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		comp.EndAtOnceIfNoDuration();
		return comp;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion rotation { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override void OnUpdate (float factor, bool isFinished)
	{
		rotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}

	static public TweenRotation Begin (GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = comp.rotation.eulerAngles;
		comp.to = rot.eulerAngles;
		comp.EndAtOnceIfNoDuration();
		return comp;
	}
}

/// 改变同物体上 UIPanel 的 alpha，否则改变本物体或子物体上的 UIWidget；都没有时只保存数值。
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIPanel mPanel;
	UIWidget mWidget;
	bool mFound = false;
	float mAlpha = 1f;

	void Find ()
	{
		if (mFound) return;
		mFound = true;
		mPanel = GetComponent<UIPanel>();
		if (mPanel == null) mWidget = GetComponentInChildren<UIWidget>();
	}

	public float alpha
	{
		get
		{
			Find();
			if (mPanel != null) return mPanel.alpha;
			return mWidget != null ? mWidget.alpha : mAlpha;
		}
		set
		{
			Find();
			if (mPanel != null) mPanel.alpha = value;
			else if (mWidget != null) mWidget.alpha = value;
			else mAlpha = value;
		}
	}

	protected override void OnUpdate (float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

	static public TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		comp.EndAtOnceIfNoDuration();
		return comp;
	}
}
