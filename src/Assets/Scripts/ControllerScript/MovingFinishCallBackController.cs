/*
 * Plays the finish animation on a moved UI object. OnMovingFinish adds an EffectShineController to
 * the object, clones ShineInstance under it and starts the shine 0.15 seconds later. It then adds
 * three NGUI tweens: a shrink, a grow that starts when the shrink ends, and a fade out. Each tween
 * is created once per controller, because the cached references are checked for null before
 * adding. The fade can report its end to AlphaFinishSendMessageObject. ReSetAlpha and
 * AutoDestoryItem undo the fade and the cloned shine.
 */
using UnityEngine;

/********************************************************************************
* Data:02.19.2015                                                               *
* Description:执行Off之后会调用Shine效果和指令粒子消失效果					        *
*下面分为实例化Prefab,Inveoke此脚本的Shine效果，然后设置Tween的Scale属性               *
*以及Ablah属性,Alpha属性是所有执行结束效果的最后步骤，所以会添加各种回传的脚本方法	  *
/*******************************************************************************/
public class MovingFinishCallBackController : MonoBehaviour
{
    public ParticleSystem ShineInstance;
    [HideInInspector]
    public float AutoDestoryShineInstanceTime;
    [HideInInspector]
    public GameObject AlphaFinishSendMessageObject;
    [HideInInspector]
    public string AlphaFinishSendMessageFunctionName;
    private GameObject ShineCloneGameObject;
    private TweenAlpha mTweenAlpha;
    private TweenScale mTweenScaleToSmall;
    private TweenScale mTweenScaleToBig;
    private EffectShineController mController;
    private void Start()
    {
    }
    private void Update()
    {
    }
    private void OnMovingFinish(GameObject vObject)
    {
        EffectShineController ShineController = vObject.AddComponent<EffectShineController>();
        if(ShineInstance != null)
        {
            // The clone starts at the object's local origin with zero scale. mController is
            // assigned here and the delayed InvokeCallShine relies on it, so the call is only
            // scheduled in this branch.
            ShineCloneGameObject = Instantiate(ShineInstance.gameObject) as GameObject;
            ShineCloneGameObject.transform.parent = vObject.transform;
            ShineCloneGameObject.transform.localPosition = Vector3.zero; 
            ShineCloneGameObject.transform.localScale = Vector3.zero;
            ShineController.EffectShineParticleSystem = ShineCloneGameObject.GetComponent<ParticleSystem>();
            this.mController = ShineController;
            Invoke("InvokeCallShine", 0.15f);

        }
        // Call order only creates the components; timing comes from each tween's delay and
        // duration.
        this.SetScaleToSmall(vObject);
        this.SetScaleToBig(vObject);
        this.SetAlpha(vObject);
    }
    private void InvokeCallShine()
    {
        this.mController.StartEffectAndAutoEndEffect();
    }
    private void SetAlpha(GameObject vObject)
    {
        if(mTweenAlpha == null)
        {
            mTweenAlpha = vObject.AddComponent<TweenAlpha>();
            mTweenAlpha.delay = 0f;
            // Fades from fully visible to invisible over 0.4 seconds, outlasting both scale
            // tweens, which end at 0.3 seconds.
            mTweenAlpha.duration = 0.4f;
            mTweenAlpha.from = 1f;
            mTweenAlpha.to = 0f;
            //只有玩家的指令指示才会被调用此方法，其他没有不会被调用播放
            if(AlphaFinishSendMessageObject != null)
            {
                // The tween messages this object with the named method once the fade completes.
                mTweenAlpha.eventReceiver = AlphaFinishSendMessageObject;
                mTweenAlpha.callWhenFinished = AlphaFinishSendMessageFunctionName;
            }
        }
    }
    private void ReSetAlpha()
    {
        if(mTweenAlpha != null)
        {
            // Only a fully faded tween is reset. Alpha goes back to 1 and the cache is cleared, so
            // the next SetAlpha adds a fresh TweenAlpha.
            if(mTweenAlpha.alpha == 0)
            {
                mTweenAlpha.alpha = 1;
                mTweenAlpha = null;
            }
        }
    }
    private void SetScaleToSmall(GameObject vObject)
    {
        if(mTweenScaleToSmall == null)
        {   
            mTweenScaleToSmall = vObject.AddComponent<TweenScale>();
            mTweenScaleToSmall.delay = 0f;
            mTweenScaleToSmall.duration = 0.2f;
            mTweenScaleToSmall.from = new Vector3(44f,44f,0);
            // Shrinks x and y from 44 to 44 - 30 = 14 over the first 0.2 seconds; z stays 0.
            float LargerSmallValue = 30;
            mTweenScaleToSmall.to = new Vector3(mTweenScaleToSmall.from.x - LargerSmallValue, mTweenScaleToSmall.from.x - LargerSmallValue, 0); 
        }
    }
    private void SetScaleToBig(GameObject vObject)
    {
         if(mTweenScaleToBig == null)
        {   
            mTweenScaleToBig = vObject.AddComponent<TweenScale>();
            mTweenScaleToBig.delay = 0.2f;
            mTweenScaleToBig.duration = 0.1f;
            mTweenScaleToBig.from = new Vector3(1f,1f,0);
            // Starts at 0.2 seconds, right as the shrink ends, and grows from 1 to 1 + 100 = 101
            // in 0.1 seconds.
            float LargerSmallValue = 100;
            mTweenScaleToBig.to = new Vector3(mTweenScaleToBig.from.x + LargerSmallValue, mTweenScaleToBig.from.x + LargerSmallValue, 0); 
        }       
    }
    private void CallBackFunction()
    {
        this.ReSetAlpha();
    }
    private void AutoDestoryItem()
    {
        if(this.ShineCloneGameObject != null)
        {
            Destroy(this.ShineCloneGameObject);
        }
        //这个一定要销毁，否则两个名称一样的GameObject会被Shine特效影响到
        this.ShineCloneGameObject = null;
    }
    
}
