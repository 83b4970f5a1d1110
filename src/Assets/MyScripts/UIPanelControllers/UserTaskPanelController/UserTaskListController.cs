/*
 * Shows a list of task entries by reusing a fixed pool of 20 item objects that slide in from the
 * side. initUserTaskList measures how many rows fit in the clipped panel, fills pooled rows from
 * the data list, lays them out at x = mItemsXPos and tweens them to x = 0. The tween finish
 * callback then unlocks dragging and clicks. OnReceiveButtonClick takes a task model and sends a
 * receive-awards request; on success it refreshes the user info and calls the message center's
 * task button handler.
 */
using UnityEngine;
using System.Collections;


public class UserTaskListController : MonoBehaviour
{
	public UIController UIController;
	
	public GameObject MainGrid;
	public GameObject MainPanel;
	public GameObject bottomGap;
	public GameObject ItemPrefabeObject;
	
	[HideInInspector]
	public GameObject ItemClickSendMessageObject;
	public string ItemClickSendMessageFunction;


	public MessageCenter_AnnouncementAndMission AnnouncementAndMissionMessageCenter;
	public InCommonUseDialogManagement InCommonUseDialogManagement;
	public MainController MainController;
	
	
	/// <summary>
	/// Pool objects currently shown, in data order; null before the first fill and again after
	/// removeItems.
	/// </summary>
	private ArrayList displayItemsList;
	private ArrayList dataList;
	
	
	private int _pTopDisplayItemIndex;
	/// <summary>
	/// End index of the rows tweened by moveItems; the finish callback acts only when that row's
	/// tween ends.
	/// </summary>
	private int _endDisplayItemIndex;
	/// <summary>
	/// Rows filled from the data list, at most the pool size; removeItems, setItemsClick and
	/// positItems loop over this count.
	/// </summary>
	private int itemsCount;
	/// <summary>
	/// Set once the pool is built, so spwan runs only once per component.
	/// </summary>
	private bool _isSpwaned;
	/// <summary>
	/// Clip range and panel position captured at init; resetPosition restores them to undo any
	/// scrolling.
	/// </summary>
	private Vector4 _mClipRange;
	private Vector3 _mLocalPos;
	/// <summary>
	/// Rows that fit in the panel: clip height over mItemHeight, rounded, e.g. 700 / 140 = 5.
	/// </summary>
	private int mDisplayItemsCount;
	
	/// <summary>
	/// Starting x of rows before the slide-in; the tween moves them to x = 0.
	/// </summary>
	public float mItemsXPos = 530;
	public float mItemHeight = 140;
	public float mItemGap = 30;
	public float mItemMoveSpeed = 0.6f;
	
	
	
	
	/// <summary>
	/// Inactive item objects made by spwan and reused by every fill.
	/// </summary>
	private ArrayList spwanItemsList = new ArrayList();
	public  void initUserTaskList (object list)
	{
		this.MainPanel.GetComponent<UIDraggablePanel> ().ResetPosition ();
		this.gameObject.GetComponent<MyPanelController> ().initClipPanel ();
		ArrayList mlist = (ArrayList)list;
		this.UIController.hideCheckingUI ();
		
		// A null list only clears the shown rows, returning them to the pool.
		if (list == null) {
			removeItems ();
			return;
		}
		_mClipRange = MainPanel.GetComponent<UIPanel> ().clipRange;
		_mLocalPos = MainPanel.transform.localPosition;
		
		
		
		float panelH = _mClipRange.w;
		mDisplayItemsCount = Mathf.RoundToInt (panelH / mItemHeight);
		dataList = mlist;
		// Builds the pool on the first call only, so at most 20 tasks are ever shown.
		spwan (20, ItemPrefabeObject);
		// Rows from an earlier fill go back to the pool and the scroll is undone before refilling.
		if (displayItemsList != null) {
			removeItems ();
			resetPosition ();
			
		}
		addShopListItems (dataList);
		positItems (mItemsXPos);
		// Dragging and row colliders stay off until the slide-in ends, so the list can't be
		// scrolled or tapped mid-animation.
		MainPanel.GetComponent<UIDraggablePanel> ().enabled = false;
		setItemsClick (false);
		// Must equal the clamped end index that moveItems uses, since TaskItemListFinish2Do waits
		// on that row.
		_endDisplayItemIndex = 0 + mDisplayItemsCount;
		// Rows 0 to mDisplayItemsCount slide to x = 0 after 0.5 s, each starting 0.05 s after the
		// one before.
		moveItems (0, 0.5f, 0, "TaskItemListFinish2Do");
	}
	
	private void OnReceiveButtonClick (object vTaskModel)
	{
		// The argument is cast to TaskModel, so any other type throws InvalidCastException.
		TaskModel mTaskModel = (TaskModel)vTaskModel;
		string vTaskID = mTaskModel.id;
            
        
		IReceiveAwardsService (vTaskID);
	}
	/// <summary>
	/// 領取收到獎勵
	/// </summary>
	/// <param name="vTaskID">領取獎勵任務id</param>
	private void IReceiveAwardsService (string vTaskID)
	{
		// Waiting overlay with no buttons; both callbacks below hide it.
		this.UIController.showCheckingUI ("", UIController.CheckingBtnMode.none, UIController.CheckingDateMode.dataWait, null, "");

		AppActions.ReceiveAwardsAction action = new AppActions.ReceiveAwardsAction (this);
		AppServiceReceiveAwardsRequest request = new AppServiceReceiveAwardsRequest ();
		request.user_id = AppUserDataManager.curUserId;  
		request.task_id=vTaskID;

		
		action.request = request;
		
		
		action.successCallBackFunc = NetworkRequestsSuccess;
		action.failCallBackFunc = NetworkRequestsFail;
		action.run ();
	}
	
	void NetworkRequestsSuccess (MyControllerAction action)
	{
		AppServiceReceiveAwardsRespone result = action.resultObj as AppServiceReceiveAwardsRespone;
		MySound.mySound.playActionMusic (6);
		this.MainController.setUserInfo ();
		this.UIController.hideCheckingUI ();
		// After the award is received, control passes to the message center's task button handler.
		AnnouncementAndMissionMessageCenter.OnTaskButtonClick ();
	}
	
	void NetworkRequestsFail (MyControllerAction action)
	{
		Debug.Log ("getRallyItemListActionFail");
		this.UIController.hideCheckingUI ();
		AppServiceBuildMyCarRespone netWorkResult = action.resultObj as AppServiceBuildMyCarRespone;

		// Registers the checking UI's retry and exit handlers; each only hides the checking UI.
		this.UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		this.UIController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;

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
		// Row count is the smaller of data size and pool size, e.g. 35 tasks with a 20-object pool
		// gives 20 rows.
		if (content.Count < spwanItemsList.Count) {
			itemsCount = content.Count;
		} else {
			itemsCount = spwanItemsList.Count;
		}
		for (int i = 0; i < itemsCount; i++) {
			(spwanItemsList [spwanItemsList_i] as GameObject).transform.parent = MainGrid.transform;			
			(spwanItemsList [spwanItemsList_i] as GameObject).transform.localScale = new Vector3 (1f, 1f, 1f);
			(spwanItemsList [spwanItemsList_i] as GameObject).SetActive (true);			
			// Entries are cast with as, so a non-TaskModel entry reaches InitTaskItem as null.
			pushShopListContent (content [i] as TaskModel, (spwanItemsList [spwanItemsList_i] as GameObject).GetComponent<UserTaskItem> ());			
			tempDisplayItemsList.Add (spwanItemsList [spwanItemsList_i] as GameObject);
			spwanItemsList_i++;
		}
		displayItemsList = tempDisplayItemsList;
		Debug.Log ("display last item index : " + displayItemsList.Count);
	}
	private void pushShopListContent (TaskModel model, UserTaskItem itemC)
	{

		object mmModel = model;
		itemC.InitTaskItem (mmModel);
	}
	private void TaskItemListFinish2Do (UITweener obj)
	{
		GameObject item = obj.gameObject;
		// Clamped as in moveItems so the check targets the last row that was actually tweened.
		if (_endDisplayItemIndex >= displayItemsList.Count) {
			_endDisplayItemIndex = displayItemsList.Count - 1;
		}
		
		// Only the last tweened row triggers the follow-up; row names are unique because spwan
		// numbers them.
		if (item.name == (displayItemsList [_endDisplayItemIndex] as GameObject).name) {
			// x = 0 means the slide-in ended: every row snaps to x = 0, and dragging is enabled
			// only if the list fills the panel.
			if (item.transform.localPosition.x == 0f) {
				positItems (0f);
				MainPanel.GetComponent<UIDraggablePanel> ().ResetPosition ();
				if (displayItemsList.Count >= mDisplayItemsCount) {
					MainPanel.GetComponent<UIDraggablePanel> ().enabled = true;
				}
				resetPosition ();
				setItemsClick (true);
			} else {			
				// Otherwise rows are refilled at x = mItemsXPos and slid in again with no initial
				// delay.
				updateContent (dataList);
				resetPosition ();				
				_endDisplayItemIndex = 0 + mDisplayItemsCount;
				moveItems (0, 0f, 0f, "TaskItemListFinish2Do");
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
		// The prefab is activated before cloning; each clone is deactivated until a fill uses it.
		if (!prefabObject.activeSelf) {
			prefabObject.SetActive (true);
		}
		
		
		Vector3 v = new Vector3 (1f, 1f, 1f);
		
		for (int i = 0; i < count; i++) {
			GameObject go = null;
			go = (GameObject)Object.Instantiate (prefabObject);
			
			
			UIButtonMessage curUIBtnMessage = go.GetComponent<UIButtonMessage> ();
			// Each clone's button message targets the clone itself, calling
			// ItemClickSendMessageFunction on it.
			curUIBtnMessage.target = go;
			curUIBtnMessage.functionName = ItemClickSendMessageFunction;
			UserTaskItem curItemController = go.GetComponent<UserTaskItem> ();
			curItemController.InCommonUseDialogManagement = InCommonUseDialogManagement;
			// Names spwanItem_0 to spwanItem_19 let the tween callback recognise rows by name.
			go.name = "spwanItem_" + i;
			go.transform.parent = this.gameObject.transform;
			go.transform.localScale = v;
			go.SetActive (false);
			
			go.layer = this.gameObject.layer;
			// Only direct children take the layer; deeper descendants keep theirs.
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
	
	/// <summary>
	/// Converts how far the panel has scrolled into a row index, e.g. 300 / 140 floors to 2;
	/// scrolling below the start gives 0.
	/// </summary>
	private int getCurTopDisplayItemIndex ()
	{
		float curPosY = MainPanel.transform.localPosition.y;
		curPosY -= _mLocalPos.y;
		int index = Mathf.FloorToInt ((curPosY / mItemHeight));
		if (index < 0) {
			index = 0;
		}
		return index;
	}
	
	/// <summary>
	/// Reparents shown rows under this object and deactivates them; with itemsCount 0 the loop does
	/// nothing.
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
	/// Turns row colliders on or off so taps are ignored while rows slide in.
	/// </summary>
	private void setItemsClick (bool active)
	{
		for (var i = 0; i < itemsCount; i++) {
			(displayItemsList [i] as GameObject).collider.enabled = active;
			
		}
	}
	private void positItems (float tPosX)
	{
		// Rows stack downward one mItemHeight apart: with defaults d starts at 110, giving y =
		// -30, -170, -310 and so on.
		float d = mItemHeight - mItemGap;
		for (var i = 0; i < itemsCount; i++) {
			d -= mItemHeight;
			(displayItemsList [i] as GameObject).transform.localPosition = new Vector3 (tPosX, d, 0);
			
		}
		setBottomGap ();
		
	}
	private void setBottomGap ()
	{
		// Puts the gap one row height below the last row, e.g. -450 for a last row at -310;
		// skipped with no bottomGap or no rows.
		if (bottomGap && displayItemsList.Count > 0)
			bottomGap.transform.localPosition = new Vector3 (0, ((displayItemsList [displayItemsList.Count - 1] as GameObject).transform.localPosition.y - mItemHeight), 0);
	}
	
	
	private void moveItems (int beginIndex, float delay, float tarPos, string finishMethod)
	{
		// endIndex is inclusive, so mDisplayItemsCount + 1 rows tween, e.g. rows 0 to 5 for five
		// visible; with three rows it stops at 2.
		int endIndex = beginIndex + mDisplayItemsCount;
		if (endIndex >= displayItemsList.Count) {
			endIndex = displayItemsList.Count - 1;
		}
		float delayTime = delay;
		for (var i = beginIndex; i <= endIndex; i++) {
			TweenPosition myTween = (displayItemsList [i] as GameObject).GetComponent<TweenPosition> ();			
			// The running tween is stopped and restarted toward the same y and z, changing only x.
			myTween.enabled = false;
			Vector3 tPos = new Vector3 (tarPos, (displayItemsList [i] as GameObject).transform.localPosition.y, (displayItemsList [i] as GameObject).transform.localPosition.z);
			myTween.delay = delayTime;
			myTween.duration = mItemMoveSpeed;
			TweenPosition.Begin ((displayItemsList [i] as GameObject), myTween.duration, tPos);
			// The finish callback is sent by name to this object, reaching whichever method
			// finishMethod names.
			myTween.eventReceiver = this.gameObject;
			myTween.callWhenFinished = finishMethod;
			delayTime = delayTime + 0.05f;
		}
	}
	
	
	
	/// <summary>
	/// Refills rows from the data list and returns them to the start x, ready for another slide-in.
	/// </summary>
	private void updateContent (ArrayList content)
	{

		removeItems ();
		addShopListItems (content);

		
		
		positItems (mItemsXPos);
		
	}
	
}
