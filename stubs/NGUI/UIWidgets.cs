// Stand-in for NGUI 2's widgets, panels and controls (not the real library): they hold the values set on them; nothing is drawn or laid out.
using System;
using UnityEngine;

/// 按真实时间（不受 Time.timeScale 影响）计时的基类：每帧间隔由 Time.realtimeSinceStartup 之差得出。
public class IgnoreTimeScale : MonoBehaviour
{
	float mLastRealTime;

	protected virtual void OnEnable () { mLastRealTime = Time.realtimeSinceStartup; }

	protected float UpdateRealTimeDelta ()
	{
		float now = Time.realtimeSinceStartup;
		float delta = Mathf.Clamp(now - mLastRealTime, 0f, 1f);
		mLastRealTime = now;
		return delta;
	}
}

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	Color mColor = Color.white;
	Pivot mPivot = Pivot.Center;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	/// 以字号为单位的尺寸；没有字体与图集时为 1×1。
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// 没有像素可对齐：不做任何事。
	public virtual void MakePixelPerfect () { }
}

public class UILabel : UIWidget
{
	string mText = "";

	public int lineWidth;

	public string text { get { return mText; } set { mText = value ?? ""; } }

	/// 估算文字尺寸（以字号为单位）：半角字符宽 0.5，全角字符宽 1；高为行数。
	public override Vector2 relativeSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			float width = 0f;
			foreach (string line in lines)
			{
				float w = 0f;
				foreach (char c in line) w += c < 128 ? 0.5f : 1f;
				width = Mathf.Max(width, w);
			}
			return new Vector2(width, lines.Length);
		}
	}
}

public class UISprite : UIWidget
{
	string mSpriteName = "";
	float mFillAmount = 1f;
	UIAtlas.Sprite mSprite;

	public UIAtlas atlas;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	/// 图集美术资源不存在：任何精灵名都视为图集里有这张图（尺寸 1×1）。
	public UIAtlas.Sprite GetAtlasSprite ()
	{
		if (mSprite == null || mSprite.name != mSpriteName) mSprite = new UIAtlas.Sprite { name = mSpriteName };
		return mSprite;
	}
}

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
	}
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, HardClip, AlphaClip, SoftClip }
}

public class UIPanel : MonoBehaviour
{
	Vector4 mClipRange = Vector4.zero;
	UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	float mAlpha = 1f;

	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIDraggablePanel : IgnoreTimeScale
{
	public bool repositionClipping = false;

	/// 不做布局：内容位置保持不变。
	public void ResetPosition () { }
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow = false;

	protected void Update ()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// 不做布局：子物体位置保持不变。
	public void Reposition () { }
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera = null;
	public Vector2 relativeOffset = Vector2.zero;
}

public class UISlider : IgnoreTimeScale
{
	public delegate void OnValueChange (float val);

	public Transform foreground;
	public Transform thumb;
	public OnValueChange onValueChange;

	float mValue = 1f;

	/// 取值限制在 0~1；值改变时调用 onValueChange。
	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (val == mValue) return;
			// Only the value changes here; NGUI's slider also resizes foreground and moves thumb
			// to match the new value.
			mValue = val;
			if (onValueChange != null) onValueChange(mValue);
		}
	}
}

public class UIInput : MonoBehaviour
{
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }

	/// 项目对 NGUI 的补丁（恢复输入框缩放）；这里没有缩放可恢复。
	public void OnReSetScale () { }
}
