/*
 * Acts as the hub of the main menu UI. It keeps inspector references to the panels, loads most
 * panels as prefabs from Resources the first time they are needed, and rebinds their callbacks to
 * its own methods or to mainController each time a panel opens. Data requests go out through
 * mainController, and the *Success2Do methods carry the replies back to the panels. Some state is
 * shared across calls: curUpCarMode picks the car-upgrade panel and hides the change-car button;
 * the retry and exit delegates must be composed before showCheckingUI and are cleared by
 * hideCheckingUI; showTeachItem sets the teach-tip state that setTeachItemIsFinish consumes.
 * Dialogs and shop views are pushed onto a shared display stack through
 * BaseStackSequences_Controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static MyTools;
using LitJson;

/// <summary>
/// Panel controllers that start empty in the inspector are filled on first use by the lazy-load
/// blocks below. A failed load leaves the field null, so the next call tries to load again.
/// </summary>
public class UIController : MonoBehaviour {
	/// <summary>
	/// Receives nearly all server requests and user-info refreshes. Many methods dereference it
	/// directly, so it must be assigned before any panel is opened.
	/// </summary>
	public MainController mainController;
	
	#region for UICheckingGrid obj
	/// <summary>
	/// Parent for lazily loaded dialogs. showCheckingUI and showExitGameUI also use it as the alert
	/// parent without a null check.
	/// </summary>
	public GameObject UICheckingGrid;
	#endregion
	
	#region for G_Top obj
	/// <summary>
	/// Parent for the larger list panels (mission, shop, rally group, rally record, prize lists).
	/// When it is null, those loaders log a warning and return.
	/// </summary>
	public Transform G_Top;
	#endregion
	
	#region for car info panel
	public CarInfoPanelController CarInfoPanel;
	#endregion
	
	#region for bottom panel
	public MyPanelAnimaController BottomPanelAnimaCtrl;
	#endregion
	
	#region for top panel
	public TopUserInfoPanelController TopUserInfoPanel;
	
	/// <summary>
	/// Button handlers for the next checking alert. Callers compose them with = and += before
	/// showCheckingUI, which copies them into the alert; hideCheckingUI sets both back to null.
	/// Handlers run in the order they were added.
	/// </summary>
	public MyTools.btnActionDelegate retryCheckingBtnActionEvent;
	public MyTools.btnActionDelegate exitCheckingBtnActionEvent;
	#endregion
	
	#region for upCar panel
	public UpdateCarController UpdateCarPanel;
	public MyPanelAnimaController UpdateCarPanelAnimaCtrl;
	/// <summary>
	/// Which upgrade panel is active. none means neither is open. resetUpCarUIView,
	/// showUpCarFinishAlert, setChangeCarBtnPoivtActive and OnFingerTap all branch on it.
	/// </summary>
	public enum UIUpCarMode{
		GaiZhuangMode = 0,
		ShengJiMode,
		none,
	};
	public UIUpCarMode curUpCarMode = UIUpCarMode.none;
	#endregion
	
	#region for upCarLevel panel
	public UpdateCarLevelController UpdateCarLevelPanel;
	public MyPanelAnimaController UpdateCarLevelPanelAnimaCtrl;
	#endregion
	
	#region for shop panel
	public MyMenuShopPanelController ShopPanelCrtl; //shop panel
	public MyMenuShopBuyItemConfirmController ShopBuyItemConfirmCtrl; //shop panel
	
	public MyMenuShopBuyConfirmController ShopBuyGemConfirmCtrl; //shop buy confirm panel need new
	public MyMenuShopBuyGoldConfirmController ShopBuyGoldConfirmCtrl; //shop buy confirm panel need new
	public MyMenuShopBuyTiliConfirmController ShopBuyTiliConfirmCtrl; //shop buy confirm panel need new
	public MyMenuShopBuyCarConfirmController ShopBuyCarConfirmCtrl; //shop buy confirm panel need new
	
	public MyMenuShopRandomCarDialogController ShopRandomCarDialogCtrl;
	public HttpService_BuyShopCopilotRandomItem HttpService_BuyShopCopilotRandomItem;
	public UISprite ChekuCarLockIcon;
	#endregion
	
	#region for rally panel & mission panel
	public MyPanelAnimaController RallyGroupPanelAnimaCtrl;
	public MyMenuRallyGroupController RallyGroupCtrl; //rally group list panel
	public MyMenuRallyRecordListController RallyRecordCtrl; //rally record and chart panel
	public MyMenuRallyBeginRaceController RallyBeginRaceCtrl; //rally begin race panel
	
	public MyMenuMapController MissionPanelCtrl; //mission group list panel
	public MyPanelAnimaController MissionPanelAnimaCtrl;
	public MyMenuMissionBeginRaceController MissionBeginRaceCtrl; //mission begin race panel
	#endregion
	
	#region for competition panel
	public CreatePkMatchToWeChatPanelController CreatePkMatchToWeChatPanelCtrl;
	public CreateChallengeMatchPanel CreateChallengeMatchPanel;
	
	
	
	public GameObject CompititionPanel;
	public MyPanelAnimaController CompititionPanelAnimaCtrl;
	public UISprite myCompititionHasNewMsgNewIcon;
	#endregion
	
	#region for prize lists
	public MyMenuNoRewardPrizeListController noRewardPrizeListCtrl;
	public MyMenuDayPresentationListController dayPresentationListCtrl;
	#endregion
	
	#region for copoit btn
	public MyMenuCopilotShowBtnController copilotShowBtnCtrl;
	public MyPanelAnimaController CopilotPanelAnimaCtrl;
	#endregion
	
	#region for top msg panel
	public GameObject TopMsgCopilotBtn;
	public MyPanelAnimaController TopMsgPanelAnimaCtrl;
	#endregion
	
	public GameObject ChangeCarBtnPoivt;
	
	#region for big panel task
	public MessageCenter_AnnouncementAndMission taskPanelCtrl;
	public UISprite taskPanelHasTaskNewIcon;	
	#endregion
	
	#region for ware panel
	public MyPanelAnimaController WarePanelAnimaCtrl;
	public MyMenuMyPropPanelController MyMenuMyPropPanelCtrl;
	#endregion
	
	#region for teach item
	/// <summary>
	/// showTeachItem indexes 0 to 5 in the order Life, Task, Copilot, PK, Rally, UpCar, so reaching
	/// every branch needs at least six entries.
	/// </summary>
	public MyMenuTeachTipsController[] teachTipsCtrl;
	#endregion
	
	#region for firstPay panel
	public GameObject UIFirstPageShowBtn;
	public MyMenuFirstPayPageController firstPageCtrl;
	#endregion
	
	/// <summary>
	/// The button shows only when isShow is true and curUserIsFirstPay is exactly "1" or "2"; any
	/// other value, null included, hides it.
	/// </summary>
	public void setUIFirstPageShowBtn(bool isShow = true){
		if(isShow){
			if(GameInfo.curUserIsFirstPay == "1" || GameInfo.curUserIsFirstPay == "2"){
				UIFirstPageShowBtn.SetActive(true);
			}else{
				UIFirstPageShowBtn.SetActive(false);
			}
		}else{
			UIFirstPageShowBtn.SetActive(false);
		}
	}
	
	/// <summary>
	/// The clicked object is not used. The page is loaded once under UICheckingGrid and reused on
	/// later clicks; if the prefab is missing, nothing is shown and the next click tries again.
	/// </summary>
	private void OnFirstPageShowBtnClick(GameObject obj){
		if(firstPageCtrl == null){
			if(UICheckingGrid == null){
				Debug.LogWarning("UICheckingGrid is null, can not load firstPageCtrl prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_FirstPayPage", UICheckingGrid.transform);
			if(load != null){
				Debug.LogWarning("load firstPageCtrl ok");
				// Controller references are set only on the load that creates the page, and the
				// same instance is reused afterwards.
				load.transform.localPosition = new Vector3(0, 0, -100);
				firstPageCtrl = load.GetComponent<MyMenuFirstPayPageController>();
				firstPageCtrl.mainController = mainController;
				firstPageCtrl.UIController = this;
			}
		}
		
		if(firstPageCtrl != null){
			firstPageCtrl.show();
		}
	}
	
	#region for mission panel anima
	/// <summary>
	/// The mission and rally animation controllers come from the lazily loaded prefab, so they may
	/// still be null; these helpers check before playing.
	/// </summary>
	private void showMission(){
		if(MissionPanelAnimaCtrl != null){
			MissionPanelAnimaCtrl.playShowPosAnima();
		}
	}
	
	private void hideMission(){
		if(MissionPanelAnimaCtrl != null){
			MissionPanelAnimaCtrl.playHidePosAnima();
		}
	}
	#endregion
	
	#region for shop panel anim
	private void showShop(){
	}
	
	private void hideShop(){
	}
	#endregion
	
	#region for rally panel anima
	private void showRally(){
		if(RallyGroupPanelAnimaCtrl != null){
			RallyGroupPanelAnimaCtrl.playShowPosAnima();
		}
	}
	
	private void hideRally(){
		if(RallyGroupPanelAnimaCtrl != null){
			RallyGroupPanelAnimaCtrl.playHidePosAnima();
		}
	}
	#endregion
	
	/// <summary>
	/// Plays the hide animation on each of these eight panels that exists. The bottom panel is not
	/// in the list, and the top message panel is, so callers that want the main screen show both
	/// again afterwards.
	/// </summary>
	public void hideNotUsePanel(){
		if(MissionPanelAnimaCtrl != null){
			MissionPanelAnimaCtrl.playHidePosAnima();
		}
		
		if(RallyGroupPanelAnimaCtrl != null){
			RallyGroupPanelAnimaCtrl.playHidePosAnima();
		}
		
		if(UpdateCarPanelAnimaCtrl != null){
			UpdateCarPanelAnimaCtrl.playHidePosAnima();
		}
		
		if(UpdateCarLevelPanelAnimaCtrl != null){
			UpdateCarLevelPanelAnimaCtrl.playHidePosAnima();
		}
		
		if(CompititionPanelAnimaCtrl != null){
			CompititionPanelAnimaCtrl.playHidePosAnima();
		}
		
		if(CopilotPanelAnimaCtrl != null){
			CopilotPanelAnimaCtrl.playHidePosAnima();
		}
		
		if(WarePanelAnimaCtrl != null){
			WarePanelAnimaCtrl.playHidePosAnima();
		}
		if(TopMsgPanelAnimaCtrl != null){
			TopMsgPanelAnimaCtrl.playHidePosAnima();
		}
	}
	
	#region for upCar panel anim
	/// <summary>
	/// Unlike the mission and rally helpers, these call their controllers without a null check, so
	/// the inspector references must be set.
	/// </summary>
	private void showUpdateCar(){
		UpdateCarPanelAnimaCtrl.playShowPosAnima();
	}
	
	private void hideUpdateCar(){
		UpdateCarPanelAnimaCtrl.playHidePosAnima();
	}
	#endregion
	
	#region for upcarLevel panel anim
	private void showUpdateCarLevel(){
		UpdateCarLevelPanelAnimaCtrl.playShowPosAnima();
	}
	
	private void hideUpdateCarLevel(){
		UpdateCarLevelPanelAnimaCtrl.playHidePosAnima();
	}
	#endregion
	
	#region for bottom panel anim
	private void showBottomPanel(){
		BottomPanelAnimaCtrl.playShowPosAnima();
	}
	
	private void hideBottomPanel(){
		BottomPanelAnimaCtrl.playHidePosAnima();
	}
	#endregion
	
	public void showTopMsgPanel(){
		TopMsgPanelAnimaCtrl.playShowPosAnima();
	}
	
	private void hideTopMsgPanel(){
		TopMsgPanelAnimaCtrl.playHidePosAnima();
	}
	
	//for task
	private void ckBtnOnClick(GameObject obj){
		//if someone panel not close~ close it
		hideNotUsePanel();
		// hideNotUsePanel also hides the top message panel, so the bottom and top panels are shown
		// again after it, not before.
		showBottomPanel();
		showTopMsgPanel();
	}
	
	//for mission
	private void bsBtnOnClick(GameObject obj){
		// The prefab loads on the first click only, but the callbacks are reassigned with = on
		// every click, so they replace earlier bindings instead of stacking. The panel is not
		// shown here: loadFuBenListAction fetches the list, and initMissionPanelInfo slides the
		// panel in once that finishes.
		if(MissionPanelCtrl == null){
			if(G_Top == null){
				Debug.LogWarning("G_Top obj is null, can not load MissionPanel prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_MissionPanel", G_Top);
			if(load != null){
				Debug.LogWarning("load MissionPanel ok");
				load.transform.localPosition = new Vector3(0, 0, 100);
				load.SetActive(true);
				MissionPanelCtrl = load.GetComponent<MyMenuMapController>();
				MissionPanelAnimaCtrl = load.GetComponent<MyPanelAnimaController>();
			}
		}
		
		// Both components must be on the loaded prefab. If either is missing, the list is not
		// requested, although the "Life" teach step below is still marked.
		if(MissionPanelCtrl != null && MissionPanelAnimaCtrl != null){
			MissionPanelCtrl.UIController = this;
			MissionPanelCtrl.mainController = mainController;
			MissionPanelCtrl.onLoadMissionListFinish2DoEvent = new MyTools.MyDelegateVoidVoid(initMissionPanelInfo);
			MissionPanelCtrl.onMissionListItemOnClickEvent = new MyTools.MyDelegateVoidVoid(initMissionBeginRacePanelInfo);
			
			MissionPanelCtrl.loadFuBenListAction();
		}else{
			Debug.LogError("no MyMenuMapController component!!!");
		}
		
		//set teach item finish
		setTeachItemIsFinish("Life"); 
	}
	
	/// <summary>
	/// Runs as the list-loaded callback: it clears the other panels first, so only the mission
	/// panel remains visible.
	/// </summary>
	private void initMissionPanelInfo(){
		hideNotUsePanel();
		
		showMission();
	}
	
	/// <summary>
	/// Runs when a mission item is clicked. It reads MissionPanelCtrl.curMissionOnClickModel, so
	/// the mission panel must already have recorded the clicked item.
	/// </summary>
	private void initMissionBeginRacePanelInfo(){
		if(MissionBeginRaceCtrl == null){
			if(UICheckingGrid == null){
				Debug.LogWarning("UICheckingGrid obj is null, can not load mission Begin Race prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_MissionBaginRacePanel", UICheckingGrid.transform);
			if(load != null){
				Debug.LogWarning("load mission Begin Race ok");
				load.transform.localPosition = new Vector3(0, 0, -100);
				MissionBeginRaceCtrl = load.GetComponent<MyMenuMissionBeginRaceController>();
			}
		}
		
		if(MissionBeginRaceCtrl != null){
			MissionBeginRaceCtrl.UIController = this;
			MissionBeginRaceCtrl.mainController = mainController;
			MissionBeginRaceCtrl.curMissionModel = MissionPanelCtrl.curMissionOnClickModel;
			// Buying an item refreshes the user info. A shortage of tili, gem or gold opens the
			// matching shop list instead.
			MissionBeginRaceCtrl.onBuyDaoJuSuccessEvent = new MyDelegateVoidVoid(mainController.setUserInfo);
			MissionBeginRaceCtrl.onEnterMissionNoTiliEvent = new MyTools.MyDelegateVoidVoid(initShopPanelTiliInfo);
			MissionBeginRaceCtrl.onBuyDaoJuNoGemEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGemInfo);
			MissionBeginRaceCtrl.onBuyDaoJuNoGoldEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGoldInfo);
			
			//init panel show to stack
			BaseStackSequences_Controller.DoShowObjectStatic(MissionBeginRaceCtrl.gameObject);
			
			// The panel goes on the display stack before it is initialised with the mission model
			// copied above.
			MissionBeginRaceCtrl.initMissionBeginRacePanel();
		}else{
			Debug.LogError("no MyMenuMissionBeginRaceController component!!!");
		}
	}	
	#region for upcar panel
	//car upgrade control
	public void resetUpCarUIView(){
		// Gives the car currently picked for upgrading to the panel that matches curUpCarMode and
		// redraws it. In none mode it fetches the car and does nothing else.
		CarModel curCarModel = mainController.getCurUpdateCarInfo();
		if(curUpCarMode == UIUpCarMode.GaiZhuangMode){
			UpdateCarPanel.curUpdateModel = curCarModel;
			UpdateCarPanel.fixViews();
		}else if(curUpCarMode == UIUpCarMode.ShengJiMode){
			UpdateCarLevelPanel.curUpdateModel = curCarModel;
			UpdateCarLevelPanel.fixViews();
		}
	}
	
	/// <summary>
	/// Returns true when the upgrade panel may open. Returns false after it has shown an alert
	/// instead. The first check ignores the mode: gaizhuangLevel 3 with level equal to maxLevel
	/// always alerts. Example, ShengJiMode: level 7 of max 10 passes all three checks and returns
	/// true, while level 10 of max 10 with gaizhuangLevel 2 reaches the third branch. In
	/// GaiZhuangMode the panel opens only when level is at or above maxLevel without the first
	/// branch matching.
	/// </summary>
	public bool showUpCarFinishAlert(){
		//show no update alert
		CarModel curCarModel = mainController.getCurUpdateCarInfo();
		if(curCarModel.gaizhuangLevel == 3 && curCarModel.level == curCarModel.maxLevel){
			//gaizhuang finish
			string content = XMLTools.ReadItemText("MenuSceneStr/gaizhuangCarLevelFullTipsTitStr");
			string cnt = XMLTools.ReadItemText("MenuSceneStr/gaizhuangCarLevelFullTipsStr");
			// The single Ok button returns to the main car view. hideCheckingUI comes last in the
			// chain, so the alert closes only after the view has been reset.
			retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideNotUsePanel);
			retryCheckingBtnActionEvent += new MyTools.btnActionDelegate(showBottomPanel);
			retryCheckingBtnActionEvent += new MyTools.btnActionDelegate(showTopMsgPanel);
			retryCheckingBtnActionEvent += new MyTools.btnActionDelegate(resetView);
			retryCheckingBtnActionEvent += new MyTools.btnActionDelegate(hideCheckingUI);
			// The car name fills placeholder {0} of the localized text. Style 3 with one button
			// shows a plain alert with Ok only.
			showCheckingUI(string.Format(cnt, curCarModel.name), 3, 1, new string[]{"Ok"}, content);
			return false;
		}else if(curCarModel.level < curCarModel.maxLevel && curUpCarMode == UIUpCarMode.GaiZhuangMode){
			//gaizhuang not finish to show tips cant go on shengji
			string content = XMLTools.ReadItemText("MenuSceneStr/UpdateCarPropertyFinishTipsTitStr");
			string cnt = XMLTools.ReadItemText("MenuSceneStr/UpdateCarPropertyFinishTipsStr");
			// Ok switches to ShengJiMode through showShengJi. That call runs this check again
			// under the new mode, so it may show a further alert.
			retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(showShengJi);
			retryCheckingBtnActionEvent += new MyTools.btnActionDelegate(hideCheckingUI);
			// Cancel runs the same return-to-main-view chain as the single-button case above.
			exitCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideNotUsePanel);
			exitCheckingBtnActionEvent += new MyTools.btnActionDelegate(showBottomPanel);
			exitCheckingBtnActionEvent += new MyTools.btnActionDelegate(showTopMsgPanel);
			exitCheckingBtnActionEvent += new MyTools.btnActionDelegate(resetView);
			exitCheckingBtnActionEvent += new MyTools.btnActionDelegate(hideCheckingUI);
			showCheckingUI(string.Format(cnt, curCarModel.name), 3, 2, new string[]{"Ok", "Cancel"}, content);
			return false;
		}else if(curCarModel.level >= curCarModel.maxLevel && curUpCarMode == UIUpCarMode.ShengJiMode){
			//shengji finish to show tips cant go on gaizhuang
			string content = XMLTools.ReadItemText("MenuSceneStr/UpdateCarLevelFinishTipsTitStr");
			string cnt = XMLTools.ReadItemText("MenuSceneStr/UpdateCarLevelFinishTipsStr");
			retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideNotUsePanel);
			retryCheckingBtnActionEvent += new MyTools.btnActionDelegate(showGaiZhuang);
			retryCheckingBtnActionEvent += new MyTools.btnActionDelegate(hideBottomPanel);
  			// Ok moves to GaiZhuangMode and hides the bottom panel. changeView then switches the
  			// 3D view, as initUpdateCarPanel would after a passing check.
  			retryCheckingBtnActionEvent += new MyTools.btnActionDelegate(changeView);
			retryCheckingBtnActionEvent += new MyTools.btnActionDelegate(hideCheckingUI);
			exitCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideNotUsePanel);
			exitCheckingBtnActionEvent += new MyTools.btnActionDelegate(showBottomPanel);
			exitCheckingBtnActionEvent += new MyTools.btnActionDelegate(showTopMsgPanel);
			exitCheckingBtnActionEvent += new MyTools.btnActionDelegate(resetView);
			exitCheckingBtnActionEvent += new MyTools.btnActionDelegate(hideCheckingUI);
			// This text takes two placeholders: {0} is the car name and {1} is its current level.
			showCheckingUI(string.Format(cnt, curCarModel.name, curCarModel.level.ToString()), 3, 2, new string[]{"Ok", "Cancel"}, content);
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// The clicked object is not used; the id of the car now picked for upgrading is sent to
	/// mainController.
	/// </summary>
	private void resetCarLevelBtnOnClick(GameObject obj){
		CarModel curCarModel = mainController.getCurUpdateCarInfo();
		mainController.resetUserCarLevelAction(curCarModel.id);
	}
	
	/// <summary>
	/// The mode is set first because the button helpers and resetUpCarUIView read it. With a mode
	/// other than none, setChangeCarBtnPoivtActive hides the pivot whatever it is passed.
	/// </summary>
	public void showGaiZhuang(){
		curUpCarMode = UIUpCarMode.GaiZhuangMode;
		
		//hideUICopilotBtn
		showUICopilotBtn(false);
		
		//hideChangeCarBtnPoivt
		setChangeCarBtnPoivtActive(false);
		
		initUpdateCarPanel();
		
		//set teach item finish
		setTeachItemIsFinish("UpCar");
	}
	
	/// <summary>
	/// The panel data is refreshed before the check, so even when an alert appears, the panel
	/// already holds the current car.
	/// </summary>
	public void initUpdateCarPanel(){
		resetUpCarUIView();
		
		if(showUpCarFinishAlert()){
			hideNotUsePanel();
			showUpdateCar();
			
			hideBottomPanel();
			
			changeView();
		}
	}
	
	/// <summary>
	/// The update button is disabled before the request to block repeated clicks; this method never
	/// turns it back on. Without a mainController the request is skipped and the button stays
	/// disabled.
	/// </summary>
	public void doUpdateUserCarGaizhuangLevelAction(string carId, int level){
		UpdateCarPanel.setUpdateBtnCanClick(false);
		if(mainController){
			mainController.updateUserCarGaizhuangLevelAction(carId, level);
		}
	}
	
    /// <summary>
    /// resetView runs first because it sets the mode to none; only then does its
    /// setChangeCarBtnPoivtActive(true) call show the change-car pivot.
    /// </summary>
    private void updatePanelBackBtnOnClick(GameObject obj){
		resetView();
		showBottomPanel();
		showTopMsgPanel();
        hideUpdateCar();
    }
	
	public void showShengJi(){
		curUpCarMode = UIUpCarMode.ShengJiMode;
		
		//hideUICopilotBtn
		showUICopilotBtn(false);
		
		//hideChangeCarBtnPoivt
		setChangeCarBtnPoivtActive(false);
		
		initUpdateCarLevelPanel();
		
		//set teach item finish
		setTeachItemIsFinish("UpCar");
	}
	
	public void initUpdateCarLevelPanel(){
		resetUpCarUIView();
		
		if(showUpCarFinishAlert()){
			hideNotUsePanel();
			showUpdateCarLevel();
			
			hideBottomPanel();
			
			changeView();
		}
	}
	
	public void doUpdateCarLevelAction(string carId, int level){
		UpdateCarLevelPanel.setUpdateBtnCanClick(false);
		if(mainController){
			mainController.updateUserCarAction(carId, level);
		}
	}
	
	/// <summary>
	/// The order matters: curUpCarMode must become none before setChangeCarBtnPoivtActive(true), or
	/// the pivot would stay hidden. The 3D view is switched back with switchView(false), the
	/// counterpart of changeView.
	/// </summary>
	private void resetView(){
		curUpCarMode = UIUpCarMode.none;
		//showUICopilotBtn
		showUICopilotBtn(true);

		//switch carmodel
		mainController.setCarInfo();
		
		setChangeCarBtnPoivtActive(true);
		mainController.DThreeController.GetComponent<DThreeController>().switchView(false);
	}

	/// <summary>
	/// The DThreeController component is looked up on each call, not cached.
	/// </summary>
	private void changeView(){
		mainController.DThreeController.GetComponent<DThreeController>().switchView(true);		
	}
	
    private void updateCarLevelPanelBackBtnOnClick(GameObject obj){
		resetView();
		showBottomPanel();
		showTopMsgPanel();
        hideUpdateCarLevel();
    }
	#endregion
	
	#region for shop panel
	/// <summary>
	/// Makes sure the shop panel exists and rebinds its callbacks each time; it does not show the
	/// panel. The initShopPanel*Info callers then push it onto the stack and load a list.
	/// </summary>
	private void initShopPanelPref(){
		if(ShopPanelCrtl == null){
			if(G_Top == null){
				Debug.LogWarning("G_Top obj is null, can not load ShopPanel prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_ShopPanel", G_Top);
			if(load != null){
				Debug.LogWarning("load ShopPanel ok");
				// Unlike the other panels, the shop is offset downward as well as in depth.
				load.transform.localPosition = new Vector3(0, -136, -50);
				load.SetActive(true);
				ShopPanelCrtl = load.GetComponent<MyMenuShopPanelController>();
			}
		}
		
		if(ShopPanelCrtl != null){
			ShopPanelCrtl.UIController = this;
			ShopPanelCrtl.mainController = mainController;
			ShopPanelCrtl.onGetCheckCarListItemByPkEvent = new MyTools.GetItemDelegate(mainController.getCarByPk);
			ShopPanelCrtl.onShopGemListItemOnClickToBuyEvent = new MyTools.MyDelegateVoidVoid(initShopBuyGemConfirmPanel);
			ShopPanelCrtl.onShopGoldListItemOnClickToBuyEvent = new MyTools.MyDelegateVoidVoid(initShopBuyGoldConfirmPanel);
			ShopPanelCrtl.onShopTiliListItemOnClickToBuyEvent = new MyTools.MyDelegateVoidVoid(initShopBuyTiliConfirmPanel);
		}else{
			Debug.LogError("no MyMenuShopPanelController or MyPanelAnimaController component!!!");
		}
	}
	
	/// <summary>
	/// Closes the shop only when it exists and reports itself as showing, reusing its own cancel
	/// handler with a null sender.
	/// </summary>
	public void closeShopPanel(){
		if(ShopPanelCrtl != null && ShopPanelCrtl.isShopPanelOnShow){
			ShopPanelCrtl.cancelBtnOnClick(null);
		}
	}
	
	#region random car
	/// <summary>
	/// Sets the request type to Car before each request, because the same service object may serve
	/// other random types. The item sent is the pk of the dialog model's toyInfo.
	/// </summary>
	private void shopRandomCarDialogDoRandom(){
		//do random action
		if(ShopRandomCarDialogCtrl != null){
			if(HttpService_BuyShopCopilotRandomItem != null){
				HttpService_BuyShopCopilotRandomItem.HttpType = HttpRandomType.Car;
				HttpService_BuyShopCopilotRandomItem.loadBuyShopRandomCopilotItemList(ShopRandomCarDialogCtrl.vModel.toyInfo.pk);
			}else{
				Debug.LogError("HttpService_BuyShopCopilotRandomItem is null, can not Do Random");
			}
		}else{
			Debug.LogError("ShopRandomCarDialogCtrl is null, can not Do Random");
		}
	}
	
	/// <summary>
	/// The dialog is loaded once; each call gives it the new shop model, pushes it onto the stack,
	/// then redraws it.
	/// </summary>
	public void initShopRandomCarDialog(ShopCarItemListModel vShopCarModel){
		if(ShopRandomCarDialogCtrl == null){
			if(UICheckingGrid == null){
				Debug.LogWarning("UICheckingGrid obj is null, can not load ShopRandomCarDialog prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_ShopRandomCarDialog", UICheckingGrid.transform);
			if(load != null){
				Debug.LogWarning("load ShopRandomCarDialog ok");
				load.transform.localPosition = new Vector3(0, 0, -100);
				ShopRandomCarDialogCtrl = load.GetComponent<MyMenuShopRandomCarDialogController>();
			}
		}
		
		if(ShopRandomCarDialogCtrl != null){
			ShopRandomCarDialogCtrl.UIController = this;
			ShopRandomCarDialogCtrl.mainController = mainController;
			ShopRandomCarDialogCtrl.onDoRandomCarActionEvent = new MyTools.MyDelegateVoidVoid(shopRandomCarDialogDoRandom);
			ShopRandomCarDialogCtrl.vModel = vShopCarModel;
			
			//init panel show to stack
			BaseStackSequences_Controller.DoShowObjectStatic(ShopRandomCarDialogCtrl.gameObject);
			
			ShopRandomCarDialogCtrl.fixView();
		}else{
			Debug.LogError("no MyMenuShopRandomCarDialogController component!!!");
		}
	}
	#endregion
	
	/// <summary>
	/// A successful purchase goes through buyCarActionFinish, which refreshes user info and then
	/// adds the bought car.
	/// </summary>
	public void initShopBuyCarConfirmPanel(ShopCarItemListModel vShopCarModel){
		if(ShopBuyCarConfirmCtrl == null){
			if(UICheckingGrid == null){
				Debug.LogWarning("UICheckingGrid obj is null, can not load ShopBuyGemConfirm prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_ShopBuyCarConfirm", UICheckingGrid.transform);
			if(load != null){
				Debug.LogWarning("load ShopBuyGemConfirm ok");
				load.transform.localPosition = new Vector3(0, 0, -100);
				ShopBuyCarConfirmCtrl = load.GetComponent<MyMenuShopBuyCarConfirmController>();
			}
		}
		
		if(ShopBuyCarConfirmCtrl != null){
			ShopBuyCarConfirmCtrl.UIController = this;
			ShopBuyCarConfirmCtrl.mainController = mainController;
			ShopBuyCarConfirmCtrl.onGetCheckCarListItemByPkEvent = new MyTools.GetItemDelegate(mainController.getCarByPk);
			ShopBuyCarConfirmCtrl.onBuyShopProductSuccessEvent = new MyDelegateVoidVoid(buyCarActionFinish);
			ShopBuyCarConfirmCtrl.onBuyShopProductNoGemEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGemInfo);
			ShopBuyCarConfirmCtrl.onBuyShopProductNoGoldEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGoldInfo);
			ShopBuyCarConfirmCtrl.vModel = vShopCarModel;
			
			//init panel show to stack
			BaseStackSequences_Controller.DoShowObjectStatic(ShopBuyCarConfirmCtrl.gameObject);
			
			ShopBuyCarConfirmCtrl.fixView();
		}else{
			Debug.LogError("ShopPanelCrtl is null, can not show ShopBuyGemConfirm panel");
		}
	}
	
	/// <summary>
	/// The item shown is the gem entry last clicked in the shop panel, so this needs ShopPanelCrtl.
	/// It is not pushed onto the display stack, unlike the car and item dialogs.
	/// </summary>
	private void initShopBuyGemConfirmPanel(){
		if(ShopBuyGemConfirmCtrl == null){
			if(UICheckingGrid == null){
				Debug.LogWarning("UICheckingGrid obj is null, can not load ShopBuyGemConfirm prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_ShopBuyConfirm", UICheckingGrid.transform);
			if(load != null){
				Debug.LogWarning("load ShopBuyGemConfirm ok");
				load.transform.localPosition = new Vector3(0, 0, -100);
				ShopBuyGemConfirmCtrl = load.GetComponent<MyMenuShopBuyConfirmController>();
			}
		}
		
		if(ShopBuyGemConfirmCtrl != null){
			if(ShopPanelCrtl != null){
				ShopBuyGemConfirmCtrl.UIController = this;
				ShopBuyGemConfirmCtrl.mainController = mainController;
				ShopBuyGemConfirmCtrl.onBuyShopProductSuccessEvent = new MyDelegateVoidVoid(mainController.setUserInfo);
				ShopBuyGemConfirmCtrl.onBuyShopProductNoGoldEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGoldInfo);
				ShopBuyGemConfirmCtrl.onBuyShopProductNoGemEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGemInfo);
				ShopBuyGemConfirmCtrl.vModel = ShopPanelCrtl.curGemlistItemClickModel;
				ShopBuyGemConfirmCtrl.fixView();
			}else{
				Debug.LogError("ShopPanelCrtl is null, can not show ShopBuyGemConfirm panel");
			}
		}else{
			Debug.LogError("no MyMenuShopBuyConfirmController component!!!");
		}
	}
	
	/// <summary>
	/// Same pattern as the gem dialog, reading the gold entry last clicked. Only a gem shortage is
	/// redirected here.
	/// </summary>
	private void initShopBuyGoldConfirmPanel(){
		if(ShopBuyGoldConfirmCtrl == null){
			if(UICheckingGrid == null){
				Debug.LogWarning("UICheckingGrid obj is null, can not load ShopBuyGoldConfirm prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_ShopBuyGoldConfirm", UICheckingGrid.transform);
			if(load != null){
				Debug.LogWarning("load ShopBuyGoldConfirm ok");
				load.transform.localPosition = new Vector3(0, 0, -100);
				ShopBuyGoldConfirmCtrl = load.GetComponent<MyMenuShopBuyGoldConfirmController>();
			}
		}
		
		if(ShopBuyGoldConfirmCtrl != null){
			if(ShopPanelCrtl != null){
				ShopBuyGoldConfirmCtrl.UIController = this;
				ShopBuyGoldConfirmCtrl.mainController = mainController;
				ShopBuyGoldConfirmCtrl.onBuyShopProductSuccessEvent = new MyDelegateVoidVoid(mainController.setUserInfo);
				ShopBuyGoldConfirmCtrl.onBuyShopProductNoGemEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGemInfo);
				ShopBuyGoldConfirmCtrl.vModel = ShopPanelCrtl.curGoldlistItemClickModel;
				ShopBuyGoldConfirmCtrl.fixView();
			}else{
				Debug.LogError("ShopPanelCrtl is null, can not show ShopBuyGoldConfirm panel");
			}
		}else{
			Debug.LogError("no MyMenuShopBuyGoldConfirmController component!!!");
		}
	}
	
	/// <summary>
	/// The item comes from the prop panel, not the shop: its clicked item plus the matching user
	/// prop model. initUI binds this method to that panel's buy event.
	/// </summary>
	private void initShopBuyItemConfirmPanel(){
		if(ShopBuyItemConfirmCtrl == null){
			if(UICheckingGrid == null){
				Debug.LogWarning("UICheckingGrid obj is null, can not load ShopBuyItemConfirm prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_ShopBuyItemConfirm", UICheckingGrid.transform);
			if(load != null){
				Debug.LogWarning("load ShopBuyItemConfirm ok");
				load.transform.localPosition = new Vector3(0, 0, -100);
				ShopBuyItemConfirmCtrl = load.GetComponent<MyMenuShopBuyItemConfirmController>();
			}
		}
		
		if(ShopBuyItemConfirmCtrl != null){
			if(MyMenuMyPropPanelCtrl != null){
				ShopBuyItemConfirmCtrl.UIController = this;
				ShopBuyItemConfirmCtrl.mainController = mainController;
				ShopBuyItemConfirmCtrl.onBuyShopProductSuccessEvent = new MyDelegateVoidVoid(mainController.setUserInfo);
				// A purchase fires both handlers in order: first the user info refreshes, then the
				// prop list reloads.
				ShopBuyItemConfirmCtrl.onBuyShopProductSuccessEvent += new MyDelegateVoidVoid(MyMenuMyPropPanelCtrl.loadUserPropItemList);
				ShopBuyItemConfirmCtrl.onBuyShopProductNoGemEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGemInfo);
				ShopBuyItemConfirmCtrl.onBuyShopProductNoGoldEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGoldInfo);
				ShopBuyItemConfirmCtrl.vModel = MyMenuMyPropPanelCtrl.curItemlistItemClickModel;
				ShopBuyItemConfirmCtrl.uModel = MyMenuMyPropPanelCtrl.curItemlistItemMatchUserPropModel;
				
				//init panel show to stack
				BaseStackSequences_Controller.DoShowObjectStatic(ShopBuyItemConfirmCtrl.gameObject);
				
				ShopBuyItemConfirmCtrl.fixView();
			}else{
				Debug.LogError("MyMenuMyPropPanel is null, can not show ShopBuyItemConfirm panel");
			}
		}else{
			Debug.LogError("no MyMenuShopBuyItemConfirmController component!!!");
		}
	}
	
	/// <summary>
	/// The shop is made ready, pushed onto the stack, then filled with the tili list. The gold and
	/// gem variants below differ only in the statistics event and the list they load.
	/// </summary>
	public void initShopPanelTiliInfo(){
		initShopPanelPref();
		
		BaseStackSequences_Controller.DoShowObjectStatic(ShopPanelCrtl.gameObject);
		
		ShopPanelCrtl.loadShopTiliList();
	}
	
	public void initShopPanelGoldInfo(){
		StatisticalManager.SendOpenPanelEvent(StatisticalManager.SendOpenPanelEventMode.gold);
		
		initShopPanelPref();
		BaseStackSequences_Controller.DoShowObjectStatic(ShopPanelCrtl.gameObject);
		ShopPanelCrtl.loadShopGoldList();
	}
	
	public void initShopPanelGemInfo(){
		StatisticalManager.SendOpenPanelEvent(StatisticalManager.SendOpenPanelEventMode.gem);
		
		initShopPanelPref();
		BaseStackSequences_Controller.DoShowObjectStatic(ShopPanelCrtl.gameObject);
		ShopPanelCrtl.loadShopGemList();
	}
	
	/// <summary>
	/// Buying is refused while tili is 5 or more. For example, tili 5 shows a one-button alert
	/// whose Ok just closes it, while tili 4 opens the confirm dialog for the tili entry last
	/// clicked in the shop.
	/// </summary>
	public void initShopBuyTiliConfirmPanel(){
		UserInfoModel uModel = AppUserDataManager.curUserDataInfo().userModel;
		if(uModel.tili >= 5){
			retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideCheckingUI);
			string cnt = XMLTools.ReadItemText("MenuSceneStr/BuyTiliWhenTiliNoEmptyTip");
			string tit = XMLTools.ReadItemText("MenuSceneStr/BuyTiliWhenTiliNoEmptyTipTit");
			showCheckingUI(cnt, 3, 1, new string[]{"Ok"}, tit);
			return;
		}
		
		if(ShopBuyTiliConfirmCtrl == null){
			if(UICheckingGrid == null){
				Debug.LogWarning("UICheckingGrid obj is null, can not load ShopBuyTiliConfirm prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_ShopBuyTiliConfirm", UICheckingGrid.transform);
			if(load != null){
				Debug.LogWarning("load ShopBuyTiliConfirm ok");
				load.transform.localPosition = new Vector3(0, 0, -100);
				ShopBuyTiliConfirmCtrl = load.GetComponent<MyMenuShopBuyTiliConfirmController>();
			}
		}
		
		if(ShopBuyTiliConfirmCtrl != null){
			ShopBuyTiliConfirmCtrl.UIController = this;
			ShopBuyTiliConfirmCtrl.mainController = mainController;
			ShopBuyTiliConfirmCtrl.onBuyShopProductSuccessEvent = new MyDelegateVoidVoid(mainController.setUserInfo);
			ShopBuyTiliConfirmCtrl.onBuyShopProductNoGemEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGemInfo);
			ShopBuyTiliConfirmCtrl.onBuyShopProductNoGoldEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGoldInfo);
			ShopBuyTiliConfirmCtrl.vModel = ShopPanelCrtl.curTililistItemClickModel;
			ShopBuyTiliConfirmCtrl.fixView();
		}else{
			Debug.LogError("no MyMenuShopBuyTiliConfirmController component!!!");
		}
	}
	
	/// <summary>
	/// User info refreshes first. The bought car is read from the confirm dialog, and null is
	/// passed on when that dialog does not exist.
	/// </summary>
	private void buyCarActionFinish(){
		mainController.setUserInfo();
		
		CarModel curCarModel = null;
		if(ShopBuyCarConfirmCtrl != null){
			curCarModel = ShopBuyCarConfirmCtrl.vCurBuyedModel;
		}
		
		mainController.BuyCarActionFinishToAddCar(curCarModel);
	}

	/// <summary>
	/// The shop is opened only when it has never loaded or is inactive, so a click while it shows
	/// does not reload the list. The gem and gold handlers below follow the same rule.
	/// </summary>
	private void buyTiliBtnOnClick(GameObject obj){
		if(ShopPanelCrtl == null){
			initShopPanelTiliInfo();
		}else{
			if(ShopPanelCrtl.gameObject.activeSelf == false){
				initShopPanelTiliInfo();
			}
		}
	}
	
	private void buyGemBtnOnClick(GameObject obj){
		if(ShopPanelCrtl == null){
			initShopPanelGemInfo();
		}else{
			if(ShopPanelCrtl.gameObject.activeSelf == false){
				initShopPanelGemInfo();
			}
		}
	}
	
	private void buyGoldBtnOnClick(GameObject obj){
		if(ShopPanelCrtl == null){
			initShopPanelGoldInfo();
		}else{
			if(ShopPanelCrtl.gameObject.activeSelf == false){
				initShopPanelGoldInfo();
			}
		}
	}
	#endregion
	
	#region for rally panel
	//for race
    private void llBtnOnClick(GameObject obj){
		//add statistical event
		StatisticalManager.SendOpenPanelEvent(StatisticalManager.SendOpenPanelEventMode.rally);
		
		// Same lazy-load and rebind flow as the mission button: loadRallyGroupList fetches data,
		// and initRallyGroupPanelInfo shows the panel when the list finishes.
		if(RallyGroupCtrl == null){
			if(G_Top == null){
				Debug.LogWarning("G_Top obj is null, can not load rallyGroupPanel prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_RallyGroupPanel", G_Top);
			if(load != null){
				Debug.LogWarning("load rallyGroupPanel ok");
				load.transform.localPosition = new Vector3(0, 0, 100);
				load.SetActive(true);
				RallyGroupCtrl = load.GetComponent<MyMenuRallyGroupController>();
				RallyGroupPanelAnimaCtrl = load.GetComponent<MyPanelAnimaController>();
			}
		}
		
		if(RallyGroupCtrl != null && RallyGroupPanelAnimaCtrl != null){
			RallyGroupCtrl.UIController = this;
			RallyGroupCtrl.mainController = mainController;
			RallyGroupCtrl.onLoadRallyGroupListFinish2DoEvent = new MyTools.MyDelegateVoidVoid(initRallyGroupPanelInfo);
			RallyGroupCtrl.onRallyGroupListItemOnClickEvent = new MyTools.MyDelegateVoidVoid(initRallyRecordPanelInfo);
			
			RallyGroupCtrl.loadRallyGroupList();
		}else{
			Debug.LogError("no MyMenuRallyGroupController component!!!");
		}
		
		//set teach item finish
		setTeachItemIsFinish("Rally"); 
	}
	
	/// <summary>
	/// Runs as the list-loaded callback: it clears other panels and slides in the rally group
	/// panel.
	/// </summary>
	private void initRallyGroupPanelInfo(){
		hideNotUsePanel();

		showRally();
    }
	
	/// <summary>
	/// Runs when a group item is clicked. It copies RallyGroupCtrl.curRallyGroupItemModel, so the
	/// group panel must already have recorded the click.
	/// </summary>
	private void initRallyRecordPanelInfo(){
		//for record and chart
		if(RallyRecordCtrl == null){
			if(G_Top == null){
				Debug.LogWarning("G_Top obj is null, can not load rallyRecordPanel prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_RallyRecordPanel", G_Top);
			if(load != null){
				Debug.LogWarning("load rallyRecordPanel ok");
				load.transform.localPosition = new Vector3(0, -100, -100);
				RallyRecordCtrl = load.GetComponent<MyMenuRallyRecordListController>();
			}
		}
		
		if(RallyRecordCtrl != null){
			RallyRecordCtrl.UIController = this;
			RallyRecordCtrl.mainController = mainController;
			RallyRecordCtrl.curRallyGroupItemModel = RallyGroupCtrl.curRallyGroupItemModel;
			// The record panel's Ok button moves on to initRallyBeginRacePanelInfo, which opens
			// the begin-race dialog for the same group.
			RallyRecordCtrl.onRallyRecordPanelOkBtnOnClickEvent = new MyTools.MyDelegateVoidVoid(initRallyBeginRacePanelInfo);
			
			//init panel show to stack
			BaseStackSequences_Controller.DoShowObjectStatic(RallyRecordCtrl.gameObject);
			
			RallyRecordCtrl.initRallyComment();
		}else{
			Debug.LogError("no MyMenuRallyRecordListController component!!!");
		}
	}
	
	private void initRallyBeginRacePanelInfo(){
		if(RallyBeginRaceCtrl == null){
			if(UICheckingGrid == null){
				Debug.LogWarning("UICheckingGrid obj is null, can not load rally Begin Race prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_RallyBaginRacePanel", UICheckingGrid.transform);
			if(load != null){
				Debug.LogWarning("load rally Begin Race ok");
				load.transform.localPosition = new Vector3(0, 0, -200);
				RallyBeginRaceCtrl = load.GetComponent<MyMenuRallyBeginRaceController>();
			}
		}
		
		if(RallyBeginRaceCtrl != null){
			RallyBeginRaceCtrl.UIController = this;
			RallyBeginRaceCtrl.mainController = mainController;
			// The group model is copied again from the group panel, not from the record panel.
			RallyBeginRaceCtrl.curRallyGroupItemModel = RallyGroupCtrl.curRallyGroupItemModel;
			RallyBeginRaceCtrl.onBuyRallyDaoJuSuccessEvent = new MyDelegateVoidVoid(mainController.setUserInfo);
			RallyBeginRaceCtrl.onEnterRallyNoTiliEvent = new MyTools.MyDelegateVoidVoid(initShopPanelTiliInfo);
			RallyBeginRaceCtrl.onBuyRallyDaoJuNoGemEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGemInfo);
			RallyBeginRaceCtrl.onBuyRallyDaoJuNoGoldEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGoldInfo);
			
			//init panel show to stack
			BaseStackSequences_Controller.DoShowObjectStatic(RallyBeginRaceCtrl.gameObject);
			
			RallyBeginRaceCtrl.initRallyBeginRacePanel();
		}else{
			Debug.LogError("no MyMenuRallyBeginRaceController component!!!");
		}
	}
	#endregion
	
	#region for competition panel
    /// <summary>
    /// Only sends the list request; the competition panel appears when the reply comes back through
    /// onLoadPKMatchListActionSuccess2Do.
    /// </summary>
    public void JingjiBtnOnClick(GameObject obj){ //pk hall
		//add statistical event
		StatisticalManager.SendOpenPanelEvent(StatisticalManager.SendOpenPanelEventMode.compitition);
		
		UnityEngine.Debug.Log("show all pk sai");
		if(mainController){
			mainController.loadPKMatchListAction();
		}
		
		//set teach item finish
		setTeachItemIsFinish("PK");
	}
	
	/// <summary>
	/// Activates the competition panel if needed and passes the reply on by message name. With
	/// DontRequireReceiver no error is raised if nothing handles it; a null panel drops the reply.
	/// </summary>
	public void onLoadPKMatchListActionSuccess2Do(MyReceiveFromServerModel model){
		if(CompititionPanel != null){
			if(!CompititionPanel.activeSelf){
				CompititionPanel.SetActive(true);
			}
			
			CompititionPanel.SendMessage("onLoadPKMatchListFinishEvent", model, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Works only while the competition panel is active. Hiding the icon also clears the user's
	/// hasNewPkMatch flag, so the icon does not come back until that flag is set again.
	/// </summary>
	public void myChallengeBtnOnClick(GameObject obj){
		if(CompititionPanel.activeSelf){
			showMyCompititionHasNewMsgNewIcon(false);
			
			UnityEngine.Debug.Log("show my pk sai");
			if(mainController){
				mainController.loadMyPKMatchListAction();
			}
		}
	}
	
	public void onLoadMyPKMatchListActionSuccess2Do(MyReceiveFromServerModel model){
		if(CompititionPanel != null){
			if(!CompititionPanel.activeSelf){
				CompititionPanel.SetActive(true);
			}
			
			CompititionPanel.SendMessage("onLoadMyPKMatchListFinishEvent", model, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void loadMyNotFinishMatchListBtnOnClick(GameObject obj){
		UnityEngine.Debug.Log("show my not finish pk sai");
		if(mainController){
			mainController.loadMyNotFinishPKMatchListAction();
		}
	}

	public void onLoadMyNotFinishPKMatchListActionSuccess2Do(AppServiceGetMyNotFinishPKMatchListRespone resp){
		if(CompititionPanel != null){
			if(!CompititionPanel.activeSelf){
				CompititionPanel.SetActive(true);
			}
			
			CompititionPanel.SendMessage("onLoadMyNotFinishPKMatchListFinishEvent", resp, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void loadMyNotGetGoldMatchListBtnOnClick(GameObject obj){
		UnityEngine.Debug.Log("show my not get gold pk sai");
		if(mainController){
			mainController.loadMyNotGetGoldPKMatchListAction();
		}
	}
	
	public void onLoadMyNotGetGoldPKMatchListActionSuccess2Do(System.Collections.ArrayList list){
		if(CompititionPanel != null){
			if(!CompititionPanel.activeSelf){
				CompititionPanel.SetActive(true);
			}
			
			CompititionPanel.SendMessage("onLoadMyNotGetGoldPKMatchListFinishEvent", list, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void loadPKGroupList(){
		UnityEngine.Debug.Log("show my pk group");
		if(mainController){
		}
	}

	public void onLoadPKGroupListActionSuccess2Do(MyReceiveFromServerModel model){
		if(CompititionPanel != null){
			if(!CompititionPanel.activeSelf){
				CompititionPanel.SetActive(true);
			}
			
			CompititionPanel.SendMessage("onLoadPKGroupListFinishEvent", model, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnJoinPkMatch(CompititionMatchItemModel vModel){
		if(vModel == null && AppUserDataManager.curUserDataInfo().curCarModel == null){
			UnityEngine.Debug.Log("send join model or curUserModel is null!!");
			return;
		}
		
		int vMatchId = vModel.id;
		mainController.joinPKMatchAction(vMatchId);
	}
	
	public void OnCreatePkMatch(CompititionGroupModel vModel){
		if(vModel == null && AppUserDataManager.curUserDataInfo().curCarModel == null){
			UnityEngine.Debug.Log("send group model or curUserModel is null!!");
			return;
		}
		
		int vGroupId = vModel.id;
		mainController.createPKMatchAction(vGroupId);
	}
	
	/// <summary>
	/// Revenge uses the match's matchGroupId, not its id. The opponent's id and name come from
	/// BaseItem helpers.
	/// </summary>
	public void OnRevengePkMatch(CompititionMatchItemModel vModel){
		if(vModel == null && AppUserDataManager.curUserDataInfo().curCarModel == null){
			UnityEngine.Debug.Log("send group model or curUserModel is null!!");
			return;
		}
		
		int vGroupId = vModel.matchGroupId;
		
		BaseItem vBase = new BaseItem();
		string vOtherSideUserId = vBase.GetOtherSideUserID(vModel);
		string vOtherSideUserName = vBase.GetOtherSideName(vModel);
		
    	mainController.RevengePKMatchAction(vGroupId, vOtherSideUserId, vOtherSideUserName);
	} 
	
	/// <summary>
	/// Nothing is sent for a null model; otherwise the whole model goes to continuePKMatchAction.
	/// </summary>
	public void OnContinuePKMatch(CompititionMatchItemModel vModel){
		if(vModel == null){
			UnityEngine.Debug.Log("send continue pk model is null!!");
			return;
		}
		
		int vGroupId = vModel.id;
		string vOtherSideUserId = vModel.createInfo?.userId;
		string vSelfUserId = vModel.joinInfo?.userId;
		
		mainController.continuePKMatchAction(vModel);
	}
	
	/// <summary>
	/// Where to report a reward claim that succeeds. Each OnGetPKMatchReward call overwrites both
	/// fields.
	/// </summary>
	private GameObject GetPKMatchRewardSuccessRecObj;
	private string GetPKMatchRewardSuccessRecFunc = string.Empty;
	
	public void OnGetPKMatchReward(CompititionMatchItemModel vModel, GameObject callbackObj = null, string callbackFunc = ""){
		if(vModel == null){
			UnityEngine.Debug.Log("send Get pk Reward model is null!!");
			return;
		}
		
		GetPKMatchRewardSuccessRecObj = callbackObj;
		GetPKMatchRewardSuccessRecFunc = callbackFunc;
		
		int vId = vModel.id;
		
		mainController.getPKMatchRewardAction(vId);
	}
	
	/// <summary>
	/// The default callbackFunc "" equals string.Empty, so a caller that names no function only
	/// gets a warning here.
	/// </summary>
	public void OnGetPKMatchRewardSuccessToCallBack(){
		if(GetPKMatchRewardSuccessRecObj != null && GetPKMatchRewardSuccessRecFunc != string.Empty){
			GetPKMatchRewardSuccessRecObj.SendMessage(GetPKMatchRewardSuccessRecFunc, SendMessageOptions.DontRequireReceiver);
		}else{
			Debug.LogWarning("OnGetPKMatchRewardSuccessToCallBack obj or func is null");
		}
	}
	
	/// <summary>
	/// obj is cast to CompititionGroupModel, so passing any other type throws InvalidCastException.
	/// mainController is given the same controller before the panel is wired and shown.
	/// </summary>
	public void showCreatePkMatchToWeChatPanel(object obj){
		if(CreatePkMatchToWeChatPanelCtrl == null){
			if(UICheckingGrid == null){
				Debug.LogWarning("UICheckingGrid obj is null, can not load CreatePkMatchToWeChatPanel prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_CreatePkMatchToWeChatPanel", UICheckingGrid.transform);
			if(load != null){
				Debug.LogWarning("load Create Pk Match To WeChat Panel ok");
				load.transform.localPosition = new Vector3(0, 0, -200);
				CreatePkMatchToWeChatPanelCtrl = load.GetComponent<CreatePkMatchToWeChatPanelController>();
			}
		}
		
		if(CreatePkMatchToWeChatPanelCtrl != null){
			mainController.CreatePkMatchToWeChatPanelCtrl = CreatePkMatchToWeChatPanelCtrl;
			CreatePkMatchToWeChatPanelCtrl.UIController = this;
			CreatePkMatchToWeChatPanelCtrl.mainController = mainController;
			// A failed request from the panel ends in OnCreatePkMatchToWeChatFail, which shows an
			// alert.
			CreatePkMatchToWeChatPanelCtrl.OnWechatReqFailFunc = new CreatePkMatchToWeChatPanelController.WechatReqFailDelegate(OnCreatePkMatchToWeChatFail);
			CreatePkMatchToWeChatPanelCtrl.vGroupModel = (CompititionGroupModel)obj;
			CreatePkMatchToWeChatPanelCtrl.onEnterPkMatchNoTiliEvent = new MyTools.MyDelegateVoidVoid(initShopPanelTiliInfo);
			CreatePkMatchToWeChatPanelCtrl.onEnterPkMatchNoGemEvent = new MyTools.MyDelegateVoidVoid(initShopPanelGemInfo);
			
			//init panel show to stack
			BaseStackSequences_Controller.DoShowObjectStatic(CreatePkMatchToWeChatPanelCtrl.gameObject);
			
			CreatePkMatchToWeChatPanelCtrl.gameObject.SetActive(true);
		}else{
			Debug.LogError("no CreatePkMatchToWeChatPanelController component!!!");
		}
	}
	
	/// <summary>
	/// argResult is only logged; the alert text is fixed. Ok reloads the user's match list and then
	/// closes the alert.
	/// </summary>
	public void OnCreatePkMatchToWeChatFail(string argResult){
		//base one curMatch not finish
		retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(OnCreatePkMatchToWeChatFailExit);
		string cnt = XMLTools.ReadItemText("MenuSceneStr/PKMatchCreateNoFinishMatchTip");
		string tit = XMLTools.ReadItemText("MenuSceneStr/PKMatchCreateNoFinishMatchTipTit");
		
		Debug.LogWarning("[Unity bug warning :] OnCreatePkMatchToWeChatFail func para : " + argResult);
		
		showCheckingUI(cnt, 3, 1, new string[]{"Ok"}, tit);
	}
	
	private void OnCreatePkMatchToWeChatFailExit(){
		mainController.loadMyPKMatchListAction();
		hideCheckingUI();
	}
	
	/// <summary>
	/// Stored so StartMacth can reach the model after a send result comes back asynchronously
	/// through OnWechatReq.
	/// </summary>
	CompititionMatchItemModel curDoPkMatchToWeChatFuncModel;	
	/// <summary>
	/// obj must be a CompititionMatchItemModel. With sendLinked "0", type "3" sends to friends and
	/// type "2" to one friend, and both wait for OnWechatReq. Any other type starts at once.
	/// sendLinked "1" starts at once. Any other sendLinked value does nothing, and the model is
	/// still stored.
	/// </summary>
	public void doPkMatchToWeChatFunc(object obj){
		CompititionMatchItemModel vSendModel = (CompititionMatchItemModel)obj;
		
		curDoPkMatchToWeChatFuncModel = vSendModel;
		if(vSendModel.sendLinked == "0"){
			//use old weChatApi , send link by wechat
			
			if(vSendModel.type == "3"){
				//send to all friend
				GameDelegate.SendWeiXinPKToFriends(vSendModel.id.ToString(), new GameDelegate.WechatSendResultDelegate(OnWechatReq));
			}else if(vSendModel.type == "2"){
				//send to one friend
				GameDelegate.SendWeiXinPKToOneFriend(vSendModel.id.ToString(), new GameDelegate.WechatSendResultDelegate(OnWechatReq));
			}else{
				//send public(type is 1 and others is error)
				//immediatelycall it
				StartMacth();
			}
		}else if(vSendModel.sendLinked == "1"){
			//use new api , send by server itself
			//immediatelycall it
			StartMacth();
		}
	}
	
	/// <summary>
	/// Only the exact string "Success" starts the match; any other result shows the failure alert.
	/// </summary>
	public void OnWechatReq(string argResult){
		if(argResult == "Success"){
			//send OK.
			StartMacth();
		}else{
			Debug.LogWarning("send wechat return Error!!!");
			
			OnCreatePkMatchToWeChatFail(argResult);
		}
	}
	
	/// <summary>
	/// Continues the stored match. With no stored model, a one-button alert explains why; with no
	/// mainController, nothing happens.
	/// </summary>
	public void StartMacth(){
		if(mainController != null){
			if(curDoPkMatchToWeChatFuncModel != null){
				string vSelfPKUserId = string.Empty;
				string vOtherSidePKUserId = string.Empty;
				if(curDoPkMatchToWeChatFuncModel.createInfo != null){
					vSelfPKUserId = curDoPkMatchToWeChatFuncModel.createInfo.userId;
				}
				if(curDoPkMatchToWeChatFuncModel.joinInfo != null){
					vOtherSidePKUserId = curDoPkMatchToWeChatFuncModel.joinInfo.userId;
				}
				mainController.continuePKMatchAction(curDoPkMatchToWeChatFuncModel);
			}else{
				retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(hideCheckingUI);
				showCheckingUI("continue model is null, can not begin game", 3, 1, new string[]{"Ok"});
			}
		}
	}
	#endregion
	
	#region copilot btn
	public void updateCopilotShowBtnHead(CopilotInfoModel copilotInfo){
		if(copilotShowBtnCtrl != null){
			copilotShowBtnCtrl.updateHead(copilotInfo);
		}
	}
	#endregion
	
	#region noRewardlist
	/// <summary>
	/// The handlers are reassigned on each call, so repeated opens do not stack them. A click first
	/// runs the finish handler, then refreshes user info.
	/// </summary>
	public void showNoGetRewardPrizeList(){
		if(noRewardPrizeListCtrl == null){
			if(G_Top == null){
				Debug.LogWarning("G_Top obj is null, can not load noRewarList prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_NoRewardPrizeListPanel", G_Top);
			if(load != null){
				Debug.LogWarning("load noRewarListPanel ok");
				load.transform.localPosition = new Vector3(0, -100, -100);
				noRewardPrizeListCtrl = load.GetComponent<MyMenuNoRewardPrizeListController>();
			}
		}
		
		if(noRewardPrizeListCtrl != null){
			noRewardPrizeListCtrl.UIController = this;
			noRewardPrizeListCtrl.mainController = mainController;
			noRewardPrizeListCtrl.onGetRewardBtnOnClickEvent = new MyDelegateVoidVoid(mainController.onShowNoGetRewardPrizeListFinish);
			noRewardPrizeListCtrl.onGetRewardBtnOnClickEvent += new MyDelegateVoidVoid(mainController.setUserInfo);
			noRewardPrizeListCtrl.onLoadRewardActionFinishEvent = new MyMenuNoRewardPrizeListController.onLoadRewardActionFinish(mainController.onLoadShowNoGetRewardPrizeListFinish);

			noRewardPrizeListCtrl.loadNoRewardPrizeList();
		}else{
			Debug.LogError("no MyMenuNoRewardPrizeListController component!!!");
		}
	}
	
	/// <summary>
	/// setUserInfo always runs first on a reward click; callBackFunc, when given, runs after it.
	/// </summary>
	public void showDayPresentationList(MyDelegateVoidVoid callBackFunc){
		if(dayPresentationListCtrl == null){
			if(G_Top == null){
				Debug.LogWarning("G_Top obj is null, can not load dayPresentationListCtrl prefab!!!");
				return;
			}
			
			GameObject load = loadPanelObj("UI/UI_Menu_DayPresentationListPanel", G_Top);
			if(load != null){
				Debug.LogWarning("load dayPresentationListCtrlPanel ok");
				load.transform.localPosition = new Vector3(0, -100, -100);
				dayPresentationListCtrl = load.GetComponent<MyMenuDayPresentationListController>();
			}
		}

		if(dayPresentationListCtrl != null){
			dayPresentationListCtrl.UIController = this;
			dayPresentationListCtrl.mainController = mainController;
			dayPresentationListCtrl.onGetRewardBtnOnClickEvent = new MyDelegateVoidVoid(mainController.setUserInfo);
			if(callBackFunc != null){
				dayPresentationListCtrl.onGetRewardBtnOnClickEvent += callBackFunc;
			}
			dayPresentationListCtrl.loadRewardPrizeList();
		}else{
			Debug.LogError("no MyMenuDayPresentationListController component!!!");
		}
	}
	#endregion

    /// <summary>
    /// Resources.Load takes a path relative to a Resources folder and returns null when nothing is
    /// found. Setting transform.parent keeps the world transform, so the scale is reset to one here
    /// and callers set localPosition themselves.
    /// </summary>
    private UnityEngine.GameObject loadPanelObj(string name, Transform parent){
        Object obj = Resources.Load(name);
        if(obj == null){
            Debug.LogWarning(name + " prefab no found!!!");
            return null;
        }

        GameObject go = (GameObject)Instantiate(obj);
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        
        Debug.LogWarning("load " + name + " prefab finish!!!");

        return go;
    }
	private void backToLaunchBtnOnClick(GameObject obj){
		mainController.backToLaunch();
	}
	
	#region for exit alert
	/// <summary>
	/// Uses the same MyAlertController component as the checking alert, adding it on first use. The
	/// OK and cancel actions are passed straight in, not taken from the shared delegates.
	/// </summary>
	public void showExitGameUI(string content, int styleIndex, int btnCount = 2, string[] btnTits = null, string tit = "", MyTools.btnActionDelegate okFunc = null, MyTools.btnActionDelegate cancelFunc = null){
		//down: open the simple alert
		MyAlertController mAlert;
		if(gameObject.GetComponent<MyAlertController>() == null){
			mAlert = gameObject.AddComponent<MyAlertController>();
		}else{
			mAlert = gameObject.GetComponent<MyAlertController>();
		}
		mAlert.ShowExitGameAlert(UICheckingGrid.transform, new Vector3(0, 0, -650), content, styleIndex, btnCount, btnTits, tit, okFunc, cancelFunc);
	}
	
	public void hideExitGameUI(){
		if(gameObject.GetComponent<MyAlertController>() != null){
			MyAlertController mAlert = gameObject.GetComponent<MyAlertController>();
			mAlert.CloseExitGameAlert();
		}
	}
	#endregion
	
	#region for checking alert
	//styleIndex: 1 loading, 3 alert; btnCount: buttons of the alert
	public enum CheckingType{ Loading = 1, Checking = 3 };
	public static class CheckingBtnSelectNum{ public const int OneBtn = 1, TwoBtn = 2; }
	public static class CheckingBtnMode{ public const int none = 1, alert = 3; }
	public static class CheckingDateMode{ public const int dataWait = 2, buttonWait = 1; }
	/// <summary>
	/// The parameterless showCheckingUI passes kShowCheckingType_Loading (1) as the style and
	/// CheckingDateMode.dataWait (2) as the button count.
	/// </summary>
	public const int kShowCheckingType_Loading = 1, kShowCheckingType_Warning = 3;
	public const int kShowCheckingButtonType_None = 0, kShowCheckingButtonType_Ok = 1;
	
	public void showCheckingUI(){
		showCheckingUI(string.Empty, kShowCheckingType_Loading, CheckingDateMode.dataWait, null, string.Empty);
	}
	
	/// <summary>
	/// The current retry and exit delegates are copied into the alert at this moment, so they must
	/// be composed before the call. A style above 1 (the alert style 3) is pushed onto the display
	/// stack; the loading style 1 is not.
	/// </summary>
	public void showCheckingUI(string content, int styleIndex, int btnCount = 2, string[] btnTits = null, string tit = ""){
		//down: open the simple alert
		MyAlertController mAlert;
		if(gameObject.GetComponent<MyAlertController>() == null){
			mAlert = gameObject.AddComponent<MyAlertController>();
		}else{
			mAlert = gameObject.GetComponent<MyAlertController>();
		}
		mAlert.onRetryBtnActionEvent = retryCheckingBtnActionEvent;
		mAlert.onExitBtnActionEvent = exitCheckingBtnActionEvent;
		
		GameObject pre = mAlert.Show(UICheckingGrid.transform, new Vector3(0, 0, -600), content, styleIndex, btnCount, btnTits, tit);
		if(pre != null){
			_mCheckingUIStyleIndex = styleIndex;
			if(_mCheckingUIStyleIndex > 1){
				//stack this object
				BaseStackSequences_Controller.DoShowObjectStatic(pre);
			}
		}
	}
	
	/// <summary>
	/// Style of the last alert that showed, starting at 1. hideCheckingUI reads it to decide
	/// whether to pop the stack.
	/// </summary>
	int _mCheckingUIStyleIndex = 1;
	
	/// <summary>
	/// Does nothing unless an alert object is active. It pops the stack only for non-loading
	/// styles, then clears both delegates so the next alert cannot inherit old handlers.
	/// </summary>
	public void hideCheckingUI(){
		if(gameObject.GetComponent<MyAlertController>() != null){
			MyAlertController mAlert = gameObject.GetComponent<MyAlertController>();
			if(mAlert.mAlert != null && mAlert.mAlert.activeSelf == true){
				//remove the stack object
				if(_mCheckingUIStyleIndex > 1){
					BaseStackSequences_Controller.DoCloseObjectStatic(false);
				}
				
				retryCheckingBtnActionEvent = null;
				exitCheckingBtnActionEvent = null;
				mAlert.Remove();
			}
		}
	}
	#endregion

	public int getCurUserInfoGold(){
		return mainController.getUserInfoGold();
	}
	
    private void changeCarLeftBtnOnClick(GameObject obj){
		if(mainController){
			mainController.switchCarLeft();
		}
    }
	
    private void changeCarRightBtnOnClick(GameObject obj){
		if(mainController){
			mainController.switchCarRight();
		}
    }

    #region hout mono function

    /// <summary>
    /// Forwards to the top user-info panel when it exists; duration is passed through unchanged.
    /// </summary>
    public void setUserInfo(float duration, UserInfoModel vmodel){
		if(TopUserInfoPanel){
			TopUserInfoPanel.setUserInfo(duration, vmodel);
		}
    }
	#endregion
	
	#region after finish loadCarList data
	/// <summary>
	/// Needs MyMenuMyPropPanelCtrl to be assigned. It binds the prop panel's buy action to
	/// initShopBuyItemConfirmPanel, then leaves only the top message panel visible.
	/// </summary>
	public void initUI(){
		showUICopilotBtn(true);
		
		MyMenuMyPropPanelCtrl.onShopPropListItemOnClickToBuyEvent = new MyDelegateVoidVoid(initShopBuyItemConfirmPanel);
		hideNotUsePanel();
		showTopMsgPanel();
	}
	
	/// <summary>
	/// Closes any checking alert first, then pushes the announcement and mission panel onto the
	/// stack and opens its task tab.
	/// </summary>
	private void doShowTaskPanel(){
		hideCheckingUI();
		//show task
		if(taskPanelCtrl != null){
			if(taskPanelCtrl.AnnouncementAndMissionPanel != null){
				BaseStackSequences_Controller.DoShowObjectStatic(taskPanelCtrl.AnnouncementAndMissionPanel.gameObject);
				
				taskPanelCtrl.OnTaskButtonClick();
			}else{
				Debug.LogWarning("taskPanelCtrl.AnnouncementAndMissionPanel is null");
			}
		}
	}
	
	private void cancelShowTaskPanel(){
		hideCheckingUI();
	}
	
	private void showTaskFinishNewIcon(bool isShow){
		if(taskPanelHasTaskNewIcon != null){
			taskPanelHasTaskNewIcon.gameObject.SetActive(isShow);
		}
	}
	
	/// <summary>
	/// Passing true shows the icon only if the user's hasNewPkMatch is "Y". Passing false also
	/// clears that flag, which marks the news as seen.
	/// </summary>
	public void showMyCompititionHasNewMsgNewIcon(bool isShow){
		if(myCompititionHasNewMsgNewIcon != null){
			if(isShow){
				if(AppUserDataManager.curUserDataInfo().userModel.hasNewPkMatch == "Y"){
					myCompititionHasNewMsgNewIcon.gameObject.SetActive(true);
				}else{
					myCompititionHasNewMsgNewIcon.gameObject.SetActive(false);
				}
			}else{
				AppUserDataManager.curUserDataInfo().userModel.hasNewPkMatch = string.Empty;
				myCompititionHasNewMsgNewIcon.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Fires once per "Y" value, because the flag is emptied before returning true. The task panel
	/// opens only when no competition result is waiting, but the new-task icon shows either way.
	/// </summary>
	public bool showTaskPanelOnReturn(){
		if(GameInfo.curUserIsFinishTask != null && GameInfo.curUserIsFinishTask != string.Empty && GameInfo.curUserIsFinishTask == "Y"){
			Debug.LogWarning("GameInfo.curUserIsFinishTask : " + GameInfo.curUserIsFinishTask);
			Debug.LogWarning("cur user has task finish!!!");
			if(GameInfo.curCompititionPlayResultModel == null){
				doShowTaskPanel();
			}
			
			//show task finish new icon
			showTaskFinishNewIcon(true);
			
			GameInfo.curUserIsFinishTask = string.Empty;
			return true;
		}else{
			//hide task finish new icon
			showTaskFinishNewIcon(false);
		}
		
		return false;
	}
	
	public void showUIChekuCarLockIcon(bool isShow){
		ChekuCarLockIcon.gameObject.SetActive(isShow);
	}
	
	/// <summary>
	/// A copilot feature state of 0 hides the button whatever isShow is.
	/// </summary>
	public void showUICopilotBtn(bool isShow){
		UserGameFeatureInfoModel uFModel = AppUserDataManager.checkUserOpenFeature(AppUserDataManager.GameFeatureType.copilot);
		if(uFModel.state == 0){
			TopMsgCopilotBtn.SetActive(false);
		}else{
			TopMsgCopilotBtn.SetActive(isShow);
		}
	}
	#endregion
	
	#region for teach item
	/// <summary>
	/// Completes the "Task" teach step and also hides the new-task icon.
	/// </summary>
	private void taskBtnOnClickToSetTeachItemFinish(GameObject obj){
		setTeachItemIsFinish("Task");
		
		showTaskFinishNewIcon(false);
	}
	
	private void copilotBtnOnClickToSetTeachItemFinish(GameObject obj){
		setTeachItemIsFinish("Copilot");
	}
	
	/// <summary>
	/// Set by showTeachItem to the tip now displayed; setTeachItemIsFinish acts only on a type that
	/// matches.
	/// </summary>
	bool isShowTeachItem;
	int showTeachItemIndex;
	string showTeachItemType = string.Empty;
	
	/// <summary>
	/// Only the tip now shown can be completed. For example, while "Task" is shown, clicking the
	/// rally button records nothing. A match adds the type to the local list, hides that tip when
	/// its index is in range, and saves.
	/// </summary>
	private void setTeachItemIsFinish(string type){
		if(isShowTeachItem && showTeachItemType != string.Empty && showTeachItemType == type){
			AppTeachInfoModel appTeachInfoModel = AppTeachInfoManager.getAppTeachInfoModelFromLocal();
			if(appTeachInfoModel.finishedTeachItemList == null){
				appTeachInfoModel.finishedTeachItemList = new System.Collections.ArrayList();
			}
			appTeachInfoModel.finishedTeachItemList.Add(type);
			
			if(showTeachItemIndex < teachTipsCtrl.Length){
				teachTipsCtrl[showTeachItemIndex].hide();
			}
			
			AppTeachInfoManager.saveData();
		}
	}
	
	/// <summary>
	/// A linear search of the finished list; null counts as nothing finished. Each element is cast
	/// to string as the loop runs.
	/// </summary>
	private bool checkTeachItemIsFinish(System.Collections.ArrayList itemList, string type){
		if(itemList != null){
			foreach(string tipsModel in itemList){
				if(tipsModel == type){
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Shows the first unfinished tip in a fixed order. Life is always eligible; each later step
	/// counts only when its feature is open. For example, with Life and Task finished, copilot
	/// closed and competition open with PK unfinished, index 3 is shown. A null list means nothing
	/// is finished, so Life is shown. Returns false when no tip qualifies.
	/// </summary>
	public bool showTeachItem(){
		isShowTeachItem = false;
		
		AppTeachInfoModel appTeachInfoModel = AppTeachInfoManager.getAppTeachInfoModelFromLocal();
		if(appTeachInfoModel.finishedTeachItemList != null){
			if(!checkTeachItemIsFinish(appTeachInfoModel.finishedTeachItemList, "Life")){
				Debug.LogWarning("no click life btn");
				
				string text = XMLTools.ReadItemText("MenuSceneStr/TeachTipsLife");
				teachTipsCtrl[0].show(text);
				showTeachItemIndex = 0;
				showTeachItemType = "Life";
				
				isShowTeachItem = true;
				return isShowTeachItem;
			}else if(checkTeachItemIsOpen(AppUserDataManager.GameFeatureType.task) && !checkTeachItemIsFinish(appTeachInfoModel.finishedTeachItemList, "Task")){
				Debug.LogWarning("no click task btn");
				
				string text = XMLTools.ReadItemText("MenuSceneStr/TeachTipsTask");
				teachTipsCtrl[1].show(text);
				showTeachItemIndex = 1;
				showTeachItemType = "Task";
				
				isShowTeachItem = true;
				return isShowTeachItem;
			}else if(checkTeachItemIsOpen(AppUserDataManager.GameFeatureType.copilot) && !checkTeachItemIsFinish(appTeachInfoModel.finishedTeachItemList, "Copilot")){
				Debug.LogWarning("no click Copilot btn");
				
				string text = XMLTools.ReadItemText("MenuSceneStr/TeachTipsCopolit");
				teachTipsCtrl[2].show(text);
				showTeachItemIndex = 2;
				showTeachItemType = "Copilot";
				
				isShowTeachItem = true;
				return isShowTeachItem;
			}else if(checkTeachItemIsOpen(AppUserDataManager.GameFeatureType.compitition) && !checkTeachItemIsFinish(appTeachInfoModel.finishedTeachItemList, "PK")){
				Debug.LogWarning("no click PK btn");
				
				string text = XMLTools.ReadItemText("MenuSceneStr/TeachTipsPk");
				teachTipsCtrl[3].show(text);
				showTeachItemIndex = 3;
				showTeachItemType = "PK";
				
				isShowTeachItem = true;
				return isShowTeachItem;
			}else if(checkTeachItemIsOpen(AppUserDataManager.GameFeatureType.rally) && !checkTeachItemIsFinish(appTeachInfoModel.finishedTeachItemList, "Rally")){
				Debug.LogWarning("no click Rally btn");
				
				string text = XMLTools.ReadItemText("MenuSceneStr/TeachTipsRally");
				teachTipsCtrl[4].show(text);
				showTeachItemIndex = 4;
				showTeachItemType = "Rally";
				
				isShowTeachItem = true;
				return isShowTeachItem;
			}else if(checkTeachItemIsOpen(AppUserDataManager.GameFeatureType.upCar) && !checkTeachItemIsFinish(appTeachInfoModel.finishedTeachItemList, "UpCar")){
				Debug.LogWarning("no click UpCar btn");
				
				string text = XMLTools.ReadItemText("MenuSceneStr/TeachTipsUpCar");
				teachTipsCtrl[5].show(text);
				showTeachItemIndex = 5;
				showTeachItemType = "UpCar";
				
				isShowTeachItem = true;
				return isShowTeachItem;
			}
		}else{
			Debug.LogWarning("Has no finished teach item");
			
			string text = XMLTools.ReadItemText("MenuSceneStr/TeachTipsLife");
			teachTipsCtrl[0].show(text);
			showTeachItemIndex = 0;
			showTeachItemType = "Life";
			
			isShowTeachItem = true;
			return isShowTeachItem;
		}
		
		return isShowTeachItem;
	}
	
	/// <summary>
	/// Only a feature state of 0 counts as closed; any other value counts as open.
	/// </summary>
	private bool checkTeachItemIsOpen(AppUserDataManager.GameFeatureType type){
		UserGameFeatureInfoModel uFModel = AppUserDataManager.checkUserOpenFeature(type);
		if(uFModel.state == 0){
			return false;
		}else{
			return true;
		}
	}
	#endregion
	
	/// <summary>
	/// In any upgrade mode the pivot is forced off; only in none mode does isActive decide.
	/// </summary>
	public void setChangeCarBtnPoivtActive(bool isActive){
		if(curUpCarMode != UIUpCarMode.none){
			ChangeCarBtnPoivt.SetActive(false);
		}else{
			ChangeCarBtnPoivt.SetActive(isActive);
		}
	}
	
	public void checkPlayModeToShowPlayPanel(){
		// The bottom panel controller is looked up on the same GameObject as BottomPanelAnimaCtrl.
		MyMenuBottomPanelController bottomPanelCtrl = this.BottomPanelAnimaCtrl.GetComponent<MyMenuBottomPanelController>();
		bottomPanelCtrl.onInitToBtnClick();
	}
	
	#region for fingerTap on game obj
	/// <summary>
	/// Only a tap on an object named "car_collision" in the Default layer counts. Other taps are
	/// ignored.
	/// </summary>
	private void OnFingerTap(InputControllModel sendModel){
		if(sendModel.Obj != null && sendModel.Obj.layer == LayerMask.NameToLayer("Default") && sendModel.Obj.name == "car_collision"){
			//touch car
			
			if(curUpCarMode != UIUpCarMode.none){
				//hide upcar panel
				hideUpdateCarLevel();
				// In an upgrade mode, both upgrade panels are hidden and resetView returns the
				// mode to none before the main panels reappear.
				hideUpdateCar();
				resetView();
				
				showBottomPanel();
				showTopMsgPanel();
			}
			
			MyMenuBottomPanelController bottomPanelCtrl = this.BottomPanelAnimaCtrl.GetComponent<MyMenuBottomPanelController>();
			// The bottom panel handles the car tap whether or not an upgrade panel was open.
			bottomPanelCtrl.onTapCarToBtnClick();
		}
	}
	#endregion
	
	/// <summary>
	/// Both close notifications are passed straight to mainController.
	/// </summary>
	public void OnTaskModuleClose(){
		mainController.OnUITaskModuleClose();
	}
	
	public void OnCompititionClose(){
		mainController.OnUICompititionClose();
	}
}
