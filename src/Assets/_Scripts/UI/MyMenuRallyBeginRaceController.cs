/*
 * Runs the pre-race panel for a rally group. It checks the player's level and owned cars against
 * the group's limits, then shows the current car and copilot. It loads the shop prop list and the
 * player's rally items, and shows up to eight pooled item views. Tapping an item adds one unit to
 * a pending purchase list, but only if the combined gold and gem cost stays within the player's
 * balances. Starting the race sends an enter-rally request; if items were chosen, a batch-buy
 * request follows and its success starts the game. enterRallyReq and batchBuyReq block duplicate
 * requests while set, and are cleared on server errors, on failures, on close and in startGame.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class MyMenuRallyBeginRaceController : MonoBehaviour
{
    /// <summary>
    /// Pool of item GameObjects built once by spwan and reused on every refresh; addListItems moves
    /// a prefix of it under the grid.
    /// </summary>
    private ArrayList spwanItemsList = new ArrayList();

    public UIController UIController;

    public MainController mainController;

    public Transform itemListGrid;

    public RallyGroupItemListModel curRallyGroupItemModel;

    public MyMenuRallyBeginRaceCarInfoController carInfoCtrl;

    /// <summary>
    /// Set after the first spwan, so the pool is instantiated only once for this component.
    /// </summary>
    private bool _isSpwaned;

    /// <summary>
    /// Item objects currently shown under the grid; removeItems walks its first itemsCount entries,
    /// so addListItems sets the two together.
    /// </summary>
    private ArrayList displayItemsList;

    private ArrayList dataList;

    private int _pTopDisplayItemIndex;

    private int _endDisplayItemIndex;

    /// <summary>
    /// Number of items shown: the smaller of the shop list size and the pool size.
    /// </summary>
    private int itemsCount;

    private Vector4 _mClipRange;

    private Vector3 _mLocalPos;

    private int mDisplayItemsCount;

    public MyTools.MyDelegateVoidVoid onEnterRallyNoTiliEvent;

    public MyTools.MyDelegateVoidVoid onBuyRallyDaoJuSuccessEvent;

    public MyTools.MyDelegateVoidVoid onBuyRallyDaoJuNoGoldEvent;

    public MyTools.MyDelegateVoidVoid onBuyRallyDaoJuNoGemEvent;

    /// <summary>
    /// Cached shop prop list; once it is set, loadShopPropList skips the network request and goes
    /// straight to the user's item list.
    /// </summary>
    private ArrayList mShopPropList;

    /// <summary>
    /// Non-null while a batch-buy request is pending; batchBuyDaoJuAction returns early in that
    /// case.
    /// </summary>
    private AppServiceBatchBuyShopItemRequest batchBuyReq;

    /// <summary>
    /// Non-null while an enter-rally request is pending; enterRallyAction returns early in that
    /// case.
    /// </summary>
    private AppServiceGetEnterRallyRequest enterRallyReq;

    /// <summary>
    /// Pending purchases, one SendServerBatchBuyPropListItemModel per pk with an accumulated
    /// buy_num; null means nothing was chosen, so a successful entry starts the game directly.
    /// </summary>
    private ArrayList chooseToBuyList;

    private int chooseToBuyNum;

    /// <summary>
    /// Running gold total of the chosen items, added to one price per accepted tap and reset only
    /// in close.
    /// </summary>
    private int choosePropNeedGolds;

    /// <summary>
    /// Running gem total of the chosen items, kept the same way as choosePropNeedGolds.
    /// </summary>
    private int choosePropNeddGems;

    //
    // Enter Rally Race to load Rally detail info.
    //
    private void enterRallyAction()
    {
        // A pending request makes further taps do nothing until a handler or startGame clears the
        // field.
        if(this.enterRallyReq != null)
        {
            return;
        }
        
        if(UIController)
        {
			// The checking UI stays up while the request runs; both callbacks hide it first.
			UIController.showCheckingUI(string.Empty, 0x01, 0x02, null, string.Empty);
        }
        
        this.enterRallyReq = new AppServiceGetEnterRallyRequest();
		// With no group model, groupId is left unset and the request is still sent.
		if(this.curRallyGroupItemModel != null)
		{
			this.enterRallyReq.groupId = this.curRallyGroupItemModel.id;
		}
		else
		{
        	Debug.LogWarning("rallyRecordListPanel curRallyGroupItemModel is null");
		}
		
		// An empty car pk is sent when the user has no current CarModel.
		CarModel curCarModel = AppUserDataManager.curUserDataInfo().curCarModel as CarModel;
		string curUserCarPk = string.Empty;
		if(curCarModel != null)
		{
			curUserCarPk = curCarModel.pk;
		}
		this.enterRallyReq.carPk = curUserCarPk;
        new AppActions.GetEnterRally(this)
        {
            request = this.enterRallyReq,
            successCallBackFunc = new MyControllerAction.SuccessCallBack(this.loadRallyDetailActionSuccess),
            failCallBackFunc = new MyControllerAction.FailCallBack(this.loadRallyDetailActionFail)
        }.run();
    }
	
	private void loadRallyDetailActionSuccess(MyControllerAction action)
	{
        if(UIController)
        {
            UIController.hideCheckingUI();
        }
		
		var resp = action.resultObj as AppServiceGetEnterRallyRespone;
		Debug.Log("loadRallyDetailActionuccess :" + resp.toJsonString());
		
		
		// The game mode is set to Race before the response is checked, so it stays set even when
		// an error action follows.
		GameInfo.curGameModeType = GameInfo.GameModeType.Race;
		
		// A non-empty action means the server refused entry; "no_tili" gets a dialog whose button
		// raises onEnterRallyNoTiliEvent, and any other action shows the server message or the
		// localized fallback.
		if(resp.action != null && resp.action != string.Empty)
		{
			if(resp.action == "no_tili")
			{
                this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.onRetryActionWhenLoadRallyDetailActionNoTili);
                if (this.UIController)
            	{
                	this.UIController.showCheckingUI(resp.msg, 0x03, 0x01, new string[] { "Ok" }, "no_tili");
				}
			}
			else
			{
                this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.onRetryActionWhenLoadRallyDetailActionError);
                if (this.UIController)
            	{
					string msgStr;
					if(resp.msg != null)
					{
						if(resp.msg != string.Empty)
						{
							msgStr = resp.msg;
						}
						else
						{
							Debug.LogWarning("Enter Rally other action msg!!!");
							msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
						}
					}
					else
					{
						Debug.LogWarning("Enter Rally other action msg!!!");
						msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
					}
		
	            	this.UIController.showCheckingUI(msgStr, 0x03, 0x01, new string[] { "Ok" }, string.Empty);
				}
			}
			
			// Clearing both guards lets the player tap to enter again.
			this.enterRallyReq = null;
			this.batchBuyReq = null;
			return;
		}
		
		// The rally detail is stored before any purchase or game start; a response without info is
		// treated like a refused entry.
		if(resp.info != null)
		{
			AppGameDataManager.setRallyDetail(resp.info);
		}
		else
		{
			Debug.LogError("enterRallyAction resp.info is null");
			
            this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.onRetryActionWhenLoadRallyDetailActionError);
            if (this.UIController)
        	{
            	this.UIController.showCheckingUI("enterRallyAction resp.info is null", 0x03, 0x01, new string[] { "Ok" }, string.Empty);
			}
	                
	        this.enterRallyReq = null;
			this.batchBuyReq = null;
			
			return ;
		}
		
		// mainController.setUserInfo is called only when the response carries user info.
		if(resp.userInfo != null)
		{
			if(mainController != null)
			{
				mainController.setUserInfo();
			}
		}
		
		// Chosen items are bought first, and batchBuyDaoJuActionSuccess then calls startGame; with
		// nothing chosen the race starts at once.
		if(this.chooseToBuyList != null)
		{
			batchBuyDaoJuAction(this.chooseToBuyList);
		}
		else
		{
			startGame();
		}
	}
	
	private void loadRallyDetailActionFail(MyControllerAction action)
	{
		AppServiceGetEnterRallyRespone resp = action.resultObj as AppServiceGetEnterRallyRespone;
		Debug.Log("loadRallyDetailActionFail:" + resp._msg);
		
		if(UIController)
        {
            UIController.hideCheckingUI();
        }
		
		// An expired login sends the dialog button to mainController.backToLaunchToCheckUser;
		// other failures only close the dialog.
		if(resp.action != null && resp.action != string.Empty && resp.action == "loginExpired")
		{
            this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(mainController.backToLaunchToCheckUser);
		}
		else
		{
            this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.onRetryActionWhenLoadRallyDetailActionError);
		}
		
        if (this.UIController)
    	{
			string msgStr;
			// A null message fails the second test, so both null and empty messages fall back to
			// the localized error text.
			if(resp._msg != string.Empty && resp._msg != null)
			{
				msgStr = resp._msg;
			}
			else
			{
				Debug.LogWarning("Enter Rally Fail msg!!!");
				msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			
            this.UIController.showCheckingUI(msgStr, 0x03, 0x01, new string[] { "Ok" }, string.Empty);
		}
		
		this.enterRallyReq = null;
		this.batchBuyReq = null;
	}
	
	private void onRetryActionWhenLoadRallyDetailActionError()
	{
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
	}
	
	/// <summary>
	/// Besides hiding the dialog, raises onEnterRallyNoTiliEvent for whichever owner subscribed.
	/// </summary>
	private void onRetryActionWhenLoadRallyDetailActionNoTili()
	{
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
		
		if(this.onEnterRallyNoTiliEvent != null)
		{
			this.onEnterRallyNoTiliEvent();
		}
	}
	
	private void onExitActionWhenLoadRallyDetailActionError()
	{
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
	}
	
	//
	// Load User Rally item list in mobile.
	//
	
    private void loadRallyItemList()
    {
        // If the user's rally item list is already cached, the views are built at once; otherwise
        // it is fetched first and the views are built in the success callback.
        ArrayList userItemList = AppUserDataManager.curUserRallyItemList().getList();
        
        if(userItemList != null)
        {
            this.initPropItemList();
        }
        else
        {
			if(UIController)
	        {
	            UIController.showCheckingUI(string.Empty, 0x01, 0x02, null, string.Empty);
	        }
	        
	        var req = new AppServiceGetRallyItemListRequest();
	        new AppActions.GetRallyItemList(this)
	        {
	            request = req,
	            successCallBackFunc = new MyControllerAction.SuccessCallBack(this.getRallyItemListActionSuccess),
	            failCallBackFunc = new MyControllerAction.FailCallBack(this.getRallyItemListActionFail)
	        }.run();
        }
        
        
    }
	
	private void getRallyItemListActionSuccess(MyControllerAction action)
	{
		Debug.Log("getRallyItemListActionSuccess");
        if(UIController)
        {
            UIController.hideCheckingUI();
        }
        
        var resp = action.resultObj as AppServiceGetRallyItemListRespone;
        
        // The response list is only logged; initPropItemList reads owned items through
        // AppUserDataManager, not from this response.
        ArrayList userPropList = resp.list;
        if(userPropList != null)
        {
            Debug.LogWarning("user has propItemList!!!");
        }
        else
        {
            Debug.LogWarning("load user propItemList is null!!!");
        }
        
        this.initPropItemList();
	}

    private void getRallyItemListActionFail(MyControllerAction action)
    {
		Debug.Log("getRallyItemListActionFail");
        if(UIController)
        {
            UIController.hideCheckingUI();
        }

        var resp = action.resultObj as AppServiceGetRallyItemListRespone;

        this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.onRetryActionWhenLoadRallyItemListError);

        if (this.UIController)
        {
            string msgStr;
            if(resp._msg != string.Empty && resp._msg != null)
            {
                msgStr = resp._msg;
            }
            else
            {
                Debug.LogWarning("Load Rally Item List Fail msg!!!");
                msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
            }
            
            this.UIController.showCheckingUI(msgStr, 0x03, 0x01, new string[] { "Ok" }, string.Empty);
        }
    }
    
    private void onRetryActionWhenLoadRallyItemListError()
    {
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
    }
    
    private void onExitActionWhenLoadRallyItemListError()
    {
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
    }
	
	//
	// batch Buy DaoJu item in mobile.
	//
	
	private void batchBuyDaoJuAction(ArrayList buyPropList)
	{
        // A second call while a purchase is pending is ignored.
        if(this.batchBuyReq != null)
        {
            Debug.LogWarning("batchBuyDaoJuAction is running!!!");
            return;
        }
        
        if(UIController)
        {
        	UIController.showCheckingUI(string.Empty, 0x01, 0x02, null, string.Empty);
		}
        
        this.batchBuyReq = new AppServiceBatchBuyShopItemRequest();
		// The pending list is sent as is: every entry with its pk, num, gold, gem and buy_num.
		this.batchBuyReq.buy_info.list = buyPropList;
        new AppActions.BatchBuyShopItem(this)
        {
            request = this.batchBuyReq,
            successCallBackFunc = new MyControllerAction.SuccessCallBack(this.batchBuyDaoJuActionSuccess),
            failCallBackFunc = new MyControllerAction.FailCallBack(this.batchBuyDaoJuActionFail)
        }.run();

	}
	
	private void batchBuyDaoJuActionSuccess(MyControllerAction action)
	{
        if(UIController)
        {
            UIController.hideCheckingUI();
        }
		
		var resp = action.resultObj as AppServiceBatchBuyShopItemRespone;
		Debug.Log("batchBuyDaoJuActionSuccess :" + resp.toJsonString());
		// A non-empty action means the purchase was refused: "no_gold" and "no_gem" raise their
		// events when the dialog button is pressed, other actions show a message. Clearing both
		// guards means a retry repeats the enter request before buying again.
		if(resp.action != null && resp.action != string.Empty)
		{
			if(resp.action == "no_gold")
			{
		        if (this.UIController)
				{
	                this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.onExitActionWhenBatchBuyDaoJuActionNoGoldError);
	                this.UIController.showCheckingUI(resp.msg, 0x03, 0x01, new string[] { "Ok" }, "no_gold");
				}
			}
			else if(resp.action == "no_gem")
			{
		        if (this.UIController)
				{
					this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.onRetryActionWhenBatchBuyDaoJuActionNoGemError);
					this.UIController.showCheckingUI(resp.msg, 0x03, 0x01, new string[] { "Ok" }, "no_gem");
				}
			}
			else
			{
                if (this.UIController)
            	{
                	this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.onRetryActionWhenBatchBuyDaoJuActionError);
					string msgStr;
					if(resp.msg != null)
					{
						if(resp.msg != string.Empty)
						{
							msgStr = resp.msg;
						}
						else
						{
							Debug.LogWarning("batch Buy DaoJu other action msg!!!");
							msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
						}
					}
					else
					{
						Debug.LogWarning("batch Buy DaoJu other action msg!!!");
						msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
					}
		
	            	this.UIController.showCheckingUI(msgStr, 0x03, 0x01, new string[] { "Ok" }, string.Empty);
				}
			}
			this.enterRallyReq = null;
			this.batchBuyReq = null;
		}
		else
		{
			// onBuyRallyDaoJuSuccessEvent is raised before the game starts.
			if(this.onBuyRallyDaoJuSuccessEvent != null)
			{
				this.onBuyRallyDaoJuSuccessEvent();
			}
			
        	startGame();
		}
	}

    /// <summary>
    /// Unlike the other failure handlers, the retry handler and dialog are only set when
    /// UIController exists.
    /// </summary>
    private void batchBuyDaoJuActionFail(MyControllerAction action)
    {
		var resp = action.resultObj as AppServiceBatchBuyShopItemRespone;
		Debug.Log("batchBuyDaoJuActionFail:" + resp._msg);
		
		if(UIController)
        {
            UIController.hideCheckingUI();

	        this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.onRetryActionWhenBatchBuyDaoJuActionError);
	
			string msgStr;
			if(resp._msg != string.Empty && resp._msg != null)
			{
				msgStr = resp._msg;
			}
			else
			{
				Debug.LogWarning("batch Buy DaoJu Fail msg!!!");
				msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			
	        this.UIController.showCheckingUI(msgStr, 0x03, 0x01, new string[] { "Ok" }, string.Empty);
		}
		
		this.enterRallyReq = null;
		this.batchBuyReq = null;
    }
    
    private void onRetryActionWhenBatchBuyDaoJuActionError()
    {
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
    }
    
    private void onRetryActionWhenBatchBuyDaoJuActionNoGemError()
    {
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
        
        if(this.onBuyRallyDaoJuNoGemEvent != null)
        {
            this.onBuyRallyDaoJuNoGemEvent();
        }
    }

    private void onExitActionWhenBatchBuyDaoJuActionNoGoldError()
    {
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
        
        if(this.onBuyRallyDaoJuNoGoldEvent != null)
        {
            this.onBuyRallyDaoJuNoGoldEvent();
        }
    }
	
	
	//
	// Load Shop Prop item in mobile.
	//
	
    public void loadShopPropList()
    {
        // The network request is skipped when the shop list is cached; activation happens only on
        // the request path, since initRallyBeginRacePanel has already activated the panel.
        if (this.mShopPropList != null)
        {
            this.loadRallyItemList();
            return;
        }
        
        if(UIController)
        {
			UIController.showCheckingUI(string.Empty, 0x01, 0x02, null, string.Empty);
        }
        
        this.gameObject.SetActive(true);
        new AppActions.GetShopPropList(this)
        {
            successCallBackFunc = new MyControllerAction.SuccessCallBack(this.loadShopPropListActionSuccess),
            failCallBackFunc = new MyControllerAction.FailCallBack(this.loadShopPropListActionFail)
        }.run();
    }

    private void loadShopPropListActionSuccess(MyControllerAction action)
    {
        Debug.Log("loadShopPropListActionSuccess");
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
        
        var resp = action.resultObj as AppServiceGetShopPropListRespone;

        // A null list leaves the cache empty, so no item views are built and the next call
        // requests the list again.
        if(resp.list != null)
        {
            this.mShopPropList = resp.list;
            this.loadRallyItemList();
        }
        else
        {
            Debug.LogWarning("getshopPropList action list is null, so no display buy prop item list !!!");
        }
    }

    private void loadShopPropListActionFail(MyControllerAction action)
    {
		Debug.Log("loadShopPropListActionFail");
        if(UIController)
        {
            UIController.hideCheckingUI();
        }

        var resp = action.resultObj as AppServiceGetShopPropListRespone;

        this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.onRetryActionWhenLoadShopPropListActionError);

        if (this.UIController)
        {
			string msgStr;
			if(resp._msg != string.Empty && resp._msg != null)
			{
				msgStr = resp._msg;
			}
			else
			{
				Debug.LogWarning("load Shop Prop List Fail msg!!!");
				msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			
            this.UIController.showCheckingUI(msgStr, 0x03, 0x01, new string[] { "Ok" }, string.Empty);
		}
    }
    
    private void onRetryActionWhenLoadShopPropListActionError()
    {
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
    }
    
    private void onExitActionWhenLoadShopPropListActiontError()
    {
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
    }

    public void hidePanel()
    {
        this.gameObject.SetActive(false);
    }

	private void startGame()
	{
		// The request guards are cleared only when mainController exists and startGame has been
		// handed off.
		if(mainController != null)
		{
			mainController.startGame();
			
			this.enterRallyReq = null;
			this.batchBuyReq = null;
		}
	}
	
	private int initRallyBeginRaceToCheckCar()
	{
		// Returns -1 with no group model, 0 when the level is outside the group's bounds, 1 when
		// the user owns none of the required cars, and 2 when entry is allowed. A bound of 0 or
		// less is ignored. Example: userLevelMin 10, userLevelMax 0 and level 8 give 0; level 12
		// with an empty needCarPkList gives 2.
		int retVal = -1;
		
		if(this.curRallyGroupItemModel == null)
		{
			Debug.LogWarning("curRallyGroupItemModel is null!!!");
			retVal = -1;
			return retVal;
		}
		
		int curUserLevel = AppUserDataManager.curUserDataInfo().userModel.level;
		
		//check rally Group user level limit
		//user level check.
		if(this.curRallyGroupItemModel.userLevelMin > 0 && curUserLevel < this.curRallyGroupItemModel.userLevelMin)
		{
			retVal = 0;
		}
		
		//user level check.
		if(this.curRallyGroupItemModel.userLevelMax > 0 && curUserLevel > this.curRallyGroupItemModel.userLevelMax)
		{
			retVal = 0;
		}
		
		// retVal is still -1 here unless a level bound failed, so the car check runs only after
		// the level checks pass.
		if(retVal != 0)
		{
			//can needCarList check
			if(this.curRallyGroupItemModel.needCarPkList == null || this.curRallyGroupItemModel.needCarPkList.Count == 0)
			{
        		Debug.LogWarning("curRallyGroupItemModel all car can in!!!");
				retVal = 2;
				return retVal;
			}
			
			bool isInNeedCarList = this.loadRallyGroupListFinishToCheckIsInNeedCarList(this.curRallyGroupItemModel.needCarPkList);
			if(isInNeedCarList)
			{
				retVal = 2;
			}
			else
			{
				retVal = 1;
			}
		}
		
		return retVal;
	}
	
	private bool loadRallyGroupListFinishToCheckIsInNeedCarList(ArrayList needCarList)
	{
		// True if any car in the user's whole car list, not just the current car, has a pk in
		// needCarList; a null or empty needCarList allows every car.
		bool retVal = false;
		
		if(needCarList == null || needCarList.Count == 0)
		{
			retVal = true;
			Debug.LogWarning("needCarList is null in this group, the group all car can in...");
			return retVal;
		}
		
		ArrayList curUserCarList = AppUserDataManager.curUserCarList().getList();
		
		// retVal is reset for each owned car; the inner loop stops on a match and the outer loop
		// stops once one is found. Example: owned pks [A, B] and needed [C, B] give no match for A
		// and a match for B, so the result is true.
		foreach(CarModel carModel in curUserCarList)
		{
			retVal = false;
			
			foreach(string mNeedCarPk in needCarList)
			{
				if(carModel.pk == mNeedCarPk)
				{
					retVal = true;
					break;
				}
			}
			
			if(retVal)
			{
				break;
			}
		}
		
		return retVal;
	}
    
	//
	// Init this panel message.
	//
    public void initRallyBeginRacePanel()
    {
		// Every result other than 2 closes the panel first, which also drops pending choices;
		// codes 0 and 1 then show a localized tip, and the rest only log.
		CarModel curCarModel = AppUserDataManager.curUserDataInfo().curCarModel as CarModel;

		int checkCarResultVal = this.initRallyBeginRaceToCheckCar();
		if(checkCarResultVal == 0)
		{
			this.close();

            string resultTip = XMLTools.ReadItemText("MenuSceneStr/canNotInThisRallyGroupNoMatchLevelTip");
            string resultTitTip = XMLTools.ReadItemText("MenuSceneStr/canNotInThisRallyGroupNoMatchLevelTitTip");
            this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.UIController.hideCheckingUI);
            this.UIController.showCheckingUI(resultTip, 0x03, 0x01, new string[] { "Ok" }, resultTitTip);

			return;
		}
		else if(checkCarResultVal == 1)
		{
			this.close();
			
            string resultTip = XMLTools.ReadItemText("MenuSceneStr/canNotInThisRallyGroupNotMatchCarTip");
            string resultTitTip = XMLTools.ReadItemText("MenuSceneStr/canNotInThisRallyGroupNotMatchCarTitTip");
            this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.UIController.hideCheckingUI);
            this.UIController.showCheckingUI(resultTip, 0x03, 0x01, new string[] { "Ok" }, resultTitTip);
	
			return;
		}
		else if(checkCarResultVal == -1)
		{
			this.close();
			
			Debug.LogError("curRallyGroupItemModel is null!!!");
			return ;
		}
		else if(checkCarResultVal != 2)
		{
			this.close();

			Debug.LogError("curRallyGroupItemModel is null!!!");
			return ;
		}
		
		// The car info view gets the current car and the copilot properties looked up by that
		// car's id and pk.
		this.carInfoCtrl.vModel = curCarModel;
		this.carInfoCtrl.cPModel = AppUserDataManager.curUserCopilotList().
			getCopilotPropertyByCarPk(curCarModel.id , curCarModel.pk);

        // The panel is activated before the car view is refreshed and the prop lists load.
        this.gameObject.SetActive(true);
		this.carInfoCtrl.fixItemView();
		
		this.loadShopPropList();
    }
    
    private void initPropItemList()
    {
        // Returns the previous items hidden to this panel, builds the pool on first use, shows the
        // new items, then lets the UIGrid lay them out.
        removeItems();
        
        // The pool holds eight items, so at most eight shop props are shown.
        this.spwan(0x08, "UI/UI_Menu_RallyDaojuItem");
        
        this.addListItems();
		
		if(this.itemListGrid.GetComponent<UIGrid>() != null)
        {
            this.itemListGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    private void removeItems()
    {
        if (this.displayItemsList != null)
        {
            // Relies on itemsCount still matching the list built by the last addListItems.
            for (int i = 0; i < this.itemsCount; i++)
            {
                (this.displayItemsList[i] as GameObject).transform.parent = this.gameObject.transform;
				(this.displayItemsList[i] as GameObject).SetActive(false);
            }

            this.displayItemsList = null;
        }
    }

    private void addListItems()
    {
        if (this.mShopPropList == null)
        {
            Debug.LogWarning("getshopPropList list is null!!!");
            return;
        }
        
        ArrayList userItemList = AppUserDataManager.curUserRallyItemList().getList();

        int index = 0;
        ArrayList curItems = new ArrayList();
        
        // Example: 5 shop props and 8 pooled items give 5; 12 shop props give 8, and the rest are
        // not shown.
        if (this.mShopPropList.Count < this.spwanItemsList.Count)
        {
            this.itemsCount = this.mShopPropList.Count;
        }
        else
        {
            this.itemsCount = this.spwanItemsList.Count; 
        }
        
        // index and i advance together, so shop prop i is shown in pooled item i.
        for (int i = 0; i < this.itemsCount; i++)
        {
            (spwanItemsList[index] as GameObject).transform.parent = this.itemListGrid;
            (this.spwanItemsList[index] as GameObject).transform.localScale = new Vector3(1f, 1f, 1f);
			(this.spwanItemsList[index] as GameObject).transform.localPosition = Vector3.zero;
            (this.spwanItemsList[index] as GameObject).SetActive(true);
			
            ShopItemListModel sModel = mShopPropList[i] as ShopItemListModel;
            UserPropListItemModel model = null;

            // The owned model is looked up only when the user's item list is loaded; a null model
            // shows as zero owned.
            if (userItemList != null)
            {
                model = AppUserDataManager.curUserRallyItemList().getItemByPk(sModel.pk);

            }
            else
            {
                model = null;
            }

            this.pushListContent(model, sModel, (this.spwanItemsList[index] as GameObject).GetComponent<MyMenuRallyBeginRaceDaoJu>());
            
            curItems.Add(this.spwanItemsList[index] as GameObject);
            index++;
        }
        
        this.displayItemsList = curItems;
        Debug.Log("display last item index : " + this.displayItemsList.Count);
    }
    
    private void pushListContent(UserPropListItemModel model , ShopItemListModel sModel, MyMenuRallyBeginRaceDaoJu itemC)
    {
        // Clicks reach rallyItemListItemClickAction through SendMessage on this GameObject, which
        // is how that private handler is called.
        itemC.target = this.gameObject;
        itemC.functionName = "rallyItemListItemClickAction";

		itemC.shopItemListModel = sModel;
		itemC.itemListModel = model;
		
		itemC.fixItemView();
    }

    private bool checkIsEnoughPrice(ShopItemListModel buyModel)
    {
        // Tests whether one more unit fits within the user's gold and gems on top of the running
        // totals, and adds its cost to the totals when it does. Callers that reject the tap later
        // must subtract the cost again. Example: gold 100, total 80, price 30 gives 110 > 100, so
        // it returns false and leaves the totals unchanged.
        int userMoney = AppUserDataManager.curUserDataInfo().userModel.gold;
        int userGem = AppUserDataManager.curUserDataInfo().userModel.gem;

        if (this.choosePropNeedGolds + buyModel.price > userMoney || this.choosePropNeddGems + buyModel.gem > userGem)
        {
            return false;
        }

        this.choosePropNeedGolds += buyModel.price;
        this.choosePropNeddGems += buyModel.gem;
        return true;
    }

    private int getChooseToBuyListItemNum(string propPk)
    {
        // Returns the pending buy_num for a pk, or 0 when nothing for it is queued.
        int retNum = 0;
        if(this.chooseToBuyList == null || this.chooseToBuyList.Count == 0)
        {
            return retNum;
        }

        foreach(SendServerBatchBuyPropListItemModel model in this.chooseToBuyList)
        {
            if(model.pk == propPk)
            {
                retNum = model.buy_num;
                break;
            }
        }

        return retNum;
    }
    
    private void addChooseToBuyPropToList(ShopItemListModel model , int buyNum)
    {
        // Merges by pk: an existing entry has buy_num increased and its num, gold and gem
        // refreshed from the shop model; otherwise a new entry is added. gold and gem are sent as
        // strings of the shop price and gem.
        if (model == null)
        {
            Debug.LogError("addToBuyPropToList para model is null!!!");
            return;
        }

        if(this.chooseToBuyList == null)
        {
            this.chooseToBuyList = new ArrayList();
        }
        
        if(this.chooseToBuyList.Count == 0)
        {
            SendServerBatchBuyPropListItemModel newBuyModel = new SendServerBatchBuyPropListItemModel();
            
            newBuyModel.pk = model.pk;
            newBuyModel.num = model.num;
            
            newBuyModel.gold = model.price.ToString();
            newBuyModel.gem = model.gem.ToString();
            
            newBuyModel.buy_num = buyNum;
            
            this.chooseToBuyList.Add(newBuyModel);
            return;
        }

        bool isContainNewProp = false;
        foreach(SendServerBatchBuyPropListItemModel buyModel in this.chooseToBuyList)
        {
            if(buyModel.pk == model.pk)
            {
                buyModel.pk = model.pk;
                buyModel.num = model.num;

                buyModel.gold = model.price.ToString();
                buyModel.gem = model.gem.ToString();

                buyModel.buy_num += buyNum;
                
                isContainNewProp = true;
                break;
            }
        }
        
        if(isContainNewProp)
        {
            Debug.LogWarning("toBuyPropToList is update buy num!!!");
            return;
        }
        
        SendServerBatchBuyPropListItemModel newBuyModel2 = new SendServerBatchBuyPropListItemModel();
        
        newBuyModel2.pk = model.pk;
        newBuyModel2.num = model.num;
        
        newBuyModel2.gold = model.price.ToString();
        newBuyModel2.gem = model.gem.ToString();
        
        newBuyModel2.buy_num = buyNum;
        
        this.chooseToBuyList.Add(newBuyModel2);
    }

    /// <summary>
    /// Flow for one tap: check that the cost fits, check the 99 cap for owned items, queue one
    /// unit, update the shown count and play a sound.
    /// </summary>
    private void rallyItemListItemClickAction(GameObject obj)
    {
        Debug.Log(obj.name + "rally item list item on click!!!");

        MyMenuRallyBeginRaceDaoJu ItemModel = obj.GetComponent<MyMenuRallyBeginRaceDaoJu>();
		ShopItemListModel sModel = ItemModel.shopItemListModel  as ShopItemListModel;
		UserPropListItemModel model = ItemModel.itemListModel  as UserPropListItemModel;
        
        if (sModel != null)
        {
            if (this.checkIsEnoughPrice(sModel) == true)
            {
				if(model != null)
				{
					// Refuses when owned + 1 > 99 or owned + pending >= 99, for example 97 owned
					// and 2 pending gives 99. The cost checkIsEnoughPrice just added is subtracted
					// again.
					if(model.num + 1 > 99 || model.num + getChooseToBuyListItemNum(model.pk) >= 99)
					{
			            string resultTip = XMLTools.ReadItemText("MenuSceneStr/batchBuyPropOverTopCount");
			            this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.cancelClose);
			            this.UIController.showCheckingUI(resultTip, 0x03, 0x01, new string[] { "Ok" }, string.Empty);
						this.choosePropNeedGolds -= sModel.price;
						this.choosePropNeddGems -= sModel.gem;
						return;
					}
				}
				
                // Each tap queues exactly one unit.
                this.chooseToBuyNum = 1;
                this.addChooseToBuyPropToList(sModel, this.chooseToBuyNum);

                ItemModel.updateUserDaoJuOwnNum(this.chooseToBuyNum);

				MySound.mySound.playActionMusic(0x01);
            }
            else
            {
                // The totals are unchanged here, because checkIsEnoughPrice returned false before
                // adding to them.
                string resultTip = XMLTools.ReadItemText("MenuSceneStr/batchBuyPropNoGoldOrGem");
                this.UIController.retryCheckingBtnActionEvent = new MyTools.btnActionDelegate(this.cancelClose);
                this.UIController.showCheckingUI(resultTip, 0x03, 0x01, new string[] { "Ok" }, string.Empty);
            }
        }
        else
        {
            Debug.LogWarning("rallyItemListItemClick no model");
        }

        this.chooseToBuyNum = 0;
	}

    private void spwan(int count, string prefabName)
    {
        if (this._isSpwaned)
        {
            return;
        }

        for (int i = 0; i < count; i++)
        {
            // Each copy is loaded from Resources, parented to this panel and hidden. It takes the
            // panel's layer, and so do its direct children, since iterating a Transform only
            // visits immediate children.
            GameObject obj = Instantiate(Resources.Load(prefabName)) as GameObject;
            obj.name = "spwanItem_" + i;
            obj.transform.parent = this.gameObject.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.SetActive(false);
            obj.layer = this.gameObject.layer;
            foreach (Transform trans in obj.transform)
            {
                trans.gameObject.layer = obj.layer;
            }

            this.spwanItemsList.Add(obj);
        }

        this._isSpwaned = true;
    }
	
	private void goRallyBtnOnClick(GameObject obj)
	{
		// Passes the clicked button's world position to DynamicEndPos, when a DynamicPathCtrl
		// exists, before sending the enter request.
		if(this.mainController.DynamicPathCtrl != null)
		{
			this.mainController.DynamicPathCtrl.DynamicEndPos = obj.transform.position;
		}
		
		this.enterRallyAction();
	}
	
	private void close()
	{
        // Drops pending choices, cost totals and request guards; the cached shop list and the
        // spawned pool are kept.
        BaseStackSequences_Controller.DoCloseObjectStatic(false);
        this.gameObject.SetActive(false);

        this.chooseToBuyList = null;
        this.chooseToBuyNum = 0;
        this.choosePropNeedGolds = 0;
        this.choosePropNeddGems = 0;
        this.enterRallyReq = null;
        this.batchBuyReq = null;
    }
    
    private void cancelClose()
    {
        // Only hides the dialog, so pending choices and totals stay.
        if(this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
    }
    
    private void cancelBtnOnClick(GameObject obj)
    {
        this.close();
    }
}
