/*
 * Runs the panel shown before a mission race, where the player picks extra rally items to buy and
 * then starts the race. Opening the panel loads the shop catalogue, which is cached in
 * mShopPropList after the first success, then the user's rally item list, and fills a grid from a
 * pool of prefab instances. Clicking an item adds it to a purchase basket and reserves its gold
 * and gem cost. The go button checks tili and level locally and requests the fuben detail; on
 * acceptance it batch-buys the basket if there is one, then calls startGame. enterFubenReq and
 * batchBuyReq act as in-flight guards and are cleared on each rejection or failure and in
 * startGame when mainController is set; close clears the basket and totals. Each error dialog is
 * shown after UIController.retryCheckingBtnActionEvent is set to the handler its Ok button should
 * run.
 */
using System;
using System.Collections;
using UnityEngine;
using static MyTools;

public class MyMenuMissionBeginRaceController : MonoBehaviour
{
	public UIController UIController ;
	public MainController mainController ;
	public Transform itemListGrid ;
	public UILabel note ;

	/// <summary>
	/// Set once spwan has run, so the pool of item instances is built at most once per component.
	/// </summary>
	private bool _isSpwaned = false;
	/// <summary>
	/// Pool filled by spwan; addListItems places its first itemsCount entries in the grid.
	/// </summary>
	private ArrayList spwanItemsList = new ArrayList();
	/// <summary>
	/// Pooled objects currently in the grid, or null when none are; removeItems walks it to hand
	/// them back.
	/// </summary>
	private ArrayList displayItemsList ;
	private ArrayList dataList ;
	private int _pTopDisplayItemIndex = 0;
	private int _endDisplayItemIndex = 0;
	/// <summary>
	/// Number of items shown: the smaller of the catalogue size and the pool size. removeItems uses
	/// it to know how many entries to return.
	/// </summary>
	private int itemsCount = 0;
	private Vector4 _mClipRange ;
	private Vector3 _mLocalPos ;
	private int mDisplayItemsCount = 0;

	/// <summary>
	/// Raised after a batch buy succeeds, just before startGame; the other three are raised when
	/// the player dismisses the matching no gold, no gem or no tili dialog.
	/// </summary>
	public MyDelegateVoidVoid onBuyDaoJuSuccessEvent;
	public MyDelegateVoidVoid onBuyDaoJuNoGoldEvent ;
	public MyDelegateVoidVoid onBuyDaoJuNoGemEvent ;
	public MyDelegateVoidVoid onEnterMissionNoTiliEvent ;

	/// <summary>
	/// Mission this panel was opened for; it supplies the note text, the fuben request and the
	/// fuben number, so it must be set before initMissionBeginRacePanel.
	/// </summary>
	public FuBenMenuModel curMissionModel ;
	/// <summary>
	/// Catalogue cached after the first successful load; while it is non-null, loadShopPropList
	/// skips the request.
	/// </summary>
	private ArrayList mShopPropList = null;
	/// <summary>
	/// Non-null while a batch purchase request is in flight; batchBuyDaoJuAction ignores calls
	/// until it is cleared.
	/// </summary>
	private AppServiceBatchBuyShopItemRequest batchBuyReq = null;
	/// <summary>
	/// Non-null while a fuben detail request is in flight; loadFubenDetailAction returns at once
	/// until it is cleared.
	/// </summary>
	private AppServiceGetFubenDetailRequest enterFubenReq = null;
	// choose to buy prop list
	private ArrayList chooseToBuyList = null;
	private int chooseToBuyNum = 0 ;
	// prop list of need golds
	private int choosePropNeedGolds = 0 ;
	/// <summary>
	/// Running gold and gem totals of the basket. checkIsEnoughPrice adds to them, the 99-item
	/// rejection takes the amount back off, and close resets them.
	/// </summary>
	private int choosePropNeddGems = 0 ;

	/// <summary>
	/// Uses the user rally item list held by AppUserDataManager if present; otherwise it shows a
	/// loading dialog and fetches it. The grid is built only on a present list or a successful
	/// fetch.
	/// </summary>
	private void loadRallyItemList(){
		ArrayList userPropList =  AppUserDataManager.curUserRallyItemList().getList();
		if (userPropList != null) {
			this.initPropItemList();
		} else {
			// show loading ui
			if (UIController) {
				UIController.showCheckingUI(string.Empty,(int)UIController.CheckingType.Loading,UIController.CheckingBtnSelectNum.TwoBtn,null,string.Empty);
			}
			
			AppServiceGetRallyItemListRequest req = new AppServiceGetRallyItemListRequest () ;
			new AppActions.GetRallyItemList(this){
				request = req,
				successCallBackFunc = this.getRallyItemListActionSuccess,
				failCallBackFunc = this.getRallyItemListActionFail
			}.run();
		}
	}

	/// <summary>
	/// Builds the grid even when the response list is null. initPropItemList reads the user list
	/// from AppUserDataManager again rather than from this response, and without a list items are
	/// shown with no owned model.
	/// </summary>
	private void getRallyItemListActionSuccess(MyControllerAction action){
		Debug.Log("getRallyItemListActionSuccess");
		if (UIController) {
			UIController.hideCheckingUI();
		}
		AppServiceGetRallyItemListRespone respone = action.resultObj as AppServiceGetRallyItemListRespone ;
		ArrayList propsList =  respone.list;
		if (propsList != null) {
			Debug.LogWarning("user has propItemList!!!");
		} else {
			Debug.LogWarning("load user propItemList is null!!!");
		}
		this.initPropItemList();
	}

	/// <summary>
	/// Shows one Ok button with the server's _msg, or the localized generic error when _msg is null
	/// or empty. The grid is not built on this path.
	/// </summary>
	private void getRallyItemListActionFail(MyControllerAction action){
		Debug.Log("getRallyItemListActionFail");
		if (UIController) {
			UIController.hideCheckingUI();
		}
		AppServiceGetRallyItemListRespone respone = action.resultObj as AppServiceGetRallyItemListRespone ;
		// Assigned before showCheckingUI so the Ok button runs this handler.
		UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError ;
		if (UIController) {
			string errorMsg = String.Empty ;
			if (respone._msg != String.Empty && respone._msg != null){
				errorMsg = respone._msg ;
			}else{
				Debug.LogWarning("Load fuben daoju Item List Fail msg!!!");
				errorMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			UIController.showCheckingUI(errorMsg,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},String.Empty);
		}
	}

	/// <summary>
	/// Only hides the dialog; no new request is made, so the list loads again only on a later
	/// loadShopPropList call.
	/// </summary>
	private void onRetryActionWhenLoadRallyItemListError(){
		if(UIController){
			UIController.hideCheckingUI();
		}
	}

	private void onExitActionWhenLoadRallyItemListError(){
		if(UIController){
			UIController.hideCheckingUI();
		}
	}

	/// <summary>
	/// Called from the fuben detail success path when the basket is non-null. The basket entries
	/// are sent as one request.
	/// </summary>
	private void batchBuyDaoJuAction(ArrayList buyPropList){
		if (batchBuyReq != null) {
			Debug.LogWarning ("batchBuyDaoJuAction is running!!!");
			return;
		}
		if (UIController) {
			UIController.showCheckingUI(string.Empty,(int)UIController.CheckingType.Loading,UIController.CheckingBtnSelectNum.TwoBtn,null,string.Empty);
		}

		batchBuyReq = new AppServiceBatchBuyShopItemRequest ();
		batchBuyReq.buy_info.list = buyPropList;
		new AppActions.BatchBuyShopItem(this){
			request = batchBuyReq,
			successCallBackFunc = this.batchBuyDaoJuActionSuccess,
			failCallBackFunc = this.batchBuyDaoJuActionFail
		}.run();
	}

	/// <summary>
	/// A non-empty action means the server refused the purchase. "no_gold" and "no_gem" get dialogs
	/// whose Ok handlers raise the matching event, and any other action gets a generic dialog. In
	/// every refused case both guards are cleared so the go button can restart the whole flow. An
	/// empty action means success: the success event is raised and the game starts.
	/// </summary>
	private void batchBuyDaoJuActionSuccess(MyControllerAction action){
		if (UIController) {
			UIController.hideCheckingUI();
		}
		AppServiceBatchBuyShopItemRespone respone = action.resultObj as AppServiceBatchBuyShopItemRespone;
		Debug.Log ("batchBuyDaoJuActionSuccess :" + respone.toJsonString());
		if (respone.action != null && respone.action != String.Empty) {
			enterFubenReq = null;
			batchBuyReq = null ;
			// show error ui
			if(respone.action == "no_gold"){
				if(UIController){
					UIController.retryCheckingBtnActionEvent = this.onExitActionWhenBatchBuyDaoJuActionOnGoldError;
					UIController.showCheckingUI(respone.msg,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},"no_gold");
				}
				return;
			}
			if(respone.action == "no_gem"){
				if(UIController){
					UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenBatchBuyDaoJuActionNoGemError;
					UIController.showCheckingUI(respone.msg,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},"no_gem");
				}
				return;
			}
			// show error
			if (UIController) {
				UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenBatchBuyDaoJuActionError;
				String errorMsg = String.Empty ;
				// A null msg and an empty msg both fall back to the localized generic error.
				if (respone.msg != null ){
					if (respone.msg != String.Empty){
						errorMsg = respone.msg ;
					}else{
						Debug.LogWarning("batch Buy DaoJu other action msg!!!");
						errorMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
					}
				}else{
					Debug.LogWarning("batch Buy DaoJu other action msg!!!");
					errorMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
				}
				UIController.showCheckingUI(errorMsg,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},string.Empty);
			}
		} else {
			if (this.onBuyDaoJuSuccessEvent != null){
				this.onBuyDaoJuSuccessEvent();
			}
			startGame();
		}
	}

	/// <summary>
	/// Clears both guards after showing the error, so the next go press asks for the fuben detail
	/// again before buying.
	/// </summary>
	private void batchBuyDaoJuActionFail(MyControllerAction action){
		AppServiceBatchBuyShopItemRespone respone = action.resultObj as AppServiceBatchBuyShopItemRespone;
		Debug.Log ("batchBuyDaoJuActionFail:" + respone._msg);
		if (UIController) {
			UIController.hideCheckingUI();
			UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenBatchBuyDaoJuActionError;
			string errorMsg = String.Empty ;
			if (respone._msg != String.Empty && respone._msg != null){
				errorMsg = respone._msg ;
			}else{
				Debug.LogWarning("batch Buy DaoJu Fail msg!!!");
				errorMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			UIController.showCheckingUI(errorMsg,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},String.Empty);
		}
		enterFubenReq = null;
		batchBuyReq = null ;
	}

	/// <summary>
	/// Ok handler of the "no_gem" dialog; hides it and lets the host react through
	/// onBuyDaoJuNoGemEvent.
	/// </summary>
	private void onRetryActionWhenBatchBuyDaoJuActionNoGemError(){
		if(UIController){
			UIController.hideCheckingUI();
		}
		if(this.onBuyDaoJuNoGemEvent != null){
			this.onBuyDaoJuNoGemEvent();
		}
	}

	private void onRetryActionWhenBatchBuyDaoJuActionError(){
		if(UIController){
			UIController.hideCheckingUI();
		}
	}

	/// <summary>
	/// Ok handler of the "no_gold" dialog; hides it and raises onBuyDaoJuNoGoldEvent.
	/// </summary>
	private void onExitActionWhenBatchBuyDaoJuActionOnGoldError(){
		if(UIController){
			UIController.hideCheckingUI();
		}
		if(this.onBuyDaoJuNoGoldEvent != null){
			this.onBuyDaoJuNoGoldEvent();
		}
	}

	/// <summary>
	/// Entry into the loading chain: catalogue, then user item list, then grid. Once the catalogue
	/// is cached, later calls go straight to loadRallyItemList. The panel object is activated
	/// before the request runs.
	/// </summary>
	public void loadShopPropList(){
		if (this.mShopPropList != null) {
			loadRallyItemList();
			return;
		}
		
		if (UIController) {
			UIController.showCheckingUI(string.Empty,(int)UIController.CheckingType.Loading,UIController.CheckingBtnSelectNum.TwoBtn,null,string.Empty);
		}
		this.gameObject.SetActive (true);
		
		new AppActions.GetShopPropList(this){
			successCallBackFunc = this.loadShopPropListActionSuccess,
			failCallBackFunc = this.loadShopPropListActionFail
		}.run();
	}
	
	/// <summary>
	/// Caches the catalogue and goes on to the user list. If the list is null the chain stops with
	/// the grid unbuilt, and the cache stays null, so the next call requests it again.
	/// </summary>
	private void loadShopPropListActionSuccess(MyControllerAction action){
		Debug.Log("loadShopPropListActionSuccess");
		if (UIController) {
			UIController.hideCheckingUI();
		}
		AppServiceGetShopPropListRespone respone = action.resultObj as AppServiceGetShopPropListRespone ;
		if(respone.list != null){
			mShopPropList = respone.list ;
			loadRallyItemList();
		}else{
			Debug.LogWarning("getshopPropList action list is null, so no display buy prop item list !!!");
		}
	}
	
	/// <summary>
	/// Same error pattern as the user list failure: server _msg or the localized fallback, and an
	/// Ok handler that only hides the dialog.
	/// </summary>
	private void loadShopPropListActionFail(MyControllerAction action){
		Debug.Log("loadShopPropListActionFail");
		if (UIController) {
			UIController.hideCheckingUI();
		}
		AppServiceGetShopPropListRespone respone = action.resultObj as AppServiceGetShopPropListRespone ;
		UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenLoadShopPropListActionError ;
		if (UIController) {
			string errorMsg = String.Empty ;
			if (respone._msg != String.Empty && respone._msg != null){
				errorMsg = respone._msg ;
			}else{
				Debug.LogWarning("load Shop Prop List Fail msg!!!");
				errorMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			UIController.showCheckingUI(errorMsg,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},String.Empty);
		}
	}
	
	private void onRetryActionWhenLoadShopPropListActionError(){
		if(UIController){
			UIController.hideCheckingUI();
		}
	}
	
	private void onExitActionWhenLoadShopPropListActiontError(){
		if(UIController){
			UIController.hideCheckingUI();
		}
	}

	private ShopItemListModel getShopPropListItemModelByPk(string pk){
		if (mShopPropList == null) {
			return null;
		}
		foreach(ShopItemListModel model in mShopPropList){
			if(model.pk == pk){
				return model;
			}
		}
		return null;
	}

	/// <summary>
	/// Checks run locally before any request. If tili is below the mission's cost, a dialog whose
	/// Ok raises onEnterMissionNoTiliEvent is shown. If the user level is below needUserLevel, a
	/// formatted level dialog is shown. Otherwise it shows loading, stores map info and requests
	/// the fuben detail with the mission pk, its detail skey and the current car pk.
	/// </summary>
	private void loadFubenDetailAction(FuBenMenuModel menuModel){
		if (enterFubenReq != null) {
			return;
		}
		int tili = AppUserDataManager.curUserDataInfo().userModel.tili;
		// For example, with tili 3 and a mission cost of 5 the request is never sent.
		if (tili < menuModel.info.tili){
			string msg = XMLTools.ReadItemText("MenuSceneStr/EnterFubenWhenNoTiliTipsStr");
			this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenGetFubenDetailModelNoTili;
			if(UIController){
				UIController.showCheckingUI(msg,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},String.Empty);
			}
			enterFubenReq = null;
			batchBuyReq = null ;
			return;
		}
		int level = AppUserDataManager.curUserDataInfo().userModel.level ;
		if(level < menuModel.needUserLevel){
			string msg = XMLTools.ReadItemText("MenuSceneStr/FubenUserLevelNotMatchTips");
			string msgTitle = XMLTools.ReadItemText("MenuSceneStr/FubenUserLevelNotMatchTitTips");
			// The localized template gets the required level as {0} and the mission title as {1};
			// for example needUserLevel 8 fills {0} with "8".
			msg = string.Format(msg,menuModel.needUserLevel.ToString(),menuModel.title);
			this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenGetFubenDetailModelError;
			if(UIController){
				UIController.showCheckingUI(msg,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},msgTitle);
			}
			enterFubenReq = null;
			batchBuyReq = null ;
			return;
		}
		
		if (UIController) {
			UIController.showCheckingUI(string.Empty,(int)UIController.CheckingType.Loading,UIController.CheckingBtnSelectNum.TwoBtn,null,string.Empty);
		}
		// Map info is stored before the request, so it stays set even if the request later fails.
		AppGameDataManager.setMapInfo(menuModel.info.mapGroup,menuModel.info.mapPk);

		CarModel currentCarModel = AppUserDataManager.curUserDataInfo().curCarModel;
		string carPk = string.Empty;
		// With no current car, carPk is sent as an empty string.
		if(currentCarModel != null){
			carPk = currentCarModel.pk;
		}
		enterFubenReq = new AppServiceGetFubenDetailRequest();
		enterFubenReq.fubenPk = menuModel.info.pk;
		enterFubenReq.skey = menuModel.info.detailSkey;
		enterFubenReq.carPk = carPk;
		new AppActions.LoadFubenDetail(this){
			request = enterFubenReq,
			successCallBackFunc = this.getFubenDetailModelActionSuccess,
			failCallBackFunc = this.getFubenDetailModelActionFail
		}.run();
	}
	
	/// <summary>
	/// A non-empty action is a refusal: "no_tili" gets the tili dialog, anything else gets the
	/// server msg or the fallback, and both guards are cleared. On acceptance it stores the detail,
	/// sets the Fuben mode and level, refreshes user info, then buys the basket or starts the game.
	/// startGame is reached from exactly one of the two branches.
	/// </summary>
	private void getFubenDetailModelActionSuccess(MyControllerAction action){
		AppServiceGetFubenDetailRespone respone = action.resultObj as AppServiceGetFubenDetailRespone ;
		Debug.Log ("getFubenDetailModelFromServerFinish fubenDetail:" + respone.fubenDetail.toJsonString ());
		if (respone.action != null && respone.action != String.Empty) {
			// show error ui
			if(respone.action == "no_tili"){
				this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenGetFubenDetailModelNoTili;
				if(UIController){
					UIController.showCheckingUI(respone.msg,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},"no_tili");
				}
			}else{
				this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenGetFubenDetailModelError;
				// show error
				string errorMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
				if (respone.msg != null && respone.msg != String.Empty){
					errorMsg = respone.msg ;
					Debug.LogWarning(respone.msg);
				}else{
					Debug.LogWarning ("play mission other action msg!!!");
				}
				if (UIController) {
					UIController.showCheckingUI(errorMsg,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},String.Empty);
				}
			}
			enterFubenReq = null;
			batchBuyReq = null ;
			return;
		}
		AppGameDataManager.setFubenDetail(respone.fubenDetail);
		Debug.LogWarning("AppGameDataManager AppGameDataModel:" + AppGameDataManager.getGameDataModel().toJsonString ());
		if (UIController) {
			UIController.hideCheckingUI();
		}
		//init game level
		GameInfo.curGameModeType = GameInfo.GameModeType.Fuben ;
		// A result of -1 is mapped to level 1; any other result, such as 3, is used as is.
		int level = AppFubenDataManager.getFubenNoByFuBenMenuModel(curMissionModel);
		Debug.LogWarning("GameInfo.curFubenLevel set level "+ level);
		GameInfo.curFubenLevel = (level != -1) ? level : 1 ;
		// refresh mainController userInfo
		if (respone.userInfo != null && mainController != null) {
			this.mainController.setUserInfo();
		}
		// battch buy daoJu
		if(this.chooseToBuyList != null){
			batchBuyDaoJuAction(this.chooseToBuyList);
		}else{
			startGame();
		}
	}

	/// <summary>
	/// The "loginExpired" action sends the Ok button to mainController.backToLaunchToCheckUser;
	/// every other case just hides the dialog. Unlike the success path, the message here is read
	/// from _msg.
	/// </summary>
	private void getFubenDetailModelActionFail(MyControllerAction action){
		AppServiceGetFubenDetailRespone respone = action.resultObj as AppServiceGetFubenDetailRespone ;
		if (UIController) {
			UIController.hideCheckingUI();
		}
		Debug.Log ("getFubenDetailModelActionFail:");
		if (respone.action != null && respone.action != String.Empty) {
			// show error ui
			if (respone.action == "loginExpired"){
				this.UIController.retryCheckingBtnActionEvent = this.mainController.backToLaunchToCheckUser;
			}else{
				this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenGetFubenDetailModelError;
			}
		}else{
			this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenGetFubenDetailModelError;
		}
		
		// show error panel
		if(UIController){
			string errorMsg = String.Empty ;
			if (respone._msg != String.Empty && respone._msg != null){
				errorMsg = respone._msg ;
			}else{
				Debug.LogWarning("Enter fuben Fail msg!!!");
				errorMsg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			UIController.showCheckingUI(errorMsg,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},String.Empty);
		}
		enterFubenReq = null;
		batchBuyReq = null ;
	}

	private void onRetryActionWhenGetFubenDetailModelNoTili(){
		if(UIController){
			UIController.hideCheckingUI();
		}
		if(this.onEnterMissionNoTiliEvent != null){
			this.onEnterMissionNoTiliEvent();
		}
	}
	
	private void onRetryActionWhenGetFubenDetailModelError(){
		if(UIController){
			UIController.hideCheckingUI();
		}
	}

	// --------------------------------------------------------------------------------------
	public void hidePanel(){
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reports the entry event with the fuben number and saves the open fuben locally before
	/// handing over to mainController. The guards are cleared only when mainController is set.
	/// </summary>
	private void startGame(){
		StatisticalManager.SendEnterFubenEvent(AppFubenDataManager.getFubenNoByFuBenMenuModel(curMissionModel).ToString());
		// save current fuben index
		onMissionToSaveState();
		if(mainController != null){
			mainController.startGame();
			
			enterFubenReq = null;
			batchBuyReq = null ;
		}
	}
	
	/// <summary>
	/// Stores the fuben pk held in the game data model after the detail response as the current
	/// user's open fuben, then saves it. The user id is set before the local model is read.
	/// </summary>
	private void onMissionToSaveState(){
		// set user info
		AppFubenInfoManager.setCurUserId(AppUserDataManager.curUserId);
		AppFubenInfoModel fubenInfoModel = AppFubenInfoManager.getAppFubenInfoModelFromLocal();
		fubenInfoModel.curOpenFubenPk = AppGameDataManager.getGameDataModel().fubenPk;
		AppFubenInfoManager.saveData();
	}

	/// <summary>
	/// Public entry that fills the note from curMissionModel, shows the panel and starts the
	/// loading chain.
	/// </summary>
	public void initMissionBeginRacePanel(){
		if (note != null) {
			if(curMissionModel != null && curMissionModel.info != null){
				note.text = curMissionModel.info.note ;
			}else{
				Debug.LogWarning("curMissionModel or curMissionModel.info is null!!!");
			}
		}
		this.gameObject.SetActive(true);
		this.loadShopPropList();
	}

	/// <summary>
	/// Returns previous items to the panel, makes sure the pool of 8 exists, fills the grid and
	/// repositions it. The grid never holds more than 8 items; a catalogue of 12 shows its first 8.
	/// </summary>
	private void initPropItemList(){
		removeItems ();
		spwan (8,"UI/UI_Menu_RallyDaojuItem");
		this.addListItems();
		
		// init item list
		if (itemListGrid.GetComponent<UIGrid> ()) {
			itemListGrid.GetComponent<UIGrid> (). Reposition();
		}
	}
	
	/// <summary>
	/// Moves the first itemsCount displayed objects back under the panel and hides them, so the
	/// grid reposition sees only the new set. The objects stay in the pool for reuse.
	/// </summary>
	private void removeItems(){
		if (displayItemsList != null) {
			for(int i=0;i<itemsCount;i++){
				(displayItemsList[i] as GameObject).transform.parent = base.gameObject.transform;
				(displayItemsList[i] as GameObject).SetActive(false);
			}
			displayItemsList = null;
		}
	}
	
	/// <summary>
	/// Pairs pool objects with catalogue entries in order. For example, with a catalogue of 5 and a
	/// pool of 8, itemsCount is 5 and pool objects 0 to 4 show catalogue entries 0 to 4. The owned
	/// model is looked up by pk only when the user list is loaded.
	/// </summary>
	private void addListItems(){
		if (mShopPropList == null) {
			Debug.LogWarning("getshopPropList list is null!!!");
			return;
		}
		ArrayList userPropList =  AppUserDataManager.curUserRallyItemList().getList();
		
		int i = 0;
		ArrayList disPlayList = new ArrayList();
		if(mShopPropList.Count < spwanItemsList.Count){
			itemsCount = mShopPropList.Count ;
		}else{
			itemsCount = spwanItemsList.Count ;
		}
		// i and m advance together, so pool object m shows catalogue entry m.
		for(int m = 0;m < itemsCount;m++){
			(spwanItemsList[i] as GameObject).transform.parent = itemListGrid;
			(spwanItemsList[i] as GameObject).transform.localScale = new Vector3(1f,1f,1f);
			(spwanItemsList[i] as GameObject).transform.localPosition = Vector3.zero;
			(spwanItemsList[i] as GameObject).SetActive(true);

			// init item action
			ShopItemListModel model = mShopPropList[m] as ShopItemListModel;
			UserPropListItemModel uModel = null ;
			if(userPropList != null){
				uModel = AppUserDataManager.curUserRallyItemList().getItemByPk(model.pk);
			}else{
				uModel = null ;
			}
			pushListContent(uModel,model,(spwanItemsList[i] as GameObject).GetComponent<MyMenuRallyBeginRaceDaoJu>());
			disPlayList.Add((spwanItemsList[i] as GameObject));
			i++ ;
		}
		displayItemsList = disPlayList ;
		Debug.Log("display last item index : "+ displayItemsList.Count);
	}
	
	/// <summary>
	/// Gives the item this panel's object and the method name rallyItemListItemClickAction as its
	/// click target, sets both models, then lets the item refresh its view.
	/// </summary>
	private void pushListContent(UserPropListItemModel model,ShopItemListModel sModel,MyMenuRallyBeginRaceDaoJu itemC ){
		itemC.target = this.gameObject ;
		itemC.functionName = "rallyItemListItemClickAction";
		itemC.shopItemListModel = sModel ;
		itemC.itemListModel = model;
		itemC.fixItemView();
	}

	/// <summary>
	/// Tests the basket totals plus this item against the balance for both currencies, and on
	/// success reserves the cost by adding it to the totals. For example, with gold 100, basket
	/// gold 80 and a price of 30, 110 exceeds 100, so it returns false and the totals are
	/// unchanged.
	/// </summary>
	private bool checkIsEnoughPrice(ShopItemListModel buyModel){
		int gold = AppUserDataManager.curUserDataInfo().userModel.gold ;
		int gem = AppUserDataManager.curUserDataInfo().userModel.gem ;
		if (choosePropNeedGolds + buyModel.price > gold || choosePropNeddGems + buyModel.gem > gem) {
			return false;
		}
		choosePropNeedGolds += buyModel.price ;
		choosePropNeddGems += buyModel.gem ;
		return true ;
	}

	/// <summary>
	/// Returns buy_num of the first basket entry with this pk, or 0 when the basket is null, empty
	/// or has no match.
	/// </summary>
	private int getChooseToBuyListItemNum(string propPk){
		int myNum = 0 ;
		if (this.chooseToBuyList == null || chooseToBuyList.Count == 0) {
			return myNum ;
		}
		// update model num
		foreach(SendServerBatchBuyPropListItemModel item in chooseToBuyList){
			if(item.pk == propPk){
				myNum = item.buy_num;
				break ;
			}
		}
		return myNum;
	}

	/// <summary>
	/// Merges by pk. An existing entry gets its fields refreshed and buy_num raised by buyNum, and
	/// a new pk is appended. Gold and gem prices are stored as strings.
	/// </summary>
	private void addChooseToBuyPropToList(ShopItemListModel model,int buyNum){
		if (model == null) {
			Debug.LogError("addToBuyPropToList para model is null!!!");
			return;
		}
		if (this.chooseToBuyList == null) {
			this.chooseToBuyList = new ArrayList ();
		}
		if (chooseToBuyList.Count == 0 ){
			SendServerBatchBuyPropListItemModel itemModel = new SendServerBatchBuyPropListItemModel();
			itemModel.pk = model.pk ;
			itemModel.num = model.num;
			itemModel.gold = model.price.ToString();
			itemModel.gem = model.gem.ToString();
			itemModel.buy_num = buyNum;
			this.chooseToBuyList.Add(itemModel);
			return ;
		}
		bool isAdd = false;
		// update model num
		foreach(SendServerBatchBuyPropListItemModel item in chooseToBuyList){
			if(item.pk == model.pk){
				item.pk = model.pk ;
				item.num = model.num;
				item.gold = model.price.ToString();
				item.gem = model.gem.ToString();
				item.buy_num = item.buy_num + buyNum;
				isAdd = true ;
				break ;
			}
		}
		if (isAdd) {
			Debug.LogWarning ("toBuyPropToList is update buy num!!!");
			return;
		}
		// add
		SendServerBatchBuyPropListItemModel addItem = new SendServerBatchBuyPropListItemModel();
		addItem.pk = model.pk ;
		addItem.num = model.num;
		addItem.gold = model.price.ToString();
		addItem.gem = model.gem.ToString();
		addItem.buy_num = buyNum;
		this.chooseToBuyList.Add(addItem);

	}

	// -------------------item list action
	private void rallyItemListItemClickAction(GameObject obj){
		Debug.Log (obj.name + "rally item list item on click!!!");
		MyMenuRallyBeginRaceDaoJu itemController = obj.GetComponent<MyMenuRallyBeginRaceDaoJu>();
		// buy prop
		ShopItemListModel itemModel = itemController.shopItemListModel ;
		UserPropListItemModel userDaoJuModel = itemController.itemListModel ;
		if (itemModel != null) {
			if (checkIsEnoughPrice( itemModel)){
				// check daoJu numb
				if(userDaoJuModel != null){
					// For example, with 97 owned and 2 in the basket, 97 + 2 = 99 reaches 99 and
					// the click is refused.
					if(userDaoJuModel.num + 1 > 99 || (userDaoJuModel.num + getChooseToBuyListItemNum(userDaoJuModel.pk) ) >= 99 ){
						string errStr = XMLTools.ReadItemText("MenuSceneStr/batchBuyPropOverTopCount");
						this.UIController.retryCheckingBtnActionEvent = this.cancelClose;
						this.UIController.showCheckingUI(errStr,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},String.Empty);
						// Gives back the cost that checkIsEnoughPrice reserved above.
						choosePropNeedGolds -= itemModel.price ;
						choosePropNeddGems -= itemModel.gem ;
						return;
					}
				}
				// ok
				chooseToBuyNum = 1 ;
				addChooseToBuyPropToList (itemModel,chooseToBuyNum);
				// Raises the item's shown own count by the one just added to the basket.
				itemController.updateUserDaoJuOwnNum(chooseToBuyNum);
				MySound.mySound.playActionMusic(1);
			}else{
				// error no money
				string errStr = XMLTools.ReadItemText("MenuSceneStr/batchBuyPropNoGoldOrGem");
				this.UIController.retryCheckingBtnActionEvent = this.cancelClose;
				this.UIController.showCheckingUI(errStr,(int)UIController.CheckingType.Checking,UIController.CheckingBtnSelectNum.OneBtn,new string[1]{"Ok"},String.Empty);
			}
		}else{
			Debug.LogWarning("rallyItemListItemClick no model");
		}
		chooseToBuyNum = 0 ;
	}
	// ------------------------ spwan actions
	private void spwan(int count,string prefabName){
		if (_isSpwaned) {
			return;
		}
		for(int i=0;i<count;i++){
			GameObject newObj = (GameObject)Instantiate(Resources.Load(prefabName));
			newObj.name = "spwanItem_" + i;
			newObj.transform.parent = base.gameObject.transform;
			newObj.transform.localScale = new Vector3(1f,1f,1f);
			newObj.SetActive(false);
			newObj.layer = base.gameObject.layer ;
			foreach(Transform t in newObj.transform){
				t.gameObject.layer = newObj.layer ;
			}
			spwanItemsList.Add(newObj);
		}
		_isSpwaned = true ;
	}
	// ---------------------
	private void goRallyBtnOnClick(GameObject obj) {
		if (mainController.DynamicPathCtrl != null) {
			mainController.DynamicPathCtrl.DynamicEndPos = obj.transform.position;
		}
		if (curMissionModel != null) {
			loadFubenDetailAction(curMissionModel);
		} else {
			Debug.LogWarning("curMissionModel is null!!!");
		}
	}
	
	/// <summary>
	/// Pops the panel through BaseStackSequences_Controller, hides it, and clears the basket, the
	/// reserved totals and both guards. The basket is cleared nowhere else in this class.
	/// </summary>
	private void close(){
		BaseStackSequences_Controller.DoCloseObjectStatic(false);
		this.gameObject.SetActive(false);
		this.chooseToBuyList = null;
		this.chooseToBuyNum = 0 ;
		choosePropNeedGolds = 0 ;
		choosePropNeddGems = 0 ;
		enterFubenReq = null;
		batchBuyReq = null ;
	}

	/// <summary>
	/// Ok handler for the dialogs raised by item clicks; it hides the dialog and leaves the panel
	/// and basket as they are.
	/// </summary>
	private void cancelClose(){
		if(this.UIController){
			this.UIController.hideCheckingUI();
		}
	}

	private void cancelBtnOnClick(GameObject obj) {
		this.close();
	}
}
