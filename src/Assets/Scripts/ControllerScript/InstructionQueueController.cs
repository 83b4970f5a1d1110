/*
 * Drives one effect slot of the instruction queue, identified by its EffectType. PlayEffect shows
 * this slot object and hands off to the attached EffectShineController to play the shine. The
 * other methods hide the slot, switch off only the particle object, or fade this object's UISprite
 * and restore its alpha.
 */
using UnityEngine;

/********************************************************************************
* Data:02.16.2015                                                               *
* Description:用来控制底部指令序列,设置几种状态，1是显示动画,动画完毕之后需要自动     *
*                                                                                *
/*******************************************************************************/
public class InstructionQueueController : MonoBehaviour
{
    public EffectShineController EffectAboutObject;
    public float AutoHideEffectTime;
    [HideInInspector]
    public bool NeedAutoHideEffect = true;
    [HideInInspector]
    public float TweenAplahTime;
	public EffectType EffectType;
    private void Start()
    {
    }
    public void HideEffect()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 播放特效
    /// </summary>
    public void PlayEffect()
    {
        if(!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        EffectAboutObject.StartEffectAndAutoEndEffect();
        if(NeedAutoHideEffect)
        {
        }
    }
    /// <summary>
    /// 自动控制特效消失
    /// </summary>
    public void AutoSetShurikenActive()
    {
        // Only the particle GameObject is turned off; this slot object stays active.
        if (EffectAboutObject.EffectShineParticleSystem.gameObject.activeSelf)
        {
            EffectAboutObject.EffectShineParticleSystem.gameObject.SetActive(false);
        }
    }
    private void AutoHideEffect()
    {
        this.HideEffect();
        // Alpha goes back to 1 after hiding, so a slot faded to 0 is fully opaque the next time it
        // is shown.
        UISprite SampleSprite = gameObject.GetComponent<UISprite>();
        SampleSprite.alpha = 1f;
    }
    private void TweenAplahAndSetActive()
    {
        UISprite SampleSprite = gameObject.GetComponent<UISprite>();
        // Fades this object's UISprite to alpha 0 over TweenAplahTime seconds without deactivating
        // the object.
        TweenAlpha.Begin(SampleSprite.gameObject, TweenAplahTime, 0);
    }
}
