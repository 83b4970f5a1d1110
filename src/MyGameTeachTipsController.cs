/*
 * A speech-bubble tip placed in the scene during the tutorial. show(type) turns it to match the
 * main camera's rotation, picks frame sprites by colour, reads its text through XMLTools, sizes
 * the label and frame to that text, and scales the object up with a tween. hide() scales it down
 * and, when that tween ends, runs a callback once. Awake needs an object tagged MainCamera and
 * makes sure a TweenScale is available.
 */
using UnityEngine;

public class MyGameTeachTipsController : MonoBehaviour {

	public UISprite bg;
	public UISprite lbg;
	public UISprite rbg;
	public UILabel msg;
	public UITweener TWScaleConp;

	public AnimationCurve showCurve;
	public AnimationCurve hideCurve;

	private Transform mainCam;
	private Transform tr;

	public float animaDuration = 1;

	public MyTools.MyDelegateVoidVoid onHideAnimaFinishEvent;

	public enum TipsBgColor
	{
		Blue, Green , red
	}

	void Awake ()
	{
		// The camera lookup result is used directly, so an object tagged MainCamera must exist
		// when Awake runs.
		mainCam = GameObject.FindGameObjectWithTag ("MainCamera").transform;
		tr = gameObject.transform;

		// Uses a tweener assigned in the inspector if there is one, otherwise this object's
		// TweenScale, and adds one only when none exists.
		if (TWScaleConp == null) {
			if (gameObject.GetComponent<TweenScale>() == null) {
				TWScaleConp = gameObject.AddComponent<TweenScale>();
			}
			else{
				TWScaleConp = gameObject.GetComponent<TweenScale>();
			}
		}
	}

	public void show(MyUI.MyGameTeachType type)
	{
		// Copying the camera's local rotation turns the bubble the same way as the camera.
		tr.localRotation = mainCam.localRotation;

		if (type == MyUI.MyGameTeachType.TeachSuccessHit) {
			updateBgSprite(MyGameTeachTipsController.TipsBgColor.Green);

			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachSuccessHitTips");
			updateMsg(content);
		}
		else if (type == MyUI.MyGameTeachType.TeachFailHit) {
			updateBgSprite(MyGameTeachTipsController.TipsBgColor.red);

			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachFailHitTips");
			updateMsg(content);
		}
		else if (type == MyUI.MyGameTeachType.TeachPassJumpCar) {
			updateBgSprite(MyGameTeachTipsController.TipsBgColor.Blue);

			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachJumpCarTips");
			updateMsg(content);
		}
		else{
			updateBgSprite(MyGameTeachTipsController.TipsBgColor.Blue);
			updateMsg("test");
		}

		// Must run after updateMsg, because the frame is sized from the label's lineWidth and
		// size.
		updateBgSize ();

		// An empty curve leaves the tweener's current curve in place.
		if (showCurve.keys.Length != 0) {
			TWScaleConp.animationCurve = showCurve;
		}

		TweenScale.Begin(gameObject, animaDuration, Vector3.one).callWhenFinished = "";
		// Clearing the receiver keeps a finished show tween from reaching hide's callback.
		TWScaleConp.eventReceiver = null;
	}

	public void hide()
	{
		if (hideCurve.keys.Length != 0) {
			TWScaleConp.animationCurve = hideCurve;
		}
		
		// The 0.3 second shrink reports back by method name to onHideAnimaFinish2Do on this
		// object.
		TweenScale.Begin(gameObject, 0.3f, Vector3.zero).callWhenFinished = "onHideAnimaFinish2Do";
		TWScaleConp.eventReceiver = gameObject;
	}

	/// <summary>
	/// Runs the callback and then clears it, so each registration is notified once.
	/// </summary>
	void onHideAnimaFinish2Do(UITweener tw)
	{
		if (onHideAnimaFinishEvent != null) {
			onHideAnimaFinishEvent();

			onHideAnimaFinishEvent = null;
		}
	}

	void updateBgSprite(TipsBgColor color)
	{
		if (color == MyGameTeachTipsController.TipsBgColor.Blue) {
			bg.spriteName = "frame_arrow_blue"; 
			lbg.spriteName = "frame_tlak_blue"; 
			rbg.spriteName = "frame_tlak_blue"; 
		}
		else if(color == MyGameTeachTipsController.TipsBgColor.Green)
		{
			bg.spriteName = "frame_arrow_green"; 
			lbg.spriteName = "frame_tlak_green"; 
			rbg.spriteName = "frame_tlak_green"; 
		}
		else if(color == MyGameTeachTipsController.TipsBgColor.red)
		{
			bg.spriteName = "frame_arrow_red"; 
			lbg.spriteName = "frame_tlak_red"; 
			rbg.spriteName = "frame_tlak_red"; 
		}
		else
		{
			bg.spriteName = "frame_arrow_blue"; 
			lbg.spriteName = "frame_tlak_blue"; 
			rbg.spriteName = "frame_tlak_blue"; 
		}
	}

	void updateMsg(string content)
	{
		msg.text = content;
		msg.transform.localPosition = new Vector3 (msg.transform.localPosition.x, msg.transform.localPosition.y, -10);

		// Width grows in steps of 12 characters using integer division. Example: a label scale of
		// 40 gives a base of 210; 30 characters give 30/12 = 2, so 1.6 × 210 = 336, while 12 or
		// fewer characters stay at 210.
		float lineWidth = 5.25f * msg.transform.localScale.x;
		int length = msg.text.Length;
		if (length <= 12) {
			msg.lineWidth = Mathf.RoundToInt(lineWidth);
		}
		else{
			msg.lineWidth = Mathf.RoundToInt((1+(length/12)*0.3f) * lineWidth);
		}

	}

	/// <summary>
	/// The frame follows the label. For lineWidth 210, wL = 142, so each side piece gets width
	/// 142/2 + 30 = 101 and the label moves left by 105. The centre frame is 100 taller than the
	/// text and the side pieces are 79 taller.
	/// </summary>
	void updateBgSize()
	{
		float iL = 100;
		float jL = 21;
		float msgH = msg.relativeSize.y * msg.transform.localScale.y;
		float msgW = msg.relativeSize.x * msg.transform.localScale.x;

		Debug.Log ("msg h : "+msgH);
		Debug.Log ("msg w : "+msgW);

		float wL = (msg.lineWidth * 1) - 68;
		Debug.Log ("w : "+wL);
		float longS = wL/2f + 30f;
		float leftShift =  - (msg.lineWidth/2f);

		msg.transform.localPosition = new Vector3(leftShift,msg.transform.localPosition.y,msg.transform.localPosition.z);

		bg.transform.localScale = new Vector3(bg.transform.localScale.x,msgH + iL,bg.transform.localScale.z);
		lbg.transform.localScale = new Vector3(longS,msgH + iL - jL,bg.transform.localScale.z);
		rbg.transform.localScale = new Vector3(longS,msgH + iL - jL,bg.transform.localScale.z);
	}
}
