/*
 * Runs the pre-race count. showCountDown resets countDownIndex and plays the show clip. The finish
 * handlers then advance the index from 0 to 4, showing 3, 2, 1 and GO, each with its sound and a
 * matching camera-animation step. After the 1 digit's clip, the race starts, the input-blocking
 * collider is disabled and a final camera step is queued for 0.6 s later. After GO's clip the hide
 * clip plays, and its finish deactivates the panel and offers the starting items.
 */
using UnityEngine;

public class MyUIGameCountDownController : MonoBehaviour {
    public MyUIGameUserItemController userItemController;
	public UISprite ghlbg;
	public UISprite rhlbg;
	public UISprite num;
	
	private int countDownIndex = 0;
	private MyGameSounder mGameSound;
	private bool isWaitStart = false;
		
	void Awake()
	{
		mGameSound = FindObjectOfType (typeof(MyGameSounder)) as MyGameSounder;

	}
	
	// Use this for initialization
	void Start () {
		// Slows both panel clips to 0.8 speed; the digit clip runs at normal speed.
		transform.animation["UI_Game_CountDownShowAnimClip"].speed = 0.8f;
		transform.animation["UI_Game_CountDownHideAnimClip"].speed = 0.8f;
		transform.animation["UI_Game_CountDownShowNumAnimClip"].speed = 1.0f;
	}
	
	public void showCountDown()
	{
		transform.animation.Stop();
		
		countDownIndex = 0;

		gameObject.SetActive(true);

		// The collider stays enabled throughout the count and is turned off once the race starts.
		gameObject.collider.enabled = true;
		
		transform.animation.Play("UI_Game_CountDownShowAnimClip");
	}
	
	public void hideCountDown()
	{
		transform.animation.Play("UI_Game_CountDownHideAnimClip");
	}
	
	void playShowNumAnim()
	{
		num.gameObject.SetActive(true);
		num.alpha = 1.0f;
		
		if(countDownIndex == 0)
		{
			num.spriteName = "OT_CN_3";
			mGameSound.PlayGameCountDownSound(3);
			// Clearing this flag at the first digit lets a new countdown queue the delayed camera
			// step again.
			isWaitStart = false;
			MyGame.m_Game.mGameStartCameraAni.PlayAni(1);
		}else if(countDownIndex == 1)
		{
			num.spriteName = "OT_CN_2";
			mGameSound.PlayGameCountDownSound(2);
			MyGame.m_Game.mGameStartCameraAni.PlayAni(2);
		}else if(countDownIndex == 2)
		{
			num.spriteName = "OT_CN_1";
			mGameSound.PlayGameCountDownSound(1);
			MyGame.m_Game.mGameStartCameraAni.PlayAni(3);
		}else if(countDownIndex == 3)
		{
			num.spriteName = "OT_CN_GO";
			mGameSound.PlayGameCountDownSound(0);
			MyGame.m_Game.mGameStartCameraAni.PlayAni(4);
		}
		num.MakePixelPerfect();
		
		// The index is advanced after the sprite is chosen, so a value of 3 on the next finish
		// means the 1 digit has just played.
		countDownIndex++;
		transform.animation.Stop();
		transform.animation.Play("UI_Game_CountDownShowNumAnimClip");
	}
	
	void onShowCountDownAnimFinish()
	{
		playShowNumAnim();
	}
	
	void onHideCountDownAnimFinish()
	{
		gameObject.SetActive(false);
		if(!GameInfo.IsTeachLevelCurFuben){
			if(GameInfo.curGameModeType==GameInfo.GameModeType.Fuben){
				// Fuben mode offers only the shield. Other modes offer boots on the left and the
				// shield on the right. Teaching levels offer nothing.
				userItemController.show(GameInfo.GoodsType.ProtectShield,5);
				userItemController.onLeftItemOnClickEvent = MyGame.m_Game.UseGameItemProtectShield;
			}else{
			    userItemController.show(GameInfo.GoodsType.ItemStartboots, GameInfo.GoodsType.ProtectShield,5);
				userItemController.onLeftItemOnClickEvent = MyGame.m_Game.UseGameItemStartboots;
			    userItemController.onRightItemOnClickEvent = MyGame.m_Game.UseGameItemProtectShield;
			}
		}
	}
	
	void onShowCountDownNumAnimFinish()
	{
		// Index 3 means the 1 digit's clip has ended. The race starts here, before GO is shown,
		// and the flag stops a second delayed call from being queued.
		if(countDownIndex == 3)
		{
			MyGame.m_Game.setGameRaceStart();
			gameObject.collider.enabled = false;
			if(!isWaitStart)
			{
				isWaitStart = true;
				Invoke("WaitForSart",0.6f);
			}
		}
		if(countDownIndex < 4)
		{
			playShowNumAnim();
		}else
		{
			hideCountDown();
			countDownIndex = 0;
		}
			
	}
	
	void WaitForSart()
	{
		MyGame.m_Game.mGameStartCameraAni.PlayAni(5);
	}
}
