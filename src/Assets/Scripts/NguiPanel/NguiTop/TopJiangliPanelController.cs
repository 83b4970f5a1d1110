/*
 * Shows a reward popup and then plays its pickup sequence as a timed state machine in LateUpdate.
 * initJiangli fills the labels, stores the reward type, amount and finish callback, and activates
 * the popup. LateUpdate then plays the show clip, waits, plays the hide clip and flies the icon
 * toward the top bar. When the icon's fade ends, the gold or diamond counter on TopUserInfoPanel
 * counts up by the amount; that count's completion hides the popup, clears the pending daily
 * presentation and calls the stored callback.
 */
using UnityEngine;

public class TopJiangliPanelController : MonoBehaviour {

	public TopUserInfoPanelController TopUserInfoPanel;
	
	public GameObject jiangliObj;
	
	public GameObject jiangliRotaScaleObj;
	
	public GameObject jiangliMsgTit;
	
	public GameObject jiangliMsg;
	
	public GameObject jiangliMoveGoldCoinIcon;
	
	public GameObject jiangliGoldCoinIcon;
	
	/// <summary>
	/// One timer is shared by all three phases, and each phase resets it to 0 when it advances, so
	/// the next phase counts from zero.
	/// </summary>
	private float jiangliDelT = 0f;
	private bool isShowJiangli = false;
	private bool isHideJiangli = false;
	private bool isPlayGetJiangli= false;
	private bool isPlayingGetJiangli = false;

	private int _jiangliCount;
	
	public TopEffectController TopEffectController;
	
	private int _jiangliType;  // 1 为金币  2 为钻石
	
	public MyTools.MyDelegateVoidVoid onDayJiangliAnimaPlayFinishEvent;
	
	// Use this for initialization
	void Start () {
		// At speed 0.25 the show and hide clips take four times their authored length.
		jiangliObj.animation["UI_Game_RallyPaimingUpShowAnimClip"].speed = 0.25f;
		jiangliObj.animation["UI_Game_RallyPaimingUpHideAnimClip"].speed = 0.25f;
		
		jiangliRotaScaleObj.animation["UI_Game_RotaLoopRAndScaleAnimClip"].speed = 0.3f;
		
		jiangliObj.SetActive(false);
	}
	

	void LateUpdate(){
		// Waits until any clip on the popup has ended, then a further 1 s of accumulated frame
		// time.
		if(isShowJiangli && jiangliObj.animation.isPlaying == false){
			jiangliDelT += Time.deltaTime;
			if(jiangliDelT >= 1f){
				showJiangliObjAnim();
				
				// The hide phase is armed at once, but its isPlaying check holds it until the show
				// clip just started has finished.
				isHideJiangli = true;
				
				isShowJiangli = false;
				
				jiangliDelT = 0;
			}
		}
		if(isHideJiangli && jiangliObj.animation.isPlaying == false){
			
			jiangliMoveGoldCoinIcon.SetActive(true);
			
			jiangliDelT += Time.deltaTime;
			if(jiangliDelT >= 2f){
				
				jiangliGoldCoinIcon.SetActive(false);
				

				hideJiangliObjAnim();
				
				isHideJiangli = false;
				
				isShowJiangli = false;
				
				isPlayGetJiangli = true;
				
				jiangliDelT = 0;
			}
		}
		
		// After the hide clip starts, the fly-out begins 0.5 s later whether or not that clip has
		// ended.
		if(isPlayGetJiangli == true){
			jiangliDelT += Time.deltaTime;
			if(jiangliDelT >= 0.5f){
				
				playGetJiangliAnim();
				
				isPlayGetJiangli = false;
				
				jiangliDelT = 0;
			}
		}
		
		
	}
	

	/// <summary>
	/// An empty title or message keeps the label's previous text, and a null callback keeps the
	/// previously stored one.
	/// </summary>
	public void initJiangli(string tit,string msg,int jiangliType,int jiangliCount,MyTools.MyDelegateVoidVoid playFinish2DoFunc){
		
		if(playFinish2DoFunc != null){
			onDayJiangliAnimaPlayFinishEvent = playFinish2DoFunc;
		}
		
		if(tit != string.Empty){
			jiangliMsgTit.GetComponent<UILabel>().text = tit;
		}
		
		if(msg != string.Empty){
			jiangliMsg.GetComponent<UILabel>().text = msg;
		}
		
		
		_jiangliType = jiangliType;
		
		_jiangliCount = jiangliCount;
		
		isShowJiangli = true;
		
		jiangliObj.SetActive(true);

	}
	
	private void playGetJiangliAnim(){
		isPlayingGetJiangli = true;
		if(_jiangliType == 1){
	        // Gold flies to 100,230 and diamonds to 300,230, both in 1 s while alpha fades to 0;
	        // the fade's onFinished drives the next step.
	        TweenPosition tp = TweenPosition.Begin(jiangliMoveGoldCoinIcon,1f,new Vector3(100f,230f,0));
	        TweenAlpha.Begin(jiangliMoveGoldCoinIcon,1f,0f).onFinished = jiangliTopUserInfoPlayAnim;
		}
		else if(_jiangliType == 2){
	        TweenPosition tp = TweenPosition.Begin(jiangliMoveGoldCoinIcon,1f,new Vector3(300f,230f,0));
	        TweenAlpha.Begin(jiangliMoveGoldCoinIcon,1f,0f).onFinished = jiangliTopUserInfoPlayAnim;
		}
	}

	private void jiangliTopUserInfoPlayAnim(UITweener ut){
		
		MySound.mySound.playActionMusic(6);
		
		if(_jiangliType == 1){
			// Counts the label over 1 s from its current int value to that value plus the reward,
			// e.g. 500 + 50 ends at 550.
			TopUserInfoPanel.userGold.GetComponent<ValueController>().setValue(1f, TopUserInfoPanel.userGold.GetComponent<ValueController>()._iValue + _jiangliCount);
			TopUserInfoPanel.userGold.GetComponent<ValueController>().onIntValCompleteEvent = this.jiangliTopUserInfoPlayAnimFinish2Do;
			
			TopEffectController.PlayEffect(EffectType.Gold);
			
		}
		else if(_jiangliType == 2){
			TopUserInfoPanel.userDiamond.GetComponent<ValueController>().setValue(1f, TopUserInfoPanel.userDiamond.GetComponent<ValueController>()._iValue + _jiangliCount);
			TopUserInfoPanel.userDiamond.GetComponent<ValueController>().onIntValCompleteEvent = this.jiangliTopUserInfoPlayAnimFinish2Do;
			
			TopEffectController.PlayEffect(EffectType.Gem);
			
		}
		else{
			jiangliTopUserInfoPlayAnimFinish2Do();
		}
		
		
	}
	
	private void jiangliTopUserInfoPlayAnimFinish2Do(){
		isPlayingGetJiangli = false;

		jiangliObj.SetActive(false);

		// Clearing day stops TopUserInfoPanelController from holding gold and diamonds at their
		// old values on later updates.
		if(AppUserDataManager.curUserPresentation != null && AppUserDataManager.curUserPresentation.day != null){
			AppUserDataManager.curUserPresentation.day = null;

		}
		
		if(onDayJiangliAnimaPlayFinishEvent != null){
			onDayJiangliAnimaPlayFinishEvent();
		}


	}
	
	private void clickToStopJiangliAnim(GameObject obj){
		
	}

	private void showJiangliObjAnim(){
		jiangliObj.animation.Play("UI_Game_RallyPaimingUpShowAnimClip");
		jiangliRotaScaleObj.animation.Play();
	}
	
	private void hideJiangliObjAnim(){
		jiangliObj.animation.Play("UI_Game_RallyPaimingUpHideAnimClip");
	}
}
