/*
 * Controls one decorative map item. init places and scales it and shows one of six sprites, and
 * the play methods then drive NGUI TweenScale and TweenPosition from the stored start state. The
 * looping playPosAnim records the target, duration and delay that the other overload uses to
 * resume a move at the same speed from any point. When that tween ends, playPosAnimResetFinish2Do
 * replaces it with a new one starting from the original position.
 */
using UnityEngine;

using static MyTools;

public class MyMenuMapEMItem : MonoBehaviour 
{
	public MyMenuMapController mapController;
	
	public UISprite building1;
	public UISprite building2;
	public UISprite building3;
	public UISprite building4;
	public UISprite cloud;
	public UISprite tree;
	
	/// <summary>
	/// Start scale and position saved by init; animations begin from these.
	/// </summary>
	private Vector3 mScale;
	private Vector3 mPos;
	
	/// <summary>
	/// Target, duration and delay of the last looping playPosAnim call, reused by the resume
	/// overload.
	/// </summary>
	private Vector3 mToPos;
	private float mDuration;
	private float mDelay;
	
	private TweenPosition tPosConp;
	private TweenScale tScaleConp;
	
	public void init(int type, Vector3 displayPos, Vector3 displayScale)
	{
		setPos(displayPos);
		setScale(displayScale);
		setIcon(type);
		
		// Tween components are fetched here, so init must run before any play method.
		tPosConp = this.gameObject.GetComponent<TweenPosition>();
		tScaleConp = this.gameObject.GetComponent<TweenScale>();
		
		mScale = displayScale;
		mPos = displayPos;
	}
	
	public void setIcon(int index)
	{
		building1.gameObject.SetActive(false);
		building2.gameObject.SetActive(false);
		building3.gameObject.SetActive(false);
		building4.gameObject.SetActive(false);
		cloud.gameObject.SetActive(false);
		tree.gameObject.SetActive(false);
		
		// Types 1 to 6 show building1 to building4, cloud or tree; any other value leaves all six
		// hidden.
		switch (index)
		{
			case 1:
				building1.gameObject.SetActive(true);
				break;
			case 2:
				building2.gameObject.SetActive(true);
				break;
			case 3:
				building3.gameObject.SetActive(true);
				break;
			case 4:
				building4.gameObject.SetActive(true);
				break;
			case 5:
				cloud.gameObject.SetActive(true);
				break;
			case 6:
				tree.gameObject.SetActive(true);
				break;
			default:
				break;
		}
		
	}
	
	public void setPos(Vector3 displayPos)
	{
		this.transform.localPosition = displayPos;
	}
	
	public void setScale(Vector3 displayScale)
	{
		this.transform.localScale = displayScale;
	}
	
	/**
	 * 缩放动画
	 * duration持续时间
	 * toScale动画结束时的缩放大小
	 */
	public void playScaleAnim(float duration, Vector3 toScale)
	{
		tScaleConp.Reset();
		tScaleConp.duration = duration;
		
		tScaleConp.from = this.mScale;
		tScaleConp.to = toScale;
		
		tScaleConp.Play(true);
	}
	
	/**
	 * 位移动画
	 * duration持续时间
	 * deltaPos位移偏移量
	 */
	public void playPosAnim(bool isLoop, float duration, float delay, Vector3 deltaPos)
	{
		tPosConp.Reset();
		
		// Snaps back to the saved start so the tween begins at mPos wherever the item currently
		// is.
		this.setPos(this.mPos);
		
		if (isLoop)
		{
			tPosConp.style = UITweener.Style.Loop;	
		}

		mDuration = duration;
		mDelay = delay;
		 
		tPosConp.duration = duration;
		tPosConp.delay = delay;
		tPosConp.from = this.mPos;
		
		mToPos = this.mPos + deltaPos;
		tPosConp.to = mToPos;//动画结束时与起始时的位置偏移量为deltaPos
		
		tPosConp.Play(true);
	}
	
	public void stopPosAnim()
	{
		// Destroys the TweenPosition component itself; the resume overload adds a fresh one.
		Destroy(tPosConp);
	}
	
	/// <summary>
	/// Resumes the move from fromPos toward mToPos at the speed of the last full run: speed is
	/// (mPos.y - mToPos.y) / mDuration, and the duration is the remaining height divided by that
	/// speed. With mPos.y 0, mToPos.y -100 and mDuration 5 the speed is 20, so fromPos.y -40 gives
	/// a 3-second tween. Relies on the looping overload having set mToPos and mDuration.
	/// </summary>
	public void playPosAnim(Vector3 fromPos, float delay)
	{
		tPosConp = (TweenPosition)this.gameObject.AddComponent< TweenPosition >();
		
		// The finish callback is named by a string on eventReceiver, so renaming
		// playPosAnimResetFinish2Do breaks it.
		tPosConp.eventReceiver = this.gameObject;
    	tPosConp.callWhenFinished = "playPosAnimResetFinish2Do";
		tPosConp.delay = delay;
		tPosConp.from = fromPos;
		
		float originalLeight = this.mPos.y - mToPos.y;
		float fromHeight = fromPos.y - mToPos.y;
		float tHightPercent = fromHeight/(originalLeight/mDuration);
		tPosConp.duration = tHightPercent;
		
		tPosConp.to = mToPos;
		tPosConp.Play(true);
	}
	
	/// <summary>
	/// Replaces the finished tween with a new one from mPos after mDelay, so the move starts again
	/// from the beginning.
	/// </summary>
	private void playPosAnimResetFinish2Do(UITweener ut)
	{
		stopPosAnim();
		playPosAnim(this.mPos, mDelay);
	}
}
