/*
 * Drives the tutorial overlay. show(type) turns on the pieces a given teaching step needs, such as
 * a continue button, a coloured message box, a shooting hint, a warning icon, a lane-change or
 * speed-up arrow, or a finish banner, and fills in text read by key through XMLTools. hide() turns
 * every piece off. The continue button either dismisses the hit-tip controllers that show() stored
 * or, when none are stored, runs the stored callback, and then hides the overlay. The callback and
 * tip controllers stay stored between show() calls until non-null arguments replace them, and a
 * click also clears the tips.
 */
using UnityEngine;

public class MyGameTeachController : MonoBehaviour {

	public UIAnchor bottomAnc;
	public UIAnchor bottomLeftAnc;
	public UIAnchor centerAnc;
	public UIAnchor topAnc;


	public UIButton ContinBtn;
	public GameObject msgBody;
	public UISprite msgBg;
	public UILabel msgContent;

	public GameObject ShotHead;
	public GameObject ShotTipBody;
	public UILabel ShotTipContent;

	public GameObject careFulIcon;

	public GameObject ChangeTranck;
	public UISprite ChangeTranckDir;
	public UISprite ChangeTranckHeadIcon;

	public GameObject SpeedUp;
	public UISprite SpeedUpDir;
	public UISprite SpeedUpIcon;

	public GameObject FinishMsg;
	public UISprite FinishMsgBg;
	public UILabel FinishMsgContent;

	/// <summary>
	/// Set by show() and kept until a later show() passes a non-null callback; a click never clears
	/// it.
	/// </summary>
	public MyTools.MyDelegateVoidVoid OnUIContinBtnOnClickEvent;//继续按钮事件

	/// <summary>
	/// Tip controllers to hide on the next continue click; while this is set, that click hides them
	/// instead of running the callback.
	/// </summary>
	MyGameTeachTipsController[] teachHitTipCtrl = null;
	/// <summary>
	/// Either hides the stored tips and forgets them, or runs the callback, never both; the overlay
	/// is hidden in both cases.
	/// </summary>
	void ContinBtnOnClick (GameObject obj) {
		if (teachHitTipCtrl != null) {
			foreach (MyGameTeachTipsController tipCtrl in teachHitTipCtrl) {
				tipCtrl.hide();
			}
			teachHitTipCtrl = null;
		}
		else{
			if (OnUIContinBtnOnClickEvent != null) {
				OnUIContinBtnOnClickEvent();
			}
		}
		hide();
	}

	/// <summary>
	/// The text is set before the box is shown; Blue and red each pick a frame sprite.
	/// </summary>
	void showMsg(MyGameTeachTipsController.TipsBgColor color,string content)
	{
		msgContent.text = content;

		//背景颜色
		if (color == MyGameTeachTipsController.TipsBgColor.Blue) {
			msgBg.spriteName = "frame_26_26";
		}
		else if(color == MyGameTeachTipsController.TipsBgColor.red)
		{
			msgBg.spriteName = "frame_red_26_26";
		}

		msgBody.SetActive (true);
	}

	void hideMsg()
	{
		msgBody.SetActive (false);
	}

	void showContinBtn ()
	{
		ContinBtn.gameObject.SetActive (true);
		// Enabling the TweenScale runs its scale animation on the button just shown.
		ContinBtn.GetComponent<TweenScale> ().enabled = true;
	}

	void hideContinBtn()
	{
		ContinBtn.gameObject.SetActive (false);
	}

	void showShotTips ()
	{
		ShotHead.SetActive (true);
		ShotTipBody.SetActive (true);
		ShotHead.GetComponent<TweenScale>().enabled = true;
	}
	
	void hideShotTips ()
	{
		ShotHead.SetActive (false);
		ShotTipBody.SetActive (false);
	}

	void showCareFulIcon ()
	{
		careFulIcon.SetActive (true);
		careFulIcon.GetComponent<TweenAlpha>().enabled = true;
	}
	
	void hideCareFulIcon ()
	{
		careFulIcon.SetActive (false);
	}

	/// <summary>
	/// Left variants tween the group from the origin to x = -150 and put the arrow at x = -90,
	/// turned 180 degrees about z. Right variants use +150 and +90 with no turn. Any other type
	/// keeps the from, to and arrow placement set earlier.
	/// </summary>
	void showChangeTranck (MyUI.MyGameTeachType type) 
	{
		ChangeTranck.SetActive (true);

		if (type == MyUI.MyGameTeachType.TeachChangeTranckLeft || type == MyUI.MyGameTeachType.TeachChangeTranckSuccessHitLeft || type == MyUI.MyGameTeachType.TeachChangeTranckFailHitLeft) {
			ChangeTranck.GetComponent<TweenPosition>().from = Vector3.zero;
			ChangeTranck.GetComponent<TweenPosition>().to = new Vector3(-150,0,0);
			ChangeTranckDir.transform.localPosition = new Vector3(-90,ChangeTranckDir.transform.localPosition.y,ChangeTranckDir.transform.localPosition.z);
			ChangeTranckDir.transform.eulerAngles = new Vector3(0,0,180);
		}
		else if(type == MyUI.MyGameTeachType.TeachChangeTranckRight || type == MyUI.MyGameTeachType.TeachChangeTranckSuccessHitRight || type == MyUI.MyGameTeachType.TeachChangeTranckFailHitRight)
		{
			ChangeTranck.GetComponent<TweenPosition>().from = Vector3.zero;
			ChangeTranck.GetComponent<TweenPosition>().to = new Vector3(150,0,0);
			ChangeTranckDir.transform.localPosition = new Vector3(90,ChangeTranckDir.transform.localPosition.y,ChangeTranckDir.transform.localPosition.z);
			ChangeTranckDir.transform.eulerAngles =  new Vector3(0,0,0);
		}

		ChangeTranck.GetComponent<TweenPosition>().enabled = true;

		ChangeTranckDir.GetComponent<TweenAlpha> ().enabled = true;
		ChangeTranckHeadIcon.GetComponent<TweenAlpha> ().enabled = true;
	}
	
	void hideChangeTranck ()
	{
		ChangeTranck.SetActive (false);
	}

	void showSpeedUp ()
	{
		SpeedUp.SetActive (true);
		SpeedUp.GetComponent<TweenPosition>().enabled = true;

		SpeedUpDir.GetComponent<TweenAlpha>().enabled = true;
		SpeedUpIcon.GetComponent<TweenAlpha>().enabled = true;
	}

	void hideSpeedUp ()
	{
		SpeedUp.SetActive (false);
	}

	/// <summary>
	/// Two-stage banner. This tween grows the banner from zero to full size after a 1 second delay,
	/// and when it finishes it calls showFinishMsgAnimaFinish2Do by name, so that method must keep
	/// its name and its UITweener parameter.
	/// </summary>
	void showFinishMsg (string content)
	{
		FinishMsgContent.text = content;

		FinishMsg.SetActive (true);
		TweenScale ts = FinishMsg.GetComponent<TweenScale> ();
		ts.from = Vector3.zero;
		ts.to = Vector3.one;
		ts.delay = 1f;
		ts.callWhenFinished = "showFinishMsgAnimaFinish2Do";
		ts.enabled = true;
	}

	/// <summary>
	/// Replaces the finished grow tween with a new TweenScale that shrinks the banner from full
	/// size to zero over 0.5 seconds after a 2 second delay. Its empty callback keeps this method
	/// from running again. The banner object itself stays active until hide().
	/// </summary>
	void showFinishMsgAnimaFinish2Do(UITweener ut)
	{

		TweenScale ts = FinishMsg.GetComponent<TweenScale> ();
		Destroy (ts);

		ts = FinishMsg.AddComponent<TweenScale>();
		ts.method = UITweener.Method.EaseOut;
		ts.style = UITweener.Style.Once;
		ts.from = Vector3.one;
		ts.to = Vector3.zero;
		ts.duration = 0.5f;
		ts.delay = 2f;
		ts.callWhenFinished = "";
		ts.enabled = true;
	}

	void hideFinishMsg ()
	{
		FinishMsg.SetActive (false);
	}

	/// <summary>
	/// Turns off every overlay piece, including ones the current step never showed.
	/// </summary>
	public void hide()
	{
		hideContinBtn ();
		hideMsg ();
		hideShotTips ();
		hideCareFulIcon ();
		hideChangeTranck ();
		hideSpeedUp ();
		hideFinishMsg ();
	}

	//show teach msg by type
	public void show (MyUI.MyGameTeachType type,MyTools.MyDelegateVoidVoid onBtnClickEvent = null,MyGameTeachTipsController[] hitTipsCtrl = null)
	{
		//1.good new teach
		if (type == MyUI.MyGameTeachType.TeachGoodNew) {
			// The good-new and lost-blood steps are the only ones that show the continue button
			// and store the callback and tips; null arguments leave earlier stored values in
			// place.
			showContinBtn ();

			if (onBtnClickEvent != null) {
				OnUIContinBtnOnClickEvent = onBtnClickEvent;
			}

			if (hitTipsCtrl != null) {
				teachHitTipCtrl = hitTipsCtrl;
			}
		}
		//2.shot teach
		else if (type == MyUI.MyGameTeachType.TeachShot) {
			showShotTips ();
		}
		//3.lost blood teach
		else if (type == MyUI.MyGameTeachType.TeachHitLostBlood) {
			showContinBtn ();
			
			if (onBtnClickEvent != null) {
				OnUIContinBtnOnClickEvent = onBtnClickEvent;
			}
			
			if (hitTipsCtrl != null) {
				teachHitTipCtrl = hitTipsCtrl;
			}

			showCareFulIcon();

			// The lost-blood step also shows the warning icon and uses a red message box.
			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachLostBloodTips");
			showMsg(MyGameTeachTipsController.TipsBgColor.red,content);
		}
		else if (type == MyUI.MyGameTeachType.TeachChangeTranckLeft) {
			// Lane-change steps pass their own type along so showChangeTranck can pick the arrow's
			// direction.
			showChangeTranck(type);
			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachChangeTranckLeftTips");
			showMsg(MyGameTeachTipsController.TipsBgColor.Blue,content);
		}
		else if (type == MyUI.MyGameTeachType.TeachChangeTranckRight) {
			showChangeTranck(type);
			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachChangeTranckRightTips");
			showMsg(MyGameTeachTipsController.TipsBgColor.Blue,content);
		}
		else if (type == MyUI.MyGameTeachType.TeachChangeTranckSuccessHitLeft) {
			showChangeTranck(type);
			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachChangeTranckLeftSuccessHitTips");
			showMsg(MyGameTeachTipsController.TipsBgColor.Green,content);
		}
		else if (type == MyUI.MyGameTeachType.TeachChangeTranckSuccessHitRight) {
			showChangeTranck(type);
			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachChangeTranckRightSuccessHitTips");
			showMsg(MyGameTeachTipsController.TipsBgColor.Green,content);
		}
		else if (type == MyUI.MyGameTeachType.TeachChangeTranckFailHitLeft) {
			showChangeTranck(type);
			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachChangeTranckLeftFailHitTips");
			showMsg(MyGameTeachTipsController.TipsBgColor.red,content);
		}
		else if (type == MyUI.MyGameTeachType.TeachChangeTranckFailHitRight) {
			showChangeTranck(type);
			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachChangeTranckRightFailHitTips");
			showMsg(MyGameTeachTipsController.TipsBgColor.red,content);
		}

		else if (type == MyUI.MyGameTeachType.TeachSpeedUp) {
			showSpeedUp();
			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachSpeedUpTips");
			showMsg(MyGameTeachTipsController.TipsBgColor.Blue,content);
		}
		else if (type == MyUI.MyGameTeachType.TeachFinish) {
			// The finish step uses the animated banner instead of the message box.
			string content = XMLTools.ReadItemText("GameSceneStr/GameTeachFinishTips");
			showFinishMsg(content);
		}
	}

}
