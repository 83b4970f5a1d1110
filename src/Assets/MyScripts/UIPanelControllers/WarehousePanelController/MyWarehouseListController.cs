/*
 * Shows the player's warehouse parts by reusing a pool of 20 item objects that slide in from the
 * side, and sends a build-car request when a combination is chosen. initMyWareHouseList measures
 * the rows that fit, fills pooled rows from the list, lays them out at x = mItemsXPos and tweens
 * them to x = 0; BuyShopCopilotItemItemFinish2Do then unlocks dragging and clicks. IBuildMyCar
 * shows a waiting overlay and runs the request; on success a non-empty action shows the server
 * message, otherwise the user info and car list are updated and the warehouse is reloaded.
 */
using UnityEngine;
using System.Collections;


public class MyWarehouseListController : MonoBehaviour
{
	public UIController UIController;

	public GameObject MainGrid;
	public GameObject MainPanel;
	public GameObject bottomGap;
	public GameObject ItemPrefabeObject;

	[HideInInspector]
	public GameObject ItemClickSendMessageObject;
	public string ItemClickSendMessageFunction;


	public WareHouseMessageCenter WareHouseMessageCenter;
	public MyWarehouseDialog MyWarehouseDialog_View;
	public MyWarehouseDialog MyWarehouseDialog_Combination;

	/// <summary>
	/// Pool objects currently shown, in data order; null before the first fill and after
	/// removeItems.
	/// </summary>
	private ArrayList displayItemsList;
	private ArrayList dataList;


	private int _pTopDisplayItemIndex;
	/// <summary>
	/// End index of the rows tweened by moveItems; the finish callback waits for that row.
	/// </summary>
	private int _endDisplayItemIndex;
	/// <summary>
	/// Filled row count, capped at the pool size; the loops in removeItems, setItemsClick and
	/// positItems use it.
	/// </summary>
	private int itemsCount;
	/// <summary>
	/// Guards spwan so the pool is built once per component.
	/// </summary>
	private bool _isSpwaned;
	/// <summary>
	/// Clip range and panel position captured at init, restored by resetPosition to undo scrolling.
	/// </summary>
	private Vector4 _mClipRange;
	private Vector3 _mLocalPos;
	/// <summary>
	/// Visible row count: clip height over mItemHeight, rounded, e.g. 560 / 140 = 4.
	/// </summary>
	private int mDisplayItemsCount;
	/// <summary>
	/// Last part model passed to OnMyWareHouseDialogCombinationClick.
	/// </summary>
	private MyCarPartShopModel _Model;

	public float mItemsXPos = 530;
	public float mItemHeight = 140;
	public float mItemGap = 30;
	public float mItemMoveSpeed = 0.6f;



	/// <summary>
	/// Inactive item objects made by spwan and reused by every fill.
	/// </summary>
	private ArrayList spwanItemsList = new ArrayList();

	public  void initMyWareHouseList (object list)
	{
		ArrayList mlist = (ArrayList)list;
		this.UIController.hideCheckingUI ();

		// The null check comes before the panel reset, so a null list only clears rows and leaves
		// scroll and clip unchanged.
		if (list == null) {
			removeItems ();
			return;
		}
		this.MainPanel.GetComponent<UIDraggablePanel> ().ResetPosition ();
		this.gameObject.GetComponent<MyPanelController> ().initClipPanel ();
		_mClipRange = MainPanel.GetComponent<UIPanel> ().clipRange;
		_mLocalPos = MainPanel.transform.localPosition;



		float panelH = _mClipRange.w;
		mDisplayItemsCount = Mathf.RoundToInt (panelH / mItemHeight);


		dataList = mlist;
		// Creates the pool on the first call only, so at most 20 parts are shown.
		spwan (20, ItemPrefabeObject);
		// Rows from a previous fill return to the pool and the scroll is undone before refilling.
		if (displayItemsList != null) {
			removeItems ();
			resetPosition ();

		}
		addShopListItems (dataList);
		positItems (mItemsXPos);
		// Dragging and clicks stay off until the slide-in finishes.
		this.MainPanel.GetComponent<UIDraggablePanel> ().enabled = false;
		setItemsClick (false);
		// Has to match the clamped end index in moveItems, because the finish callback compares
		// against that row.
		_endDisplayItemIndex = 0 + mDisplayItemsCount;
		// Slides rows 0 to mDisplayItemsCount to x = 0 after 0.5 s, staggered by 0.05 s each.
		moveItems (0, 0.5f, 0, "BuyShopCopilotItemItemFinish2Do");
	}


	public  void OnMyWareHouseDialogCombinationClick (object vObject)
	{
		Debug.LogError ("[MyWarehouseListController][OnMyWareHouseDialogCombinationClick] is Click");
		_Model = new MyCarPartShopModel ();
		_Model = null;
		// Only the cast argument is kept; its id goes out as a string together with its carPk.
		_Model = (MyCarPartShopModel)vObject;
		IBuildMyCar (_Model.id.ToString (), _Model.carPk);

	}
	//*************戰車相關******************//
	public void IBuildMyCar (string id, string CarPk)
	{
		// Waiting overlay with no buttons until a callback hides it.
		this.UIController.showCheckingUI ("", UIController.CheckingBtnMode.none, UIController.CheckingDateMode.dataWait, null, "");

		AppActions.SendBuildMyCar action = new AppActions.SendBuildMyCar (this);
		AppServiceBuildMyCarRequest request = new AppServiceBuildMyCarRequest ();
		request.id = id; 
		request.carPk = CarPk;

		request.userId = AppUserDataManager.curUserId;
		// Callbacks are attached below before run starts the request.
		action.reques = request;


		action.successCallBackFunc = NetworkRequestsSuccess;
		action.failCallBackFunc = NetworkRequestsFail;
		action.run ();
	}

	void NetworkRequestsSuccess (MyControllerAction action)
	{
		AppServiceBuildMyCarRespone result = action.resultObj as AppServiceBuildMyCarRespone;
		BuyShopCopilotItem mBuyShopCopilotItem = new BuyShopCopilotItem ();
		this.UIController.hideCheckingUI ();

		// A non-empty action field routes to an alert showing result.msg with one Ok button, whose
		// retry handler only hides it.
		if (result.action != null && result.action != string.Empty) {
			this.UIController.retryCheckingBtnActionEvent = onRetryActionNoGold;   
			this.UIController.showCheckingUI(result.msg, UIController.CheckingBtnMode.alert, UIController.CheckingDateMode.buttonWait, new string[1] { "Ok" });   
			
		} else {
			Debug.Log ("[HttpService_BuildMyCar][NetworkRequestsSuccess]");
			this.UIController.hideCheckingUI ();
			this.UIController.mainController.setUserInfo ();
			// The returned car is wrapped in a one-element list for updateCarListByCarModelList;
			// with no car info only a warning is logged.
			if (result.carInfo != null) {
				ArrayList cList = new ArrayList ();
				cList.Add (result.carInfo);
				this.UIController.mainController.updateCarListByCarModelList (cList);
				Debug.Log (result.carInfo.toJsonString ());
			}else{
				Debug.LogWarning("combine car action finish no carinfo model");
			}
			
			
			// Reloads through the message center, which reissues the car-part list request.
			WareHouseMessageCenter.OnWareHouseButtonClick ();
			
		}
	}
	
	void NetworkRequestsFail (MyControllerAction action)
	{
		Debug.Log ("getRallyItemListActionFail");
		this.UIController.hideCheckingUI ();


		AppServiceBuildMyCarRespone netWorkResult = action.resultObj as AppServiceBuildMyCarRespone;
		// Retry and exit both only hide the alert that shows the response's _msg.
		this.UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		this.UIController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
		this.UIController.showCheckingUI (netWorkResult._msg, UIController.CheckingBtnMode.alert, UIController.CheckingDateMode.dataWait, null, "");
	}

	void onRetryActionWhenLoadRallyItemListError ()
	{
		this.UIController.hideCheckingUI ();
	}
	void onExitActionWhenLoadRallyItemListError ()
	{
		this.UIController.hideCheckingUI ();
		
	}
	void onRetryActionNoGold ()
	{
		this.UIController.hideCheckingUI ();		
	}
	private void addShopListItems (ArrayList content)
	{
		if (content == null) {
			Debug.Log ("list is null");
			return;
		}
		int spwanItemsList_i = 0;
		ArrayList tempDisplayItemsList = new ArrayList ();
		// Shown rows are the smaller of data size and pool size, e.g. 12 parts give 12 rows and 30
		// give 20.
		if (content.Count < spwanItemsList.Count) {
			itemsCount = content.Count;
		} else {
			itemsCount = spwanItemsList.Count;
		}
		for (int i = 0; i < itemsCount; i++) {
			(spwanItemsList [spwanItemsList_i] as GameObject).transform.parent = MainGrid.transform;			
			(spwanItemsList [spwanItemsList_i] as GameObject).transform.localScale = new Vector3 (1f, 1f, 1f);
			(spwanItemsList [spwanItemsList_i] as GameObject).SetActive (true);
			
				// Entries are cast with as, so a non-MyCarPartShopModel entry reaches
				// InitMyWareHouseItem as null.
				pushShopListContent (content [i] as MyCarPartShopModel, (spwanItemsList [spwanItemsList_i] as GameObject).GetComponent<MyWareHouseItem> ());
			
			tempDisplayItemsList.Add (spwanItemsList [spwanItemsList_i] as GameObject);
			spwanItemsList_i++;
		}
		displayItemsList = tempDisplayItemsList;
		Debug.Log ("display last item index : " + displayItemsList.Count);
	}
	private void pushShopListContent (MyCarPartShopModel model, MyWareHouseItem itemC)
	{
		object mmModel = model;
		itemC.InitMyWareHouseItem (mmModel);
	}
	private void BuyShopCopilotItemItemFinish2Do (UITweener obj)
	{
		GameObject item = obj.gameObject;
		// Same clamp as moveItems, so the check targets the last row that was really tweened.
		if(_endDisplayItemIndex >= displayItemsList.Count){
			_endDisplayItemIndex = displayItemsList.Count -1;
		}
		
		// Pool names are unique, so only the last tweened row's finish runs the follow-up.
		if (item.name == (displayItemsList [_endDisplayItemIndex] as GameObject).name) {
			// At x = 0 the slide-in is over: all rows snap to x = 0, and dragging turns on only if
			// the rows fill the panel.
			if(item.transform.localPosition.x == 0f){
				positItems(0f);
				MainPanel.GetComponent<UIDraggablePanel> ().ResetPosition ();
				if(displayItemsList.Count >= mDisplayItemsCount){
					MainPanel.GetComponent<UIDraggablePanel>().enabled = true;
				}
				resetPosition();
				setItemsClick(true);
			}else{
				// Otherwise rows are refilled at the start x and slid in again without the initial
				// delay.
				updateContent (dataList);
				resetPosition ();
				_endDisplayItemIndex = 0 + mDisplayItemsCount;
				moveItems (0, 0f, 0f, "BuyShopCopilotItemItemFinish2Do");
			}
		}
	}


	private void spwan (int count, GameObject prefabObject)
	{
		if (_isSpwaned) {
			return;
		}
		if (prefabObject == null) {
			Debug.LogError ("The PrefabObject is Null");
			return;
		}
		// The prefab is activated before cloning; clones are deactivated until a fill uses them.
		if (!prefabObject.activeSelf) {
			prefabObject.SetActive (true);
		}
		

		Vector3 v = new Vector3 (1f, 1f, 1f);
		
		for (int i = 0; i < count; i++) {
			GameObject go = null;
			go = (GameObject)Object.Instantiate (prefabObject);
			
			
			UIButtonMessage curUIBtnMessage = go.GetComponent<UIButtonMessage> ();
			// Each clone's button message calls ItemClickSendMessageFunction on the clone itself.
			curUIBtnMessage.target = go;
			curUIBtnMessage.functionName = ItemClickSendMessageFunction;
			MyWareHouseItem curItemController = go.GetComponent<MyWareHouseItem> ();
			
			// Each clone gets the message center and both dialogs so its own code can reach them.
			curItemController.WareHouseMessageCenter = WareHouseMessageCenter;
			curItemController.MyWarehouseDialog_Combination = MyWarehouseDialog_Combination;
			curItemController.MyWarehouseDialog_View = MyWarehouseDialog_View;
			// Numbered names let the tween callback tell rows apart.
			go.name = "spwanItem_" + i;
			go.transform.parent = this.gameObject.transform;
			go.transform.localScale = v;
			go.SetActive (false);
			
			go.layer = this.gameObject.layer;
			// Layer is copied to direct children only.
			foreach (Transform tr in go.transform) {
				tr.gameObject.layer = go.layer;
			}
			spwanItemsList.Add (go);
		}
		_isSpwaned = true;
	}
	
	private void resetPosition ()
	{
		UIPanel panel = MainPanel.GetComponent<UIPanel> ();
		
		panel.clipRange = _mClipRange;
		MainPanel.transform.localPosition = _mLocalPos;
	}
	
	private int getCurTopDisplayItemIndex ()
	{
		// Scrolled distance turned into a row index, e.g. 420 / 140 = 3; negative values clamp to
		// 0.
		float curPosY = MainPanel.transform.localPosition.y;
		curPosY -= _mLocalPos.y;
		int index = Mathf.FloorToInt ((curPosY / mItemHeight));
		if (index < 0) {
			index = 0;
		}
		return index;
	}
	
	/// <summary>
	/// Moves shown rows back under this object and deactivates them; with itemsCount 0 nothing
	/// happens.
	/// </summary>
	public void removeItems ()
	{
		for (var i = 0; i < itemsCount; i++) {
			(displayItemsList [i] as GameObject).transform.parent = this.gameObject.transform;
			(displayItemsList [i] as GameObject).SetActive (false);
		}
		displayItemsList = null;
		itemsCount = 0;
	}
	
	/// <summary>
	/// Row colliders follow active, blocking taps during the slide-in.
	/// </summary>
	private void setItemsClick (bool active)
	{
		for (var i = 0; i < itemsCount; i++) {
			(displayItemsList [i] as GameObject).collider.enabled = active;
			
		}
	}
	private void positItems (float tPosX)
	{
		// With defaults d starts at 110 and drops 140 per row, placing rows at y = -30, -170, -310
		// and so on.
		float d = mItemHeight - mItemGap;
		for (var i = 0; i < itemsCount; i++) {
			d -= mItemHeight;
			(displayItemsList [i] as GameObject).transform.localPosition = new Vector3 (tPosX, d, 0);
			
		}
		setBottomGap ();

	}
	private void setBottomGap ()
	{
		// Here the gap also subtracts mItemGap: a last row at y = -310 puts it at -480; skipped
		// with no bottomGap or no rows.
		if (bottomGap && displayItemsList.Count > 0)
			bottomGap.transform.localPosition = new Vector3 (0, ((displayItemsList [displayItemsList.Count - 1] as GameObject).transform.localPosition.y - mItemHeight - mItemGap), 0);
	}
	
	
	private void moveItems (int beginIndex, float delay, float tarPos, string finishMethod)
	{
		// Inclusive range of mDisplayItemsCount + 1 rows, clamped to the last row when the list is
		// shorter.
		int endIndex = beginIndex + mDisplayItemsCount;
		if (endIndex >= displayItemsList.Count) {
			endIndex = displayItemsList.Count - 1;
		}
		float delayTime = delay;
		for (var i = beginIndex; i <= endIndex; i++) {
			TweenPosition myTween = (displayItemsList [i] as GameObject).GetComponent<TweenPosition> ();			
			// Stops the row's current tween and restarts it toward the same y and z with the new
			// x.
			myTween.enabled = false;
			Vector3 tPos = new Vector3 (tarPos, (displayItemsList [i] as GameObject).transform.localPosition.y, (displayItemsList [i] as GameObject).transform.localPosition.z);
			myTween.delay = delayTime;
			myTween.duration = mItemMoveSpeed;
			TweenPosition.Begin ((displayItemsList [i] as GameObject), myTween.duration, tPos);
			// The finish method name is sent to this object when each tween ends.
			myTween.eventReceiver = this.gameObject;
			myTween.callWhenFinished = finishMethod;
			delayTime = delayTime + 0.05f;
		}
	}
	


	/// <summary>
	/// Refills rows from the data and returns them to the start x before another slide-in.
	/// </summary>
	private void updateContent (ArrayList content)
	{
				removeItems ();
		addShopListItems (content);


		positItems (mItemsXPos);

	}
	
}
