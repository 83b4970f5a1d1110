/*
 * Times the fade-out clip of the combo animation. InitAlphaTime works out the delay, and an
 * animation event on the combo clip calls ComboEvent_MovingFinish. That method schedules
 * StartSetAlpha after the delay. CancelAllTheTimeCalculate drops a pending call.
 */
using UnityEngine;

public class ComboAnimationEvent : MonoBehaviour
{
    public string AnimationAlphaName = null;
    private Animation _anim = null;

    private float DefaultTime = 0.5f;
    //開始做Alpha的時間
    public float StartAlphaTime = 0.0f;


	// Use this for initialization
	public void Awake () 
    {
        // The Animation component is cached in Awake so InitAlphaTime and StartSetAlpha can use it
        // later.
        _anim = this.gameObject.GetComponent<Animation>();
	}
	

    public void InitAlphaTime(float vTotalTime)
    {
        float ComboAnimationTime = this._anim.animation["Combo_Combo"].length;
        float AlphaAnimationTime = this._anim.animation[AnimationAlphaName].length;
        //現在動態長度小於actionTime
        if (vTotalTime <= ComboAnimationTime )
        {
            // When the total time does not exceed the combo clip, a fixed 0.5 second delay is
            // used.
            this.StartAlphaTime = DefaultTime;
        }
        else
        {
            // Example: a total of 3.0, a combo clip of 1.2 and a fade clip of 0.8 give a delay of
            // 1.0, so the fade ends when the total time is used up.
            this.StartAlphaTime = vTotalTime - ComboAnimationTime - AlphaAnimationTime;
        }
    }

    public void CancelAllTheTimeCalculate()
    {
        if (this.IsInvoking("StartSetAlpha") == true)
        {
            this.CancelInvoke("StartSetAlpha");
        }
    }

    /// <summary>
    /// 用AnimationEvent的方式來配置席間，避免時間的誤差值
    /// </summary>
    private void ComboEvent_MovingFinish()
    {
        // Scheduling from an animation event ties the delay to the moment the clip reaches that
        // point.
        this.Invoke("StartSetAlpha", StartAlphaTime);
    }

    private void StartSetAlpha()
    {
        this._anim.Play(AnimationAlphaName);
    }
}
