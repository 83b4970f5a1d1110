/*
 * Slides a panel between orgPos and toPos with a single TweenPosition: 1 second to show, 0.5
 * seconds to hide. Only the hide tween reports back. Then hideFinish2Do runs, or the panel
 * deactivates itself if no callback is set.
 */
using UnityEngine;

public class MyPanelAnimaController : MonoBehaviour
{
    public AnimationCurve showCurve;
    public AnimationCurve hideCurve;
    public MyPanelController mPanelController;
    public Vector3 orgPos;
    public Vector3 toPos;
    private UITweener mTweener;
    public MyTools.MyDelegateVoidVoid hideFinish2Do;

    private void Awake()
    {
        this.mTweener = base.gameObject.GetComponent<TweenPosition>();
        this.mTweener.eventReceiver = base.gameObject;
    }

    private void Start()
    {
        // An orgPos of zero is treated as unset and replaced with the current local position.
        if (this.orgPos == Vector3.zero)
        {
            this.orgPos = base.gameObject.transform.localPosition;
        }
    }

    public void playShowPosAnima()
    {
        if (this.mPanelController)
        {
            this.mPanelController.initClipPanel();
        }
        // An empty curve leaves the tween's existing curve in place.
        if (this.showCurve.keys.Length > 0)
        {
            this.mTweener.animationCurve = this.showCurve;
        }
        base.gameObject.SetActive(true);
        // Clears the callback left by a previous hide, so the show tween does not trigger
        // tweenFinish2Do.
        this.mTweener.callWhenFinished = string.Empty;
        TweenPosition.Begin(base.gameObject, 1f, this.toPos);
    }

    public void playHidePosAnima()
    {
        if (this.hideCurve.keys.Length > 0)
        {
            this.mTweener.animationCurve = this.hideCurve;
        }
        this.mTweener.callWhenFinished = "tweenFinish2Do";
        TweenPosition.Begin(base.gameObject, 0.5f, this.orgPos);
    }

    private void tweenFinish2Do(UITweener tweener)
    {
        if (this.hideFinish2Do != null)
        {
            this.hideFinish2Do();
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }
}
