/*
 * Tweens this object's local position, rotation (as Euler angles) or scale from `from` to `to`
 * over `duration` seconds, shaped by `animationCurve`. `InitValue` records the start time, caches
 * the offset and snaps the transform to `from`. `Update` then drives `Control` each frame while
 * the tween is running. At the end of each cycle, `style` and the `limitTimes` counter decide
 * whether to play once, loop, or ping-pong, and `OverDeal` runs the chosen end action.
 */
using UnityEngine;

public class MyTween : MonoBehaviour
{
    public ChangeMethod changeMethod;
    public Style style;
    public float duration = 1f;
    public float delay = 0;
    public PlayOverDeal playOverDeal;
    public int limitTimes = 10;

    /// <summary>
    /// The curve maps the time ratio in 0..1 to a blend factor: 0 gives `from` and 1 gives `to`.
    /// Values outside 0..1 overshoot past either end.
    /// </summary>
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    private float m_fStartTime;
    /// <summary>
    /// Cached by `InitValue`, so edits to `from` or `to` only take effect after calling it again.
    /// </summary>
    private Vector3 m_vctMove = Vector3.zero;
    private bool m_bStart;
    private bool m_bReversed;

    public enum ChangeMethod
    {
        Position = 0,
        Rotation = 1,
        Scale = 2,
    }

    public enum PlayOverDeal
    {
        DeleteCompnent = 0,
        enble = 1,
        enbleCompnent = 2,
        enbleRender = 3,
    }

    public enum Style
    {
        Once = 0,
        Loop = 1,
        PingPong = 2,
    }

    // Use this for initialization
    void Start()
    {
        InitValue();
    }

    /// <summary>
    /// 当属性被调用时需要跳用次函数初始化属性。
    /// </summary>
    public void InitValue()
    {
        m_fStartTime = Time.time;
        // For example, `from` (0,0,0) and `to` (2,4,0) give an offset of (2,4,0). A curve value of
        // 0.5 then places the object at (1,2,0).
        m_vctMove = to - from;

        switch (changeMethod)
        {
            case ChangeMethod.Position:
                transform.localPosition = from;
                break;
            case ChangeMethod.Rotation:
                transform.localRotation = Quaternion.Euler(from);
                break;
            case ChangeMethod.Scale:
                transform.localScale = from;
                break;
        }

        m_bStart = true;
        // Each restart begins in the forward direction, even if a ping-pong had stopped while
        // reversed.
        m_bReversed = false;
        // Undoes the hidden renderer left by the `enbleRender` end action, so a replay is visible
        // again.
        if (gameObject.GetComponent<Renderer>()
            && !renderer.enabled)
        {
            renderer.enabled = true;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (m_bStart)
        {
            Control();
        }
    }

    private void Control()
    {
        float curTime = Time.time - m_fStartTime;
        // With `duration` 2 and 0.5 seconds elapsed, the ratio is 0.25.
        float timeRatio = Mathf.Clamp01(curTime / duration);
        float animationCurTimeRatio = 0;
        // The frame where elapsed time reaches `duration` writes no transform. It only handles the
        // end of the cycle, so the last applied value is the previous frame's.
        if (curTime < duration)
        {
            if (m_bReversed)
            {
                // While reversed, the ratio runs from 1 down to 0, moving the object back from
                // `to` toward `from`.
                animationCurTimeRatio = Mathf.Clamp01(1 - timeRatio);
            }
            else
            {
                animationCurTimeRatio = Mathf.Clamp01(timeRatio);
            }

            switch (changeMethod)
            {
                case ChangeMethod.Position:
                    transform.localPosition = from + m_vctMove * animationCurve.Evaluate(animationCurTimeRatio);
                    break;
                case ChangeMethod.Rotation:
                    transform.localRotation = Quaternion.Euler(from + m_vctMove * animationCurve.Evaluate(animationCurTimeRatio));
                    break;
                case ChangeMethod.Scale:
                    transform.localScale = from + m_vctMove * animationCurve.Evaluate(animationCurTimeRatio);
                    break;
            }
        }
        else
        {
            switch (style)
            {
                case Style.Once:
                    m_bStart = false;
                    OverDeal();
                    break;
                case Style.Loop:
                    // `limitTimes` is decremented in place and not reset by `InitValue`. With the
                    // default of 10, the tween stops at the tenth cycle end, and a later replay
                    // continues from whatever count remains.
                    limitTimes--;
                    if (limitTimes <= 0)
                    {
                        m_bStart = false;
                        OverDeal();
                    }
                    else
                    {
                        m_bStart = true;
                    }
                    break;
                case Style.PingPong:
                    limitTimes--;
                    if (limitTimes <= 0)
                    {
                        m_bStart = false;
                        OverDeal();
                    }
                    else
                    {
                        m_bStart = true;
                        m_bReversed = !m_bReversed;
                    }

                    break;
            }
            // Restarts the clock for the next cycle. After a stop this has no effect, because
            // `m_bStart` is false.
            m_fStartTime = Time.time;
        }
    }

    /// <summary>
    /// Both disabling and destroying stop `Update`. A re-enabled component still needs `InitValue`,
    /// because `m_bStart` stays false.
    /// </summary>
    private void OverDeal()
    {
        switch (playOverDeal)
        {
            case PlayOverDeal.DeleteCompnent:
                Destroy(this);
                break;
            case PlayOverDeal.enble:
                gameObject.SetActive(false);
                break;
            case PlayOverDeal.enbleCompnent:
                enabled = false;
                break;
            case PlayOverDeal.enbleRender:
                if (gameObject.GetComponent<Renderer>())
                {
                    gameObject.renderer.enabled = false;
                }
                enabled = false;
                break;
        }
    }
}
