/*
 * Runs one race in the game scene. A static state code and a static singleton let other scripts
 * query the game, and the race time is counted while the race is running. Item uses are forwarded
 * to the player, and pause and resume use a three-second real-time countdown. GameOver builds a
 * result snapshot and posts it with one of three requests chosen by game mode. Each request covers
 * the screen with an alert and, on a server refusal or failure, offers Retry (resend the same
 * kind) or Exit (back to the menu). Start registers app-focus, Android back-key and
 * incoming-challenge callbacks, and backToMenuScene cancels them.
 */
using UnityEngine;
using System.Collections;

public class MyGame : MonoBehaviour {
	/// <summary>
	/// Transitions in this class: Start sets 1, setGameRaceStart 2, setGamePause 4 (only from 2 or
	/// 5), setGameResuming 5, onGameResumingFinish 2, PassFubenEndPoint 6, and GameOver 3. Being
	/// static, the value outlives the instance until the next Start resets it.
	/// </summary>
	public static int myGameState = 0; // 1: menu			2: runing			3: end			4: pause	5: resuming		6: Win
	/// <summary>
	/// Assigned in Awake; the static helpers below dereference it, so they need an instance in the
	/// loaded scene.
	/// </summary>
	public static MyGame m_Game;

	public MyPlayer mPlayer;
	public MyCamera mCamera;
	public MyScene mScene;
	public MyUI mUI;
	public GameStartCameraAni mGameStartCameraAni;
	private MyGameSounder mGameSound;

	/// <summary>
	/// Advances only while myGameState is 2. Time.deltaTime read inside FixedUpdate is the fixed
	/// step, and with Time.timeScale at 0 FixedUpdate does not run, so pauses and countdowns are
	/// not counted.
	/// </summary>
	private float myRaceTime;
	/// <summary>
	/// Stays false unless PassFubenEndPoint sees a living player, so a GameOver reached any other
	/// way reports a loss. It is also reused when the Fuben result is resent.
	/// </summary>
	private bool isUserPlayFubenWin;

	private MyRallyResultDetail mRallyResultDetail;

	/// <summary>
	/// Tracks whether the exit alert opened by the back key is showing, so that a second press
	/// closes it instead of opening another.
	/// </summary>
	private bool isShowExitGameAlert = false;
	
	void Awake() {
		m_Game = this;

		mGameSound = FindObjectOfType(typeof(MyGameSounder)) as MyGameSounder;
	}
	void Start() {
		setCurPlayingUserInfo();

		// Set after copying user info but before the delegates below are registered, so callbacks
		// see the menu state (1) rather than a running race.
		myGameState = 1;

		InitGameData();

		GameDelegate.RegisterAcceptChallengeDelegate(OnAcceptWechatChallenge);
		GameDelegate.RegisterApplicationDelegate(OnAppActiveFunc);
		GameDelegate.RegisterAndroidBackKeyPressDelegate(OnShowExitGameAlert);

		// Copies the current car's id into AppDefaultData only when a car exists and its id is
		// non-empty.
		CarModel curCar = AppUserDataManager.curUserDataInfo().curCarModel;
		if(curCar != null) {
			string tmpCurCarId = curCar.id;
			if(tmpCurCarId != null && tmpCurCarId!=string.Empty) {
				AppDefaultData.setCurCarId(tmpCurCarId);
			}
		}
	}

	void Update() {
	}

	void FixedUpdate() {
		if(myGameState == 2) {
			// Example: at the default 0.02 s fixed step, 50 fixed updates in state 2 add 1.0 to
			// myRaceTime.
			myRaceTime += Time.deltaTime;
		}
	}

	private void InitGameData() {
		myRaceTime = 0;
	}

	public static float getRaceTime() { 
		return m_Game.myRaceTime; 
	}
	
	public void UseGameItemStartboots() {
		mPlayer.StartSprint();
	}

	public void UseGameItemAddHeal() {
		// Restores health through the player with the amount 0.5; the meaning of the amount
		// belongs to MyPlayer.
		mPlayer.AddHealWhenUseTool(0.5f);
	}

	/// <summary>
	/// When the add-health tip times out, the race ends only if the player is no longer alive; a
	/// living player keeps racing.
	/// </summary>
	public void UseGameItemAddHealUITipOutTime() {
		if(mPlayer.IsPlayLive()) {
			return;
		} else {
			this.GameOver();
		}
	}

	public void UseGameItemProtectShield() {
		mPlayer.StartProtectShield();
	}

	public void UseGameItemAddgasoline() {
		mPlayer.AddOilWhenUseTool(0.5f);
	}

	public void UseGameItemAddgasolineUITipOutTime() {//超时会造成游戏的失败
		// Same rule for fuel: the game ends only when the car is out of fuel when the add-gasoline
		// tip expires.
		if(mPlayer.IsCarHaveOilWhenUITipAddGasolineOutTime()) {
			return;
		} else {
			this.GameOver();
		}
	}

	public void setUIGoldCount(int num) {
		mUI.setUIGoldCountLabel(num);
	}

	public static void SetUIHealth(float maxHp, float curHp) {
		// The UI gets a ratio, e.g. curHp 30 of maxHp 120 gives 0.25. A maxHp of 0 is not guarded.
		m_Game.mUI.setPlayerHpProgress(curHp/maxHp);
	}

	public int GetUIScore() {
		// Uses the same formula as totalScore in setRallyResultDetail, so the live score and the
		// submitted score agree.
		int distanceScore = GameInfo.getDisScore((int)mPlayer.GetCurTravelDistance());

		int coinScore = GameInfo.getCoinScore(mPlayer.pGameScore.playerGoldCount);

		int hitScore = mPlayer.pGameScore.hitCarGetScore;

		int checkPointScore = mPlayer.pGameScore.passCheckPointScore;

		return GameInfo.getTotalScore(distanceScore, coinScore, hitScore, checkPointScore);
	}

	public void SetBackGroundSoundActive(bool active) {
		// Acts only on an actual change, so repeated calls with the same value do not touch the
		// sounder.
		if(GameInfo.isOpenGameBackSound != active) {
			GameInfo.isOpenGameBackSound = active;
			mGameSound.SetBackSoundActive(active);
		}
	}

	public void SetGameSoundOutSideBackGroundSoundActive(bool active) {
		if(GameInfo.isOpenGameSoundOutSideBackGroundSound != active) {
			GameInfo.isOpenGameSoundOutSideBackGroundSound = active;
			mGameSound.SetGameSoundOutSideBackGroundSoundActive(active);
			mPlayer.SetCarSoundActive(active);
		}
	}

	private void setCurPlayingUserInfo() {
		if(AppUserDataManager.curUserDataInfo().userModel != null) {
			if(GameInfo.curGameUserInfo == null) {
				GameInfo.curGameUserInfo = new UserInfoModel();
			}
			// The UserInfoModel is created once and then overwritten through cloneModel on each
			// Start; without a user model the previous value is kept.
			GameInfo.curGameUserInfo.cloneModel(AppUserDataManager.curUserDataInfo().userModel);
		}
	}

	private void SendFubenResultAction(bool isWin) {
		// GameOver has already set 3; the state is set again here because retry also enters
		// through this method.
		setMyGameState(3);

		isUserPlayFubenWin = isWin;

		sendPlayResultAction();
	}

	private void sendPlayResultAction() {
		// Covers the screen until one of the result callbacks calls hideAlertBox.
		mUI.showAlertBox(string.Empty, 1, 2, null);

		AppGameDataModel tmpGameData = AppGameDataManager.getGameDataModel();
		CarModel tmpCarModel = AppUserDataManager.curUserDataInfo().curCarModel;

		AppServiceSendPlayResultRequest request;
		request = new AppServiceSendPlayResultRequest();

		// Without a current car, empty ids and level 0 are sent and no copilot is looked up.
		if(tmpCarModel != null) {
			request.carId = tmpCarModel.id;
			request.carGaizhuangLevel = tmpCarModel.gaizhuangLevel;

			MyCopilotItemListModel copilot = AppUserDataManager.curUserCopilotList().getCopilotByCarId(tmpCarModel.id);
			if(copilot != null) {
				request.copilotPk = copilot.pk;
			} else {
				request.copilotPk = string.Empty;
			}
		} else {
			request.copilotPk = string.Empty;
			request.carId = string.Empty;
			request.carGaizhuangLevel = 0;
		}

		request.fubenPk = tmpGameData.fubenPk;
		request.playSkey = tmpGameData.playSkey;
		request.useTime = myRaceTime;

		request.fenshu = mRallyResultDetail.totalScore;
		// The submitted score is never below 1, e.g. a totalScore of 0 or -20 is sent as 1.
		if(request.fenshu < 1) {
			request.fenshu = 1;
		}
		request.gold = mRallyResultDetail.getGold;

		request.goldCoinCount = mRallyResultDetail.getGold;
		request.gemCount = mRallyResultDetail.getGem;
		request.prizeCount = mRallyResultDetail.getGift;
		request.killCount = mRallyResultDetail.hitCars;
		request.isWin = isUserPlayFubenWin;
		// isFirstWin is "Y" or "N" only for a win; for a loss it is an empty string.
		if(isUserPlayFubenWin) {
			// Evaluated before the success callback saves progress, so it compares against the
			// stored progress from before this win.
			if(checkIsFirstPassFuben()) {
				request.isFirstWin = "Y";
			} else {
				request.isFirstWin = "N";
			}
		} else {
			request.isFirstWin = string.Empty;
		}
		request.passOil = mPlayer.pGameScore.passCheckPointCount.ToString();
		
		// Only props whose usedNum is non-zero are reported; the counts are reset by
		// resetPropListUsedNum when restarting or leaving for the menu.
		System.Collections.ArrayList temp = AppUserDataManager.curUserRallyItemList().getList();
		if(temp != null) {
			foreach (UserPropListItemModel item in temp) {
				if(item.usedNum != 0) {
					request.addUsedPropItem(item.pk, item.usedNum);
				}
			}
		}

		AppActions.SendPlayResult acton = new AppActions.SendPlayResult(this);
		acton.request = request;
		acton.successCallBackFunc = new MyControllerAction.SuccessCallBack(sendPlayResultActionSuccess);
		acton.failCallBackFunc = new MyControllerAction.FailCallBack(sendPlayResultActionFail);
		acton.run();
	}

	private void sendPlayResultActionSuccess(MyControllerAction aciton) {
		mUI.hideAlertBox();

		AppServiceSendPlayResultRespone respone = aciton.resultObj as AppServiceSendPlayResultRespone;
		// A non-empty action string means the server refused the result, even though the request
		// succeeded. It shows the server's msg, or a localized default, with Retry and Exit.
		if(respone.action != null && respone.action != string.Empty) {
			string tipStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			if(respone.msg != null && respone.msg != string.Empty) {
				tipStr = respone.msg;
			}
			mUI.hideAlertBox();
			mUI.alertBoxRetryBtnActionEvent = this.onRetryActionWhenSendFubenPlayResultActionError;
			mUI.alertBoxExitBtnActionEvent = this.onExitActionWhenSendFubenPlayResultActionError;
			mUI.showAlertBox(tipStr, 3, 2, new string[] {"Retry","Exit"});
		} else {
			// The result type passed to the panel is 1 for a win and 2 for a loss.
			int tmpResultType = 1;//胜利
			if(isUserPlayFubenWin) {
				this.onMissionWinToSaveState();
				tmpResultType = 1;
			} else {
				int tmpIndex = AppFubenDataManager.getFubenIndexByFuBenPk(AppGameDataManager.getGameDataModel().fubenPk);
				// The statistics event reports the Fuben's index plus one, e.g. index 0 is sent as
				// "1".
				StatisticalManager.SendLostFubenEvent((tmpIndex+1).ToString());
				tmpResultType = 2;
			}

			mUI.showResultRallyPanel(respone.gold, respone.gem, respone.jingyan
		                         ,mRallyResultDetail.totalScore, 
		                         string.Empty, 
		                         string.Empty,
		                         false,
		                         respone.changeLevel,
		                         respone.goodList,
		                         respone.userInfo.level.ToString(),
		                         tmpResultType);

			GameInfo.curUserIsFinishTask = respone.isFinishTask;
		}
	}

	/// <summary>
	/// Compares the position of the Fuben just played with the position of the locally saved passed
	/// Fuben. It returns false only when the played one comes earlier; e.g. playing index 4 with
	/// saved index 4 gives true, and playing index 2 gives false.
	/// </summary>
	private bool checkIsFirstPassFuben() {
		AppFubenInfoManager.setCurUserId(AppUserDataManager.curUserId);
		AppFubenInfoModel tmpFubenInfo = AppFubenInfoManager.getAppFubenInfoModelFromLocal();

		int tmpIndex = AppFubenDataManager.getFubenIndexByFuBenPk(AppGameDataManager.getGameDataModel().fubenPk);
		string tmpFubenPk = tmpFubenInfo.curPassedFubenPk;
		int tmpPassIndex = AppFubenDataManager.getFubenIndexByFuBenPk(tmpFubenPk);
		if(tmpIndex < tmpPassIndex) {
			return false;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Marks the played Fuben as the open one. When it equals the saved passed Fuben, the passed
	/// marker advances to the next entry in the first group's sons list; e.g. sons [a, b, c],
	/// passed b, played b makes c passed. If b were last, the marker stays on b. The result is
	/// saved either way.
	/// </summary>
	private void onMissionWinToSaveState() {
		AppFubenInfoManager.setCurUserId(AppUserDataManager.curUserId);
		AppFubenInfoModel tmpFubenInfo = AppFubenInfoManager.getAppFubenInfoModelFromLocal();

		tmpFubenInfo.curOpenFubenPk = AppGameDataManager.getGameDataModel().fubenPk;

		if(AppGameDataManager.getGameDataModel().fubenPk == tmpFubenInfo.curPassedFubenPk) {
			bool markIsCurPlay = false;
			FuBenMenuModel _defaultType = (FuBenMenuModel)AppFubenDataManager.fubenDataModel.list[0];
			foreach (FuBenMenuModel item in _defaultType.sons) {
				if(item.pk == tmpFubenInfo.curPassedFubenPk) {
					markIsCurPlay = true;
				} else {
					if(markIsCurPlay == true) {
						tmpFubenInfo.curPassedFubenPk = item.pk;
						break;
					}
				}
			}
		}

		AppFubenInfoManager.saveData();
	}

	private void sendPlayResultActionFail(MyControllerAction aciton) {
		AppServiceSendPlayResultRespone respone = aciton.resultObj as AppServiceSendPlayResultRespone;
		
		mUI.hideAlertBox();
		mUI.alertBoxRetryBtnActionEvent = this.onRetryActionWhenSendFubenPlayResultActionError;
		mUI.alertBoxExitBtnActionEvent = this.onExitActionWhenSendFubenPlayResultActionError;
		mUI.showAlertBox(respone._msg, 3, 2, new string[]{"Retry","Exit"});
	}
	
	private void onRetryActionWhenSendFubenPlayResultActionError() {
		mUI.hideAlertBox();
		// Resends with the outcome stored in isUserPlayFubenWin, so a retry cannot turn a win into
		// a loss.
		SendFubenResultAction(isUserPlayFubenWin);
	}
	
	private void onExitActionWhenSendFubenPlayResultActionError() {
		mUI.hideAlertBox();
		// Exit abandons the unsent result and returns to the menu.
		setGameStop();
	}

	/// <summary>
	/// Snapshots the player's score data at game over; all three result requests read from it.
	/// getJingyan and topScore start at 0 and are filled in only by the Race success handler.
	/// </summary>
	private void setRallyResultDetail() {
		mRallyResultDetail = new MyRallyResultDetail();
		
		mRallyResultDetail.totalGold = AppUserDataManager.curUserDataInfo().userModel.gold;
		mRallyResultDetail.getGold = mPlayer.pGameScore.playerGoldCount;
		mRallyResultDetail.getGem = mPlayer.pGameScore.getDiamondCount;
		mRallyResultDetail.getGift = mPlayer.pGameScore.getGiftBoxCount;
		
		mRallyResultDetail.totalJingyan = AppUserDataManager.curUserDataInfo().userModel.jingyan;
		mRallyResultDetail.getJingyan = 0;
		
		mRallyResultDetail.dis = (int)mPlayer.GetCurTravelDistance();
		mRallyResultDetail.disS = GameInfo.getDisScore(mRallyResultDetail.dis);
		mRallyResultDetail.getGoldS = GameInfo.getCoinScore(mRallyResultDetail.getGold);
		mRallyResultDetail.hitCars = mPlayer.pGameScore.hitCarNum;
		mRallyResultDetail.hitCarsS = mPlayer.pGameScore.hitCarGetScore;
		
		mRallyResultDetail.totalScore = GameInfo.getTotalScore(mRallyResultDetail.disS, mRallyResultDetail.getGoldS, mRallyResultDetail.hitCarsS, mPlayer.pGameScore.passCheckPointScore);
		mRallyResultDetail.topScore = 0;
		mRallyResultDetail.useTime = myRaceTime;
	}

	/// <summary>
	/// A living player at the end point wins and moves to state 6 without sending anything; a dead
	/// one is recorded as a loss and GameOver sends the result at once.
	/// </summary>
	public void PassFubenEndPoint() {
		if(mPlayer.IsPlayLive()) {
			isUserPlayFubenWin = true;
			mPlayer.CarPassTheEndPoint();
			setMyGameState(6);
		} else {
			isUserPlayFubenWin = false;
			this.GameOver();
		}
	}

	private void sendPlayRallyResultAction() {
		mUI.showAlertBox(string.Empty, 1, 2, null);

		AppServiceSendPlayRallyResultRequest request = new AppServiceSendPlayRallyResultRequest();

		CarModel tmpCarModel = AppUserDataManager.curUserDataInfo().curCarModel;
		// Without a car only empty ids and zero values are filled in, so this branch skips the
		// minimum score of 1, the group id and the used props.
		if(tmpCarModel == null) {
			request.carPk = string.Empty;
			request.copilotPk = string.Empty;
			request.carLevel = 0;

			request.fenshu = 0;
			request.gold = 0;
		} else {
			request.groupId = AppGameDataManager.getGameDataModel().curRallyModeRallyGroupId;

			MyCopilotItemListModel copilot = AppUserDataManager.curUserCopilotList().getCopilotByCarId(tmpCarModel.id);
			if(copilot != null) {
				request.copilotPk = copilot.pk;
			} else {
				request.copilotPk = string.Empty;
			}

			request.playSkey = AppGameDataManager.getGameDataModel().playSkey;
			request.carId = tmpCarModel.id;
			request.carPk = tmpCarModel.pk;
			request.carLevel = tmpCarModel.level;
			request.carGaizhuangLevel = tmpCarModel.gaizhuangLevel;

			request.fenshu = mRallyResultDetail.totalScore;
			if(request.fenshu < 1) {
				request.fenshu = 1;
			}
			request.gold = mRallyResultDetail.getGold;

			request.goldCoinCount = mRallyResultDetail.getGold;
			request.gemCount = mRallyResultDetail.getGem;
			request.prizeCount = mRallyResultDetail.getGift;
			request.killCount = mRallyResultDetail.hitCars;
			request.passOil = mPlayer.pGameScore.passCheckPointCount.ToString();

			System.Collections.ArrayList temp = AppUserDataManager.curUserRallyItemList().getList();
			if(temp != null) {
				foreach (UserPropListItemModel item in temp) {
					if(item.usedNum != 0) {
						request.addUsedPropItem(item.pk, item.usedNum);
					}
				}
			}
		}

		AppActions.SendRallyPlayResult acton = new AppActions.SendRallyPlayResult(this);
		acton.request = request;
		acton.successCallBackFunc = new MyControllerAction.SuccessCallBack(sendPlayRallyResultActionSuccess);
		acton.failCallBackFunc = new MyControllerAction.FailCallBack(sendPlayRallyResultActionFail);
		acton.run();
	}

	private void sendPlayRallyResultActionSuccess(MyControllerAction aciton) {
		mUI.hideAlertBox();

		AppServiceSendPlayRallyResultRespone respone = aciton.resultObj as AppServiceSendPlayRallyResultRespone;
		if(respone.action != null && respone.action != string.Empty) {
			string tipStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			if(respone.msg != null && respone.msg != string.Empty) {
				tipStr = respone.msg;
			}
			mUI.hideAlertBox();
			mUI.alertBoxRetryBtnActionEvent = this.onRetryActionWhenSendRallyPlayResultActionError;
			// The Fuben exit handler is reused because it only closes the alert and returns to the
			// menu.
			mUI.alertBoxExitBtnActionEvent = this.onExitActionWhenSendFubenPlayResultActionError;
			mUI.showAlertBox(tipStr, 3, 2, new string[] {"Retry","Exit"});
		} else {
			mRallyResultDetail.getJingyan = respone.jingyan;

			int tmpStoreFenshu;
			int tmpPaiming;
			// With no ranking in the response, -1000 is used for both the stored top score and the
			// rank.
			if(respone.userPaiming == null) {
				tmpStoreFenshu = -1000;
				tmpPaiming = -1000;
			} else {
				tmpStoreFenshu = respone.userPaiming.fenshu;
				tmpPaiming = respone.userPaiming.paiming;
			}
			mRallyResultDetail.topScore = tmpStoreFenshu;

			// A non-empty paimingNew shows the ranking-up title and a message containing the rank;
			// otherwise the panel shows no tips.
			if(respone.paimingNew != null && respone.paimingNew != string.Empty) {
				string tipTitStr = XMLTools.ReadItemText("GameSceneStr/UserRallyPaimingUpUITipsTit");
				string tipContentStr = string.Format(XMLTools.ReadItemText("GameSceneStr/UserRallyPaimingUpUITipsContent"), tmpPaiming.ToString());
				mUI.showResultRallyPanel(respone.gold, respone.gem, respone.jingyan
			                         ,mRallyResultDetail.totalScore, 
			                         tipTitStr, 
			                         tipContentStr,
			                         true,
			                         respone.changeLevel,
			                         respone.goodList,
			                         respone.userInfo.level.ToString());
			} else {
				mUI.showResultRallyPanel(respone.gold, respone.gem, respone.jingyan
			                         ,mRallyResultDetail.totalScore, 
			                         string.Empty, 
			                         string.Empty, 
			                         false,
			                         respone.changeLevel,
			                         respone.goodList,
			                         respone.userInfo.level.ToString());
			}

			GameInfo.curUserIsFinishTask = respone.isFinishTask;
		}
	}

	private void sendPlayRallyResultActionFail(MyControllerAction aciton) {
		AppServiceSendPlayRallyResultRespone respone = aciton.resultObj as AppServiceSendPlayRallyResultRespone;
		
		mUI.hideAlertBox();
		mUI.alertBoxRetryBtnActionEvent = this.onRetryActionWhenSendRallyPlayResultActionError;
		mUI.alertBoxExitBtnActionEvent = this.onExitActionWhenSendFubenPlayResultActionError;
		mUI.showAlertBox(respone._msg, 3, 2, new string[]{"Retry","Exit"});
	}
	
	private void onRetryActionWhenSendRallyPlayResultActionError() {
		mUI.hideAlertBox();
		// Rebuilds the request from the unchanged mRallyResultDetail snapshot, so a retry sends
		// the same values.
		sendPlayRallyResultAction();
	}
	
	private void sendPKMatchResultAction() {
		mUI.showAlertBox(string.Empty, 1, 2, null);
		
		AppServiceSendPKMatchResultRequest request = new AppServiceSendPKMatchResultRequest();
		
		CarModel tmpCarModel = AppUserDataManager.curUserDataInfo().curCarModel;
		if(tmpCarModel == null) {
			request.copilotPk = string.Empty;
			request.carPk = string.Empty;
			request.carLevel = 0;

			request.fenshu = 0;
			request.gold = 0;
		} else {
			// The match id and play key are set only when a car exists; the no-car branch leaves
			// them at their defaults.
			request.matchId = AppGameDataManager.getGameDataModel().curCompititionModeMatchId;
			request.playSkey = AppGameDataManager.getGameDataModel().playSkey;

			MyCopilotItemListModel copilot = AppUserDataManager.curUserCopilotList().getCopilotByCarId(tmpCarModel.id);
			if(copilot != null) {
				request.copilotPk = copilot.pk;
			} else {
				request.copilotPk = string.Empty;
			}
			request.carId = tmpCarModel.id;
			request.carPk = tmpCarModel.pk;
			request.carLevel = tmpCarModel.level;
			request.carGaizhuangLevel = tmpCarModel.gaizhuangLevel;
			
			request.fenshu = mRallyResultDetail.totalScore;
			if(request.fenshu < 1) {
				request.fenshu = 1;
			}
			request.gold = mRallyResultDetail.getGold;

			request.goldCoinCount = mRallyResultDetail.getGold;
			request.gemCount = mRallyResultDetail.getGem;
			request.prizeCount = mRallyResultDetail.getGift;
			request.killCount = mRallyResultDetail.hitCars;
			// This request sends the snapshot's race time as a string, while the Fuben request
			// sends myRaceTime as a number.
			request.useTime = mRallyResultDetail.useTime.ToString();
			request.isJoinUser = GameInfo.curCompititionModeIsJoinUser;
			request.passOil = mPlayer.pGameScore.passCheckPointCount.ToString();
			
			System.Collections.ArrayList temp = AppUserDataManager.curUserRallyItemList().getList();
			if(temp != null) {
				foreach (UserPropListItemModel item in temp) {
					if(item.usedNum != 0) {
						request.addUsedPropItem(item.pk, item.usedNum);
					}
				}
			}
			
		}
		
		AppActions.SendPKMatchResult acton = new AppActions.SendPKMatchResult(this);
		acton.request = request;
		acton.successCallBackFunc = new MyControllerAction.SuccessCallBack(sendPKMatchResultActionSuccess);
		acton.failCallBackFunc = new MyControllerAction.FailCallBack(sendPKMatchResultActionFail);
		acton.run();
	}
	
	private void sendPKMatchResultActionSuccess(MyControllerAction aciton) {
		mUI.hideAlertBox();
		
		AppServiceSendPKMatchResultRespone respone = aciton.resultObj as AppServiceSendPKMatchResultRespone;
		if(respone.action != null && respone.action != string.Empty) {
			string tipStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			if(respone.msg != null && respone.msg != string.Empty) {
				tipStr = respone.msg;
			}
			mUI.hideAlertBox();
			mUI.alertBoxRetryBtnActionEvent = this.onRetryActionWhenSendPkMatchPlayResultActionError;
			mUI.alertBoxExitBtnActionEvent = this.onExitActionWhenSendFubenPlayResultActionError;
			mUI.showAlertBox(tipStr, 3, 2, new string[] {"Retry","Exit"});
		} else {
			mRallyResultDetail.getJingyan = 0;

			// A non-zero server score replaces the local total before the panel shows it; a zero
			// keeps the local score.
			if(respone.fenshu != 0) {
				mRallyResultDetail.totalScore = respone.fenshu;
			}

			if(respone.matchInfo != null) {
				GameInfo.curCompititionPlayResultModel = respone.matchInfo;
			}

			mUI.showResultRallyPanel(respone.gold, respone.gem, respone.jingyan
		                         ,mRallyResultDetail.totalScore, 
		                         string.Empty, 
		                         string.Empty, 
		                         false,
		                         respone.changeLevel,
		                         respone.goodList,
		                         respone.userInfo.level.ToString());

			GameInfo.curUserIsFinishTask = respone.isFinishTask;
		}
		
	}
	
	private void sendPKMatchResultActionFail(MyControllerAction aciton) {
		AppServiceSendPKMatchResultRespone respone = aciton.resultObj as AppServiceSendPKMatchResultRespone;
		
		mUI.hideAlertBox();
		mUI.alertBoxRetryBtnActionEvent = this.onRetryActionWhenSendPkMatchPlayResultActionError;
		mUI.alertBoxExitBtnActionEvent = this.onExitActionWhenSendFubenPlayResultActionError;
		mUI.showAlertBox(respone._msg, 3, 2, new string[]{"Retry","Exit"});
	}
	
	private void onRetryActionWhenSendPkMatchPlayResultActionError() {
		mUI.hideAlertBox();
		sendPKMatchResultAction();
	}
	
	public void setGameRaceStart() {
		// Restores normal time in case an earlier pause left it at 0, then enters state 2 so
		// FixedUpdate starts timing.
		Time.timeScale = 1;
		mPlayer.GameStart();
		setMyGameState(2);
	}
	
	public void setGameReStart() {
		// Used prop counts are reset before reloading so they are not reported again with the next
		// result.
		AppUserDataManager.curUserRallyItemList().resetPropListUsedNum();
		Time.timeScale = 1;
		LoadingManager.loadScene("Game");
	}
	
	public void setGameStop() {
		this.backToMenuScene();
		// Pause sets Time.timeScale to 0, so it is reset here to keep the menu scene from starting
		// frozen.
		Time.timeScale = 1;
	}
	
	private void backToMenuScene() {
		// Resets used prop counts and unregisters the three callbacks registered in Start before
		// leaving the scene.
		AppUserDataManager.curUserRallyItemList().resetPropListUsedNum();
		
		GameDelegate.CancelAcceptChallengeDelegate();
		GameDelegate.CancelGameApplicationDelegate();
		GameDelegate.CancelAndroidBackKeyPressDelegate();
		
		AutoFade.LoadLevel(1,0.5f,1,Color.black);
	}
	
	/// <summary>
	/// Returns true when there is no challenge (null) or when it is the match already being played.
	/// Any other non-empty id opens an Ok/Cancel alert: Ok leaves for the menu and Cancel clears
	/// the pending pkMatchId. An empty string opens nothing, and every case but the first two
	/// returns false.
	/// </summary>
	private bool OnAcceptWechatChallenge(string jsonStr) {
		if(jsonStr == null) {
			return true;
		}

		if(AppGameDataManager.getGameDataModel().curCompititionModeMatchId.ToString() == jsonStr) {
			return true;
		} else {
			if(jsonStr != null && jsonStr != string.Empty) {
				string tipStr = XMLTools.ReadItemText("GameSceneStr/HasPKMatchMsgOnGameSceneTip");
				mUI.alertBoxRetryBtnActionEvent = OnAcceptWechatChallengeJoinAction;
				mUI.alertBoxExitBtnActionEvent = OnAcceptWechatChallengeCancelAction;
				mUI.showAlertBox(tipStr, 3, 2, new string[]{"Ok","Cancel"});
			}
			return false;
		}
	}

	private void OnAcceptWechatChallengeJoinAction() {
		mUI.hideAlertBox();
		setGameStop();
	}

	private void OnAcceptWechatChallengeCancelAction() {
		mUI.hideAlertBox();
		GameDelegate.mGameDelegate.pkMatchId = null;
	}

	/// <summary>
	/// Losing focus during a race or countdown resets the countdown label to 3, hides the resume
	/// panel, stops the countdown coroutine and asks the UI to pause. Regaining focus while paused
	/// (4) pauses the sounds again, with game sound left alone in a teaching Fuben.
	/// </summary>
	private void OnAppActiveFunc(bool isActive) {
		if(isActive == false) {
			if(myGameState == 2 || myGameState == 5) {
				mUI.setUIPanel_ResumeingLabelForSecondText(3);
				mUI.setUIPanel_ResumeingActive(false);
				base.StopCoroutine("WaitingForGameResuming");
				mUI.setGamePause(null);
			}
		} else {
			if(myGameState == 4) {
				if(!GameInfo.IsTeachLevelCurFuben) {
					mGameSound.PauseSound();
				}
				mPlayer.PauseSound();
			}
		}
	}

	private void OnShowExitGameAlert() {
		// The back key toggles the alert: a second press closes it as if Cancel had been pressed.
		if(isShowExitGameAlert) {
			OnShowExitGameAlertCancel();
		} else {
			isShowExitGameAlert = true;
			// A running or resuming race is paused the same way as when focus is lost, with the
			// sounds paused here directly.
			if(myGameState == 2 || myGameState == 5) {
				mUI.setUIPanel_ResumeingLabelForSecondText(3);
				mUI.setUIPanel_ResumeingActive(false);
				base.StopCoroutine("WaitingForGameResuming");
				if(!GameInfo.IsTeachLevelCurFuben) {
					mGameSound.PauseSound();
				}
				mPlayer.PauseSound();
				mUI.setGamePause(null);
			}

			string tmpExitGameAlertStr = XMLTools.ReadItemText("LaunchSceneErrorStr/ExitGameAlertStr");
			string tmpExitGameAlertTitStr = XMLTools.ReadItemText("LaunchSceneErrorStr/ExitGameAlertTitStr");
			mUI.alertBoxExitBtnActionEvent = this.OnShowExitGameAlertCancel;
			mUI.alertBoxRetryBtnActionEvent = this.OnShowExitGameAlertDoExit;
			mUI.showAlertBox(tmpExitGameAlertStr, 3, 2, new string[]{"Ok","Cancel"}, tmpExitGameAlertTitStr);
		}
	}

	private void OnShowExitGameAlertDoExit() {
		mUI.hideAlertBox();
		setGameStop();
	}

	/// <summary>
	/// Cancel also clears any pending pkMatchId, so a challenge that arrived while the alert was
	/// open is dropped.
	/// </summary>
	private void OnShowExitGameAlertCancel() {
		mUI.hideAlertBox();
		isShowExitGameAlert = false;

		// when you pkMatch alert ,but cancel

		GameDelegate.mGameDelegate.pkMatchId = null;
	}

	public void setGamePause() {
		// Pausing is allowed only while running (2) or resuming (5). Time.timeScale 0 also stops
		// FixedUpdate, so the race timer freezes.
		if(myGameState == 2 || myGameState == 5) {
			setMyGameState(4);
			if(!GameInfo.IsTeachLevelCurFuben) {
				mGameSound.PauseSound();
			}
			mPlayer.PauseSound();
			Time.timeScale = 0;
		}
	}

	public void setGameResuming(bool isFubenTeach = false) {
		setMyGameState(5);
		// A teaching Fuben clears the teach type and resumes at once, without the countdown.
		if(isFubenTeach) {
			GameInfo.curFubenTeachType = GameInfo.FubenTeach_Type.None;
			onGameResumingFinish();
		} else {
			mUI.setUIPanel_ResumeingLabelForSecondText(3);
			// The coroutine is stopped before it is started, so only one countdown runs even after
			// repeated resumes.
			base.StopCoroutine("WaitingForGameResuming");
			base.StartCoroutine("WaitingForGameResuming");
		}
	}

	IEnumerator WaitingForGameResuming() {
		// Real time is used because Time.timeScale is still 0 from the pause, so scaled time would
		// not advance.
		float lastTime = Time.realtimeSinceStartup;

		int curSecend = 3;
		int lastSecend = 3;
		while(curSecend > 0) {
			// Example: 1.4 s after the start this gives 3 - 1 = 2. The label changes only when the
			// whole second changes, and the loop ends after the label has shown 0, once 3 s have
			// passed.
			curSecend = 3 - Mathf.FloorToInt(Time.realtimeSinceStartup - lastTime);
			if(curSecend != lastSecend) {
				lastSecend = curSecend;
				mUI.setUIPanel_ResumeingLabelForSecondText(curSecend);
			}
			yield return new WaitForEndOfFrame();
		}
		onGameResumingFinish();
	}

	private void onGameResumingFinish() {
		mUI.setUIPanel_ResumeingActive(false);
		// Time resumes and state returns to 2, so the race timer continues from where it stopped.
		Time.timeScale = 1;
		mGameSound.PlaySoundWhenGameResuming();
		mPlayer.PlaySoundWhenGameResuming();
		mUI.hideRallyTips();
		setMyGameState(2);
	}
	
	public void GameOver() {
		// Only the first call after a race proceeds; any later call while the state is 3 does
		// nothing, so the result is sent once.
		if(myGameState == 3) {
			return;
		} else {

			setMyGameState(3);

			mPlayer.GameOver();
			mScene.GameOver();

			// The snapshot is taken before the request in each mode because the requests read
			// mRallyResultDetail. Any other mode type stops the player and scene but sends
			// nothing.
			switch(GameInfo.curGameModeType) {
			case GameInfo.GameModeType.Fuben:
				setRallyResultDetail();
				SendFubenResultAction(isUserPlayFubenWin);
				break;
			case GameInfo.GameModeType.Race:
				setRallyResultDetail();
				sendPlayRallyResultAction();
				break;
			case GameInfo.GameModeType.Compitition:
				setRallyResultDetail();
				sendPKMatchResultAction();
				break;
			}
		}
	}

	private void setMyGameState(int state) {
		myGameState = state;
	}

	public static MyPlayer FindMyPlayerController() {
		return m_Game.mPlayer;
	}

	public static MyUI FindMyUIController() {
		return m_Game.mUI;
	}

	/// <summary>
	/// Each of these reports one state code: running 2, won 6 and ended 3. Pausing (4) and resuming
	/// (5) count as not running.
	/// </summary>
	public static bool isGameRunning() {
		if(myGameState == 2) { return true; }
		return false;
	}

	public static bool isWinGame() {
		if(myGameState == 6) { return true; }
		return false;
	}

	public static bool isGameEnding() {
		if(myGameState == 3) { return true; }
		return false;
	}

}
