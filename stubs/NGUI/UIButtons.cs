// Stand-in for NGUI 2's button scripts (not the real library): UIButtonMessage sends its message when clicked; the others hold their members.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;

	protected virtual void Awake () { if (tweenTarget == null) tweenTarget = gameObject; }
}

public class UIButton : UIButtonColor
{
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	/// 点击：向 target（为空时为自身）发送 functionName，参数为按钮物体。
	public void OnClick ()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public GameObject eventReceiver;
	public string callWhenFinished;

	/// 播放 tweenTarget（为空时为自身）上的各个 UITweener，并把结束回调交给它们。
	public void Play (bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		foreach (UITweener tw in go.GetComponents<UITweener>())
		{
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				tw.eventReceiver = eventReceiver;
				tw.callWhenFinished = callWhenFinished;
			}
			tw.Play(forward);
		}
	}
}
