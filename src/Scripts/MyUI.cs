/*
 * Drives the in-race HUD and its overlays. Inspector-wired labels, sliders and sprites are updated
 * through public setters, while button handlers that take a GameObject switch panels and pass
 * pause, resume, stop and start requests to the game controller reached through MyGame.m_Game.
 * Start caches the player controller, and LateUpdate reads it every frame for the speed label, so
 * that refresh depends on Start having found a player. The continue-item and tutorial panels are
 * created from Resources prefabs by loadPanelObj on first use and cached in fields. Alerts attach
 * a MyAlertController to this same GameObject, and a coroutine captures the screen as PNG for
 * sharing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MyUI : MonoBehaviour
{					
	/// <summary>
	/// showTeachUI creates the tutorial panel under this parent; UIContentTop below is the parent
	/// for the continue-item panel.
	/// </summary>
	public UnityEngine.Transform UIContentBody;
	public UnityEngine.Transform UIContentTop;
	/// <summary>
	/// showTeachUI assigns this camera to the four anchors of the tutorial panel on each call.
	/// </summary>
	public UnityEngine.Camera UICamera2D;
	public UILabel fpsLabel;
	public UILabel raceTimeLabel;
	public UILabel playerCarSpeedLabel;
	public UILabel playerCarRealRaceDisLabel;
    public GameObject panel_Pause;
	public GameObject Panel_PauseBackBg;
    public GameObject Panel_Pause_Setting;
	public GameObject Panel_Resumeing;
	public UISprite Panel_ResumeingLabel;


	public GameObject resultRallyPanel;

	/// <summary>
	/// showAlertBox copies these two delegates onto the alert component each time it runs, so a new
	/// assignment only affects alerts shown afterwards.
	/// </summary>
	public MyTools.btnActionDelegate alertBoxRetryBtnActionEvent;
	public MyTools.btnActionDelegate alertBoxExitBtnActionEvent;
	
	/// <summary>
	/// Start caches this value. LateUpdate and the brake and high-speed handlers dereference it
	/// without a null check.
	/// </summary>
	private MyPlayer mPlayer;
	public UILabel goldCountLabel;
	public UILabel scoreCountLabel;
	public UISlider PlayerCarTotalEnergyProgress;
	public UISlider PlayerCarTotalPowProgress;
	public GameObject PlayerCarTotalPowProgressHighLight;
	
	public UISprite PlayerYouliangProgressBg;
	public UISlider PlayerYouliangProgress;
	
	public UISlider playerHpProgress;

	
	public GameObject RoadUIBg;
	public GameObject RoadUIBossPoint;
	public GameObject RoadUIPlayerPoint;
	public GameObject RallyTips;
	public GameObject countDownBody;
	public UILabel RocketCountLabel;
	public MyUIGameUserItemController userItemController;
	/// <summary>
	/// This field may be left empty in the scene; getUserUseContinueItem then loads the panel and
	/// stores its controller here.
	/// </summary>
	public MyUIGameUserContinueItemController userContinueItemCtrl;
	public UISprite GameChangeViewBtnIcon;
	
	/// <summary>
	/// Set from just before the end-of-frame wait until the captured image has been handed off.
	/// </summary>
	private bool isOnSendImg = false;

	
	void Start ()
	{
		mPlayer = MyGame.FindMyPlayerController();
		initGameChangeView();
	}
	
	/// <summary>
	/// Stops the energy-bar swing and resets its rotation. The map call passes a zero total, which
	/// leaves the markers as they are (see UpdateUIMap).
	/// </summary>
	public void cReset(){
		UpdateUIMap(0,0,0);
		setPlayerCarTotalEnergyProgressAnima(false);
	}

	/// <summary>
	/// Scales each position as a fraction of totalDis onto a track 0 to 215 units long, moving
	/// right. For example, myPos 40 with totalDis 160 gives 0.25 * 215 = 53.75. Abs makes negative
	/// positions count the same as positive ones. A scaled value above 215 leaves that marker where
	/// it was instead of clamping it. A zero totalDis gives NaN or infinity, which also fails the
	/// range check.
	/// </summary>
	public void UpdateUIMap(float myPos,float targetPos,float totalDis){		
		float maxPos = 215;
		float ply = Mathf.Abs(myPos/totalDis)*maxPos;
		float boss = Mathf.Abs(targetPos/totalDis)*maxPos;
		if(ply <= maxPos && ply>= 0){
			RoadUIPlayerPoint.transform.localPosition = Vector3.right * ply;
		}
		if(boss <= maxPos && boss>= 0){
			RoadUIBossPoint.transform.localPosition = Vector3.right * boss;
		}		
	}
	
	/// <summary>
	/// This single-marker form hides the boss marker and moves the player marker to the left
	/// (Vector3.left) using the same 0 to 215 scaling. The two overloads therefore lay the track
	/// out in opposite directions.
	/// </summary>
	public void UpdateUIMap(float myPos,float totalDis){
		RoadUIBossPoint.SetActive(false);
		float maxPos = 215;
		float ply = Mathf.Abs(myPos/totalDis)*maxPos;
		if(ply <= maxPos && ply>= 0){
			RoadUIPlayerPoint.transform.localPosition = Vector3.left * ply ;
		}
	}

	/// <summary>
	/// Passes ValueController the target and a speed equal to the absolute gap from the current
	/// slider value. Dividing by max 1 changes nothing. For example, going from 0.8 to 0.5 passes
	/// speed 0.3 and target 0.5.
	/// </summary>
	public void setPlayerHpProgress(float tarPer){		
		float max = 1.0f;		
		float curValue = playerHpProgress.sliderValue;		
		float contrast = curValue - tarPer;
		float speedPer = Mathf.Abs(contrast / max);			
		playerHpProgress.GetComponent<ValueController>().setValue(speedPer,tarPer);
	}

	public void showUIPlayerHp(){
		playerHpProgress.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// At or below 20% but above zero, the background alpha tween runs as a low-fuel warning. At
	/// exactly zero or above 20%, the tween stops and the background is made fully transparent. So
	/// 0.15 blinks, while 0 and 0.5 do not.
	/// </summary>
	public void setPlayerYouliangProgress(float tarPer){
		if(tarPer<=0.2f&&tarPer>0){
			PlayerYouliangProgressBg.GetComponent<TweenAlpha>().enabled = true;
		}else{
			PlayerYouliangProgressBg.GetComponent<TweenAlpha>().enabled = false;
			PlayerYouliangProgressBg.alpha = 0.0f;
		}
		PlayerYouliangProgress.sliderValue = tarPer;
	}
	
	public void setPlayerCarHighSpeedSwitchActive(bool isActive){
	}
	
	void PlayerCarHighSpeedSwitchOnClick(GameObject obj){
		mPlayer.ChangeHighSpeedStatus();
	}
	
	/// <summary>
	/// Runs after every Update, so the speed and score labels show the values from this frame.
	/// </summary>
	void LateUpdate(){
		setPlayerCarSpeedLabelText();
		setUIScoreCountLabel();
	}
	
	void setUIScoreCountLabel(){
		if(scoreCountLabel != null){
			string tStr = MyGame.m_Game.GetUIScore().ToString();
			scoreCountLabel.text = tStr;	
		}
	}
	
	/// <summary>
	/// Stored values other than "0" and "1" leave the scene's sprite in place, but it is still
	/// resized to pixel-perfect.
	/// </summary>
	void initGameChangeView()
	{
		string tValue = AppDefaultData.getCurCameraViewSet();
		switch(tValue){
		case "0":
			GameChangeViewBtnIcon.spriteName = "icon_camera_a";
			break;
		case "1":
			GameChangeViewBtnIcon.spriteName = "icon_camera_b";
				break;
		}
		GameChangeViewBtnIcon.MakePixelPerfect();
	}
	
	/// <summary>
	/// Flips the icon on the button's tween target by its current sprite name; any name other than
	/// icon_camera_a becomes icon_camera_a. It then asks the game camera to change view.
	/// </summary>
	void setGameChangeView(GameObject obj)
	{
		if(obj.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().spriteName=="icon_camera_a"){
			obj.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().spriteName = "icon_camera_b";
		}else{
			obj.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().spriteName = "icon_camera_a";
		}
		obj.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().MakePixelPerfect();
		MyGame.m_Game.mCamera.OnChangeViewAngle();
	}
	
	/// <summary>
	/// Clears the pause overlay and the result panel before the game controller stops the game.
	/// </summary>
	public void setGameStop(GameObject obj)
    {
    	panel_Pause.SetActive(false);
    	Panel_PauseBackBg.SetActive(false);
        setResultPanelActive(false);
        MyGame.m_Game.setGameStop();
    }
    
	/// <summary>
	/// Performs the same steps as setGameResume: it closes the pause overlay and shows the resuming
	/// panel, whose digits come from setUIPanel_ResumeingLabelForSecondText.
	/// </summary>
	void setGameReStart(GameObject obj)
	{
    	panel_Pause.SetActive(false);
    	Panel_PauseBackBg.SetActive(false);
    	
    	setUIPanel_ResumeingActive(true);
    	
        MyGame.m_Game.setGameResuming(false);
    }
    
    public void showGameCountDown()
    {
    	countDownBody.GetComponent<MyUIGameCountDownController>().showCountDown();
    }

	public void setGameResume(GameObject obj)
    {
    	panel_Pause.SetActive(false);
    	Panel_PauseBackBg.SetActive(false);
    	
    	setUIPanel_ResumeingActive(true);
    	
        MyGame.m_Game.setGameResuming(false);
    }

	/// <summary>
	/// Replaces the pause menu with the settings page. That page calls settingOkBtnAction or
	/// settingCancelBtnAction to bring the menu back.
	/// </summary>
	void settingBtnAction(GameObject obj)
    {
    	panel_Pause.SetActive(false);
    	Panel_Pause_Setting.GetComponent<MyUIGamePauseSettingController>().open();
    }
    
    //响应 暂停菜单设置页面 确定按钮 功能
	public void settingOkBtnAction()
    {
    	panel_Pause.SetActive(true);
    }
    
    //响应 暂停菜单设置页面 取消按钮 功能
    public void settingCancelBtnAction()
    {
    	panel_Pause.SetActive(true);
    }
	
	private void setResultPanelActive(bool isActive)
	{
		resultRallyPanel.SetActive(isActive);
	}

	public void setUIGoldCountLabel(int i)
	{
		goldCountLabel.text = i.ToString();
	}
	
	public void setUIPanel_ResumeingActive(bool isActive)
	{
		Panel_Resumeing.SetActive(isActive);
	}
	
	/// <summary>
	/// Maps 3, 2 and 1 to their digit sprites. Every other value, such as 0 or 4, shows the 1
	/// sprite.
	/// </summary>
	public void setUIPanel_ResumeingLabelForSecondText(int i)
	{
		switch(i){
		case 3:
			Panel_ResumeingLabel.spriteName = "OT_CN_3";
			break;
		case 2:
			Panel_ResumeingLabel.spriteName = "OT_CN_2";
			break;
		case 1:
			Panel_ResumeingLabel.spriteName = "OT_CN_1";
			break;
		default:
			Panel_ResumeingLabel.spriteName = "OT_CN_1";
			break;
		}
		Panel_ResumeingLabel.MakePixelPerfect();
	}
	
	public void showResultRallyPanel(int goldStr,int diamondStr,int jingyanStr,int scoreStr,string paimingUpMsgTit,string paimingUpMsg,bool isPaimingUp,int changeLevel,ArrayList pickupItemsList = null,string userNewLevel = "",int missionResult=0)
	{
		// Activates the panel before forwarding all arguments unchanged to its MyUIRallyResult.
		resultRallyPanel.SetActive(true);
		MyUIRallyResult rslt = resultRallyPanel.GetComponent<MyUIRallyResult>();
		rslt.showResult(goldStr,diamondStr,jingyanStr,scoreStr,paimingUpMsgTit,paimingUpMsg,isPaimingUp,changeLevel,pickupItemsList,userNewLevel,missionResult);
	}
	
	void setGameStart(GameObject obj)
    {
    	obj.SetActive(false);
    	MyGame.m_Game.setGameRaceStart();
    }

    public void setGamePause(GameObject obj)
    {
    	// Pausing is ignored unless myGameState is 2 or 5. The settings page is also closed in
    	// case it was left open.
    	if(MyGame.myGameState == 2 || MyGame.myGameState == 5)
    	{
    		
	    	panel_Pause.SetActive(true);
	    	Panel_PauseBackBg.SetActive(true);
    		Panel_Pause_Setting.SetActive(false);
			MyGame.m_Game.setGamePause();
		}
		
		
    }

	void setPlayerCarSpeedLabelText(){		
		// Formats with two decimals and keeps the text before the dot, which truncates rather than
		// rounds: 87.96 becomes "87.96" and then "87".
		playerCarSpeedLabel.text = mPlayer.getCurSpeedPerHour().ToString("f2").Split('.')[0];
	}
	
	/// <summary>
	/// Each of these debug setters activates its label before writing to it.
	/// </summary>
	void setPlayerCarRealRaceDisLabel(){
		playerCarRealRaceDisLabel.gameObject.SetActive(true);
		playerCarRealRaceDisLabel.text = mPlayer.GetCurTravelDistance().ToString("f2")+" m";
	}
	void setFPSLabelText(string str){	
		fpsLabel.gameObject.SetActive(true);
		fpsLabel.text = str;
	}
	
	void setRaceTimeLabelText(){
		raceTimeLabel.gameObject.SetActive(true);
		raceTimeLabel.text = MyGame.getRaceTime().ToString("f2")+" s";
	}
	
	public void changeUIRocketCountLabel(int i)
	{
		RocketCountLabel.text = i.ToString();
	}
	
	void setCarBrakeTrue(GameObject obj){
		// The brake enum is sent to the player controller as its int value.
		mPlayer.PlayerInputContrl((int)PlayerController.PlayerInputType.brake);
	}
	
	void setCarBrakeFalse(GameObject obj){
	}
	
	public void showRallyTips(string msg,float displayTime,bool isPlayOnce){	
		RallyTips.GetComponent<MyUIRallyTipsController>().showTips(msg,displayTime,isPlayOnce);
	}
	
	public void hideRallyTips(){	
		RallyTips.GetComponent<MyUIRallyTipsController>().hideTips();
	}
	
	/// <summary>
	/// Reuses the MyAlertController on this GameObject or adds one if none exists, then refreshes
	/// its delegates. The alert is shown under the result panel's grandparent at z -600. Styles
	/// above 1 also get the black backdrop; styles 0 and 1 do not.
	/// </summary>
	public void showAlertBox(string content,int styleIndex,int btnCount=2,string[] btnTits=null,string tit="")
	{

		MyAlertController mAlert;
		if(base.gameObject.GetComponent<MyAlertController>() == null)
		{
			mAlert = base.gameObject.AddComponent<MyAlertController>();
		}else
		{
			mAlert = base.gameObject.GetComponent<MyAlertController>();
		}
		mAlert.onRetryBtnActionEvent = this.alertBoxRetryBtnActionEvent;
		mAlert.onExitBtnActionEvent = this.alertBoxExitBtnActionEvent;

		mAlert.Show(resultRallyPanel.transform.parent.parent,new Vector3(0,0,-600), content,styleIndex,btnCount,btnTits,tit);
		
		if(styleIndex > 1)
		{
			mAlert.ShowMyAlertBlackBackGroup(true);
		}else
		{
			mAlert.ShowMyAlertBlackBackGroup(false);
		}
	}

	public void hideAlertBox()
	{
		// Does nothing when no alert component has been added yet.
		if(base.gameObject.GetComponent<MyAlertController>() != null)
		{
			MyAlertController mAlert = base.gameObject.GetComponent<MyAlertController>();
			mAlert.Remove();
		}
	}
	
	/// <summary>
	/// The low-energy test reads the foreground's y scale after the value is set, not the value
	/// itself. A y scale in (0, 17] blinks the bar and starts the swing. Zero or anything larger
	/// restores full alpha and stops both effects.
	/// </summary>
	public void setPlayerCarTotalEnergyProgress(float f){
		PlayerCarTotalEnergyProgress.sliderValue = f;
		if(PlayerCarTotalEnergyProgress.foreground.localScale.y <= 17 && PlayerCarTotalEnergyProgress.foreground.localScale.y > 0)
		{
			PlayerCarTotalEnergyProgress.foreground.GetComponent<TweenAlpha>().enabled = true;
			setPlayerCarTotalEnergyProgressAnima(true);
		}else
		{
			PlayerCarTotalEnergyProgress.foreground.GetComponent<UISprite>().alpha = 1;
			PlayerCarTotalEnergyProgress.foreground.GetComponent<TweenAlpha>().enabled = false;
			setPlayerCarTotalEnergyProgressAnima(false);
		}
	}
	
	public void setPlayerCarTotalEnergyProgressAnima(bool isPlay)
	{
		// When stopping, the parent's rotation is also zeroed, so the bar is not left tilted at
		// the angle where the tween stopped.
		PlayerCarTotalEnergyProgress.transform.parent.GetComponent<TweenRotation>().enabled = isPlay ;
		if(!isPlay)
		{
			PlayerCarTotalEnergyProgress.transform.parent.eulerAngles = Vector3.zero;
		}
	}
	
	public void showUseItemAddgasolineUI()
	{
		// The add-fuel offer appears only if the continue-item panel allows it for one use. It is
		// shown for 3 seconds, with the game's use callback for clicks and its time-out callback.
		if(getUserUseContinueItem().checkIsCanShowUserUseContinueItem(MyUIGameUserContinueItemController.MyGameUserContinueItemTpye.PropAddgasoline,1))
		{
			getUserUseContinueItem().show(
			                           	  MyUIGameUserContinueItemController.MyGameUserContinueItemTpye.PropAddgasoline,
			                           	  3f,
			                              new MyTools.btnActionDelegate(MyGame.m_Game.UseGameItemAddgasoline),
			                              new MyTools.MyDelegateVoidVoid(MyGame.m_Game.UseGameItemAddgasolineUITipOutTime),
			                              1);

		}
	}
	
	/// <summary>
	/// Shows the offer without testing first; CheckISCanUseItemToContineGame performs that test
	/// separately.
	/// </summary>
	public void ShowUseItemUIToContineGameByType(MyUIGameUserContinueItemController.MyGameUserContinueItemTpye type,MyTools.btnActionDelegate clickFunc,MyTools.MyDelegateVoidVoid finishFunc,int useTime)
	{
		getUserUseContinueItem().show(
			                           	  type,
			                           	  3f,
			                              clickFunc,
			                              finishFunc,
			                              useTime);
	}
	
	public bool CheckISCanUseItemToContineGame(MyUIGameUserContinueItemController.MyGameUserContinueItemTpye type,int useTime)
	{
		return getUserUseContinueItem().checkIsCanShowUserUseContinueItem(type,useTime);
	}
	
	/// <summary>
	/// On the first call, loads the panel prefab under UIContentTop at (0, -265, -20), caches its
	/// controller and gives it a back reference to this UI. Later calls return the cached
	/// controller.
	/// </summary>
	public MyUIGameUserContinueItemController getUserUseContinueItem()
	{
		if(userContinueItemCtrl == null)
		{
			GameObject obj = loadPanelObj("UI/UI_Game_UserContinuePanel",UIContentTop);
			obj.transform.localPosition = new Vector3(0,-265,-20);
			if(obj != null)
			{
				userContinueItemCtrl = obj.GetComponent<MyUIGameUserContinueItemController>();
				userContinueItemCtrl.mUI = this;
			}
		}
		return userContinueItemCtrl;
	}
	
	public void hideUseItemAddgasolineUI()
	{
		getUserUseContinueItem().hide();
	}
	
	public void SendImgToWechatAction()
	{
		StartCoroutine(SnapshotAndSendToWechat());
	}
	
	IEnumerator SnapshotAndSendToWechat()
	{
		if(isOnSendImg)
		{
			yield return 0;
		}
		isOnSendImg = true;
		// Waiting for the end of the frame lets rendering finish, so ReadPixels copies a complete
		// frame of the whole screen into the RGB24 texture.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		tex.ReadPixels( new Rect(0,0,width,height), 0, 0, true );
		tex.Apply();

		byte[] img = tex.EncodeToPNG();

		// The PNG bytes and their length are passed with false as the third argument; the share
		// page passes true.
		GameDelegate.SendImageToWechat(img, img.Length,false);

		isOnSendImg = false;
	}
	
	/// <summary>
	/// Returns null with a warning when the Resources path has no prefab. Otherwise it instantiates
	/// the prefab, parents it and resets its scale to one, because setting transform.parent keeps
	/// the world scale. Positioning is left to the caller.
	/// </summary>
	public GameObject loadPanelObj(string name,Transform parent)
	{
		UnityEngine.Object obj = Resources.Load(name);
		if(obj == null)
		{
		    Debug.LogWarning(name+" prefab no found!!!");
		    return null;
		}
		GameObject tPanelObj = ((GameObject)(UnityEngine.Object)GameObject.Instantiate(obj));
		
		tPanelObj.transform.parent = parent;
		tPanelObj.transform.localScale = Vector3.one;
		
		Debug.LogWarning("load "+name+" prefab finish!!!");
		return tPanelObj;
	}
	
	/// <summary>
	/// Created by the first showTeachUI call and then reused; hideTeachUI does nothing before that
	/// call.
	/// </summary>
	private MyGameTeachController teachCtrl;

	/// <summary>
	/// TeachGoodNew is given the value of TeachHit, so the two compare equal and cannot be told
	/// apart in a switch.
	/// </summary>
	public enum MyGameTeachType{
		TeachHit=0,
		TeachGoodNew=TeachHit,//碰撞教学：显示继续按钮（带提示时点继续关闭提示）
		TeachSuccessHit=1,
		TeachFailHit=2,
		TeachShot=3,
		TeachHitLostBlood=4,
		TeachPassJumpCar=5,
		TeachChangeTranckLeft=6,
		TeachChangeTranckRight=7,
		TeachChangeTranckSuccessHitLeft=8,
		TeachChangeTranckSuccessHitRight=9,
		TeachChangeTranckFailHitLeft=10,
		TeachChangeTranckFailHitRight=11,
		TeachSpeedUp=12,
		TeachFinish=13
	}
	
	/// <summary>
	/// Creates the tutorial panel on first use under UIContentBody at z -200. On every call it
	/// points the panel's four anchors at UICamera2D before showing the requested step.
	/// </summary>
	public void showTeachUI(MyGameTeachType type,MyTools.MyDelegateVoidVoid onUIBtnClick=null,MyGameTeachTipsController[] hitTipsCtrl=null){

		if(teachCtrl == null)
		{
			GameObject obj = loadPanelObj("UI/UI_Game_Teach",UIContentBody);
			obj.transform.localPosition = new Vector3(0,0,-200);
			if(obj != null)
			{
				teachCtrl = obj.GetComponent<MyGameTeachController>();
			}
		}
		teachCtrl.bottomAnc.uiCamera = UICamera2D;
		teachCtrl.bottomLeftAnc.uiCamera = UICamera2D;
		teachCtrl.centerAnc.uiCamera = UICamera2D;
		teachCtrl.topAnc.uiCamera = UICamera2D;
		
		teachCtrl.show(type,onUIBtnClick,hitTipsCtrl);
	}

	public void hideTeachUI(){
		if(teachCtrl!=null){
			teachCtrl.hide();
		}
	}
}
