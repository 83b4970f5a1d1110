/*
 * Drives a shop list of pooled, animated rows inside a clipped, draggable NGUI panel, and loads
 * the car, gem, gold, tili and prop lists for it. Each load method shows a progress overlay and
 * runs an AppActions request. Its success callback passes the returned ArrayList to initShopList
 * on the first showing and to showShopList after that. A failure opens a dialog with the server
 * message or a localized fallback. Rows come from a pool of 20 prefab instances made once:
 * initShopList fills them and slides them in, showShopList slides the current rows out, and
 * finish2Do, run when the last staggered tween ends, either refills and slides in or unlocks
 * dragging and clicks. A row click stores its model in a cur...ClickModel field and raises a
 * parameterless event, so listeners read that field.
 */
using UnityEngine;
using System.Collections;
using AppDataController;
using URLSchemeUtil;
using AppUtil;
using static MyTools;
using LitJson;

public class MyMenuShopPanelController : MonoBehaviour {

	/// <summary>
	/// Shows the progress overlay during requests and the error dialog on failures; most calls
	/// through it are guarded by a Unity null check.
	/// </summary>
	public UIController UIController;
	public MainController mainController;
	
	/// <summary>
	/// Each load method moves this to a fixed local x and keeps its y and z: -124 for car and tili,
	/// 56 for gold, 236 for gem and prop.
	/// </summary>
	public GameObject shopPanelNowBtn;
	
	/// <summary>
	/// Parent of the rows on display; rows that are not in use are reparented back under this
	/// component's own object.
	/// </summary>
	public GameObject MainGrid;
	/// <summary>
	/// Carries the UIPanel whose clip height sets how many rows fit, and the UIDraggablePanel that
	/// stays disabled while rows animate.
	/// </summary>
	public GameObject MainPanel;
	/// <summary>
	/// setBottomGap places this one row height plus one gap below the last displayed row.
	/// </summary>
	public GameObject bottomGap;
	
	/// <summary>
	/// Rows in display order for the current list; addShopListItems sets it and removeItems clears
	/// it to null.
	/// </summary>
	private ArrayList displayItemsList;
	/// <summary>
	/// Latest list handed in; showShopList stores it at once, but finish2Do loads it into rows only
	/// after the old rows have slid out.
	/// </summary>
	private ArrayList dataList;
	/// <summary>
	/// Pool of row objects filled once by spwan and reused for every list.
	/// </summary>
	private ArrayList spwanItemsList = new ArrayList();
	
	/// <summary>
	/// Top visible row worked out from the scroll offset; showShopList starts its slide-out from
	/// this row.
	/// </summary>
	private int _pTopDisplayItemIndex;
	/// <summary>
	/// Row whose tween end makes finish2Do act; it is clamped there to the last row.
	/// </summary>
	private int _endDisplayItemIndex;
	
	/// <summary>
	/// Rows filled by the last addShopListItems call, never more than the pool size; removeItems
	/// and setItemsClick loop up to it.
	/// </summary>
	private int itemsCount;
	
	private bool _isSpwaned;
	
	/// <summary>
	/// This value and _mLocalPos are captured in initShopList; resetPosition writes both back,
	/// which undoes any scrolling.
	/// </summary>
	private Vector4 _mClipRange;
	private Vector3 _mLocalPos;
	
	/// <summary>
	/// Rows are placed at this x before they slide in to 0, and showShopList slides them out to
	/// twice this x.
	/// </summary>
	public float mItemsXPos = 580f;
	public float mItemHeight = 137f;
	public float mItemGap = 30f;
	/// <summary>
	/// Used as each row's tween duration, not as a speed.
	/// </summary>
	public float mItemMoveSpeed = 0.22f;
	
	/// <summary>
	/// Rows that fit the clip height, rounded: a 700-unit clip with 137-unit rows gives round(5.11)
	/// = 5.
	/// </summary>
	private int mDisplayItemsCount;
	
	/// <summary>
	/// 1 tili, 2 gem, 3 gold and prop, 4 car; picks each row's model type and its click handler.
	/// </summary>
	private int itemType;
	
	/// <summary>
	/// False until the first list is shown and again after cancel; while false, success callbacks
	/// call initShopList instead of showShopList.
	/// </summary>
	public bool isShopPanelOnShow;
	
	// delegate event
	public MyDelegateVoidVoid onLoadShopProductListFinish2DoEvent;
	/// <summary>
	/// Given a car pk, returns whether that car is bought; when unset, rows are filled as not
	/// bought.
	/// </summary>
	public GetItemDelegate onGetCheckCarListItemByPkEvent;
	public MyDelegateVoidVoid onShopPropListItemOnClickToBuyEvent;
	/// <summary>
	/// These events carry no arguments. The click handlers store the clicked row's model in the
	/// matching cur...ClickModel field first, and listeners read it from there.
	/// </summary>
	public MyDelegateVoidVoid onShopGemListItemOnClickToBuyEvent;
	public MyDelegateVoidVoid onShopGoldListItemOnClickToBuyEvent;
	
	public MyDelegateVoidVoid onShopTiliListItemOnClickToBuyEvent;
	
	public MyDelegateVoidVoid onShopCarListItemOnClickToBuyEvent;
	public MyDelegateVoidVoid onShopCarListToyItemOnClickToBuyEvent;
	
	// record
	private bool isNeedAction;
	/// <summary>
	/// Each click handler sets its field right before raising its event; the field keeps the last
	/// clicked model until the next click.
	/// </summary>
	public ShopCarItemListModel curCarlistItemClickModel;
	public ShopItemListModel curGemlistItemClickModel;
	public ShopItemListModel curGoldlistItemClickModel;
	public ShopItemListModel curTililistItemClickModel;
	public ShopItemListModel curItemlistItemClickModel;
	
	public UserPropListItemModel curItemlistItemMatchUserPropModel;
	
	
	/// <summary>
	/// Handles the first showing: captures the clip state, makes the pool if needed, and fills rows
	/// at x = mItemsXPos. Rows 0 to mDisplayItemsCount then slide in to x 0 after 0.5 s, and
	/// dragging and clicks stay off until finish2Do turns them back on.
	/// </summary>
	public void initShopList(ArrayList list,int listItemTpye){
		MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
		base.gameObject.GetComponent<MyPanelController>().initClipPanel();
		_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
	
		_mLocalPos = MainPanel.transform.localPosition;
	
		float h = _mClipRange.w;
		mDisplayItemsCount = Mathf.RoundToInt (h / mItemHeight);
		dataList = list;
		// Runs before the null check, so the pool is made even when no list is given.
		spwan(20,"UI/UI_Menu_ShopItem");
		if (list == null) {
			return;
		}
		itemType = listItemTpye;
		
		// Puts any rows from an earlier list back in the pool and undoes scrolling before the
		// refill.
		removeItems();
		resetPosition();
	
		addShopListItems(dataList);
		positItems (mItemsXPos);
		
		// 将 panel 锁定
		MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
		// Rows stay unclickable until the slide-in ends; finish2Do detects that end by the last
		// row sitting at x 0.
		setItemsClick (false);
		
		// Matches the range that moveItems animates, so finish2Do waits for the final tween; both
		// clamp it to the last row.
		_endDisplayItemIndex = 0 + mDisplayItemsCount;
		moveItems (0,0.5f,0,"finish2Do");
	}
	
	/// <summary>
	/// Switches lists while one is shown: the current rows, not the new ones, slide from the top
	/// visible row out to x = 2 * mItemsXPos. finish2Do then loads dataList into the rows and
	/// slides them in.
	/// </summary>
	public void showShopList(ArrayList list,int listItemTpye){
		if (list == null) {
			return;
		}
		if(UIController){
			UIController.GetComponent<UIController>().hideCheckingUI();
		}
		itemType = listItemTpye;
		dataList = list;
		
		
		
		if (dataList != null) {
			
			// 将 panel 锁定
			MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
			setItemsClick (false);
			
			
			// Scrolled 300 units with 137-unit rows, floor(300 / 137) = 2, so rows 2 through 7
			// slide out.
			_pTopDisplayItemIndex = getCurTopDisplayItemIndex();
			_endDisplayItemIndex = _pTopDisplayItemIndex + mDisplayItemsCount;
			moveItems (_pTopDisplayItemIndex,0,mItemsXPos*2,"finish2Do");
		}
	}
	
	/// <summary>
	/// Binds pooled rows to list entries in order and makes each row an active child of MainGrid.
	/// Only min(list count, pool size) entries appear: 25 entries with 20 pooled rows shows 20.
	/// </summary>
	private void addShopListItems(ArrayList content){
		
		if(content == null){
			Debug.Log("list is null");
			return;
		}
		
		
		// 添加商品条目
		int n =0;
		ArrayList alist = new ArrayList();
		if (content.Count < spwanItemsList.Count) {
			itemsCount = content.Count;
		}else{
			itemsCount = spwanItemsList.Count;
		}
		
		for (int i= 0;i < itemsCount; i++) {
		
			(spwanItemsList[n] as GameObject).transform.parent = MainGrid.transform;
			(spwanItemsList[n] as GameObject).transform.localScale = new Vector3(1,1,1);
			(spwanItemsList[n] as GameObject).SetActive(true);
			
			// Car rows get the car model and a bought flag looked up by pk; other types get a
			// ShopItemListModel. Row numbers passed on start at 1.
			if (itemType == 4) {
				bool isBuyed = false;
				string _pk = (content[i] as ShopCarItemListModel).pk;
				if (onGetCheckCarListItemByPkEvent != null) {
					isBuyed = onGetCheckCarListItemByPkEvent(_pk);
				}
				pushShopListContent(0,(content[i] as ShopCarItemListModel),(spwanItemsList[n] as GameObject).GetComponent<MyMenuShopListItem>(),i+1,isBuyed);
			}else{
				pushShopListContent((content[i] as ShopItemListModel),(spwanItemsList[n] as GameObject).GetComponent<MyMenuShopListItem>(),i+1,itemType);
			}
			alist.Add(spwanItemsList[n] as GameObject);
			
			
			n++;
		}
		

		// 保存显示的列表 
		displayItemsList = alist;
		
		Debug.Log("display last item index : " + (displayItemsList.Count));
	}
	
	/// <summary>
	/// Overload for car rows; their clicks go to carlistItemClickAction on this object. level is
	/// not read.
	/// </summary>
	private void pushShopListContent(int level,ShopCarItemListModel model,MyMenuShopListItem itemC,int index,bool isBuyed){
		itemC.target = base.gameObject;
		itemC.functionName = "carlistItemClickAction";
		itemC.carMenuModel = model;
		itemC.fixItemView(index,isBuyed);
	}
	/// <summary>
	/// A type other than 1, 2 or 3 leaves the row's functionName as it already was.
	/// </summary>
	private void pushShopListContent(ShopItemListModel model, MyMenuShopListItem itemC,int index,int type) {

		itemC.target = base.gameObject;
		if(type == 1){
			itemC.functionName = "tiliListItemClickAction";
		}else if(type == 2){
			itemC.functionName = "gemListItemClickAction";
		}else if(type == 3){
			itemC.functionName = "goldListItemClickAction";
		}
		
		itemC.itemListModel = model;
		itemC.fixItemView(type);
		
	}

	

	
	/// <summary>
	/// Every animated row calls this when its tween ends, but it acts only for the row at
	/// _endDisplayItemIndex. That row has the largest delay, so it ends last.
	/// </summary>
	private void finish2Do(UITweener obj){
		GameObject go = obj.gameObject;
		// 当动画结束后 加载下 个数据，复位操作 
		
		// 如果超界 则取决值
		if (_endDisplayItemIndex >= displayItemsList.Count) {
			_endDisplayItemIndex = displayItemsList.Count - 1;
		}
		
		
		// The pooled names spwanItem_0 to spwanItem_19 are unique, so matching by name finds that
		// one row.
		if (go.name == (displayItemsList[_endDisplayItemIndex] as GameObject).name) {
			
			// 判断当前动画结束的 内容是否是第一次结束的内容 ， 如果为将x轴设置为0 ， 让 panel 解锁 ，　否则继续右移出屏幕

			if (go.transform.localPosition.x == 0) {
				positItems (0);
				MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
				// 解锁 panel 
				// 如果移出屏幕的条目数 小于该界面下可以显示的条目数，则不能进行拖拽操作
				if (displayItemsList.Count >= mDisplayItemsCount) {
					MainPanel.GetComponent<UIDraggablePanel>().enabled = true;
				}
				resetPosition();
				setItemsClick(true);
			}else{
				
				//改变显示的内容
				updateContent(dataList);
				// The refill puts the new rows at x = mItemsXPos. With the scroll reset, the
				// slide-in again starts at row 0 with no first delay.
				resetPosition();
				
				//重新开始动画
				_endDisplayItemIndex = 0 + mDisplayItemsCount;
				moveItems (0,0,0,"finish2Do");
			}
			
			
		}
	}
	
	/// <summary>
	/// Makes the pool once, so later calls return at once and the first count and prefab path stay
	/// in use. Each row is named spwanItem_i, left inactive, parented here and put on this object's
	/// layer, as are its direct children only.
	/// </summary>
	private void spwan(int count,string prefabName){
		if (_isSpwaned) {
			return;
		}
		for (int i = 0; i < count; i++) {
		
			GameObject g = (GameObject)GameObject.Instantiate(Resources.Load(prefabName));
			g.name = "spwanItem_"+i;
			g.transform.parent = this.gameObject.transform;
			g.transform.localScale = new Vector3(1,1,1);
			g.SetActive(false);
			g.layer = this.gameObject.layer;
			foreach(Transform child in g.transform){
				child.gameObject.layer = g.layer;
			}
			spwanItemsList.Add(g);
		}
		_isSpwaned = true;
	}
	
	
	/// <summary>
	/// Writes back the clip range and position saved in initShopList, which drops any drag offset.
	/// </summary>
	private void resetPosition(){
		UIPanel panel = MainPanel.GetComponent<UIPanel>();
		panel.clipRange = _mClipRange;
		
		MainPanel.transform.localPosition = _mLocalPos;
	}
	
	/// <summary>
	/// Measures how far the panel has scrolled up from its saved position, in whole rows; a
	/// negative offset counts as row 0.
	/// </summary>
	private int getCurTopDisplayItemIndex(){
		float panelY = MainPanel.transform.localPosition.y;
		panelY -= _mLocalPos.y;
		
		
		int retIndex = Mathf.FloorToInt(panelY/mItemHeight);
		if (retIndex < 0) {
			retIndex = 0;
		}
		return retIndex;
	}
	
	/// <summary>
	/// Uses itemsCount from the last fill; rows go back under this object, inactive, ready for
	/// reuse.
	/// </summary>
	private void removeItems(){
		if (displayItemsList != null) {
			for(int i = 0;i < itemsCount;i++){
				(displayItemsList[i] as GameObject).transform.parent = this.gameObject.transform;
				(displayItemsList[i] as GameObject).SetActive(false);
			}
			displayItemsList = null;
		}
	}
	
	private void setItemsClick(bool active){
		for(int i = 0;i < itemsCount;i++){
			(displayItemsList[i] as GameObject).collider.enabled = active;
		}
	}
	
	
	
	/// <summary>
	/// Stacks rows downward from y = -mItemGap, one row height apart: with 137 and 30, rows sit at
	/// -30, -167 and -304.
	/// </summary>
	private void positItems(float tPosX){
		
		float y = mItemHeight - mItemGap;
		for(int i = 0;i < itemsCount;i++){
			y -= mItemHeight; 
			(displayItemsList[i] as GameObject).transform.localPosition = new Vector3(tPosX,y,0);
		}
		
		// 重置 滚动 panel 底部 缝隙位置
		setBottomGap();
	}
	
	/// <summary>
	/// With rows at those heights, the gap goes to -304 - 137 - 30 = -471.
	/// </summary>
	private void setBottomGap(){
		if (bottomGap && displayItemsList.Count > 0) {
			bottomGap.transform.localPosition = new Vector3(0,(displayItemsList[displayItemsList.Count - 1] as GameObject).transform.localPosition.y -mItemHeight - mItemGap,0);
		}
	}
	
	
	
	
	/// <summary>
	/// Tweens rows beginIndex through beginIndex + mDisplayItemsCount, both ends included, to x =
	/// tarPos at their own y and z; the end is clamped to the last row. Each row's delay is 0.05 s
	/// more than the one before: with a delay of 0.5, rows start at 0.5, 0.55, 0.6 and so on.
	/// </summary>
	private void moveItems(int beginIndex,float delay,float tarPos,string finishMethod){
		
		// 获取一段要移出屏幕的条目index范围 注 这里的范围比 mDisplayItemsCount 值要稍微大一些
		int endIndex= beginIndex + mDisplayItemsCount ;
		if (endIndex  >= displayItemsList.Count) {
			endIndex = displayItemsList.Count - 1;
		}
		
		 
		float _delay = delay;
		// 设置他们位移动画	
		for (int i = beginIndex; i <= endIndex; i++) {
		
			
			TweenPosition tween = (displayItemsList[i] as GameObject).GetComponent<TweenPosition>();
			// Stops a tween still running from an earlier move before it is set up again.
			tween.enabled = false;
			Vector3 tPos = new Vector3(tarPos, (displayItemsList[i] as GameObject).transform.localPosition.y, (displayItemsList[i] as GameObject).transform.localPosition.z);
			
			tween.delay = _delay;
			tween.duration = mItemMoveSpeed;
			TweenPosition.Begin((displayItemsList[i] as GameObject),tween.duration,tPos);
			// Every row reports to finish2Do, which then picks out the last one.
			tween.eventReceiver = this.gameObject;
			tween.callWhenFinished = finishMethod;
			
			_delay += 0.05f ;
		}
	}
	
	/// <summary>
	/// Swaps the rows for the given list, leaving them at x = mItemsXPos ready to slide in.
	/// </summary>
	private void updateContent(ArrayList content){
		removeItems();
		addShopListItems(content);
		positItems (mItemsXPos);
		
	}
	
	
	/// <summary>
	/// A click from an object without MyMenuShopListItem is ignored. Cars with type "toy", or with
	/// any toyInfo, raise the toy event; other cars raise the car event.
	/// </summary>
	private void carlistItemClickAction (GameObject obj) {
		MyMenuShopListItem targetC = obj.GetComponent<MyMenuShopListItem>();
		if (targetC != null) { 
			
		}else{
			return;
		}
		
		
		Debug.Log("buy car action");
		
		// 获取相应位置的商品信息
		ShopCarItemListModel model = obj.GetComponent<MyMenuShopListItem>().carMenuModel;
		
		// 启动购买
		curCarlistItemClickModel = model;
		
		
		if (model.type == "toy" || model.toyInfo != null) {
			if (onShopCarListToyItemOnClickToBuyEvent != null) {
				onShopCarListToyItemOnClickToBuyEvent();
			}
		}else {
			if (onShopCarListItemOnClickToBuyEvent != null) {
				onShopCarListItemOnClickToBuyEvent();
			}
		}
	}
	
	/// <summary>
	/// Handler for type 2 rows: stores the clicked model, then raises the gem event.
	/// </summary>
	private void gemListItemClickAction(GameObject obj) {
		Debug.Log("buy gem action");
		
		// 获取相应位置的商品信息
		ShopItemListModel model = obj.GetComponent<MyMenuShopListItem>().itemListModel;
		
		// 启动购买
		curGemlistItemClickModel = model;
		
		if (onShopGemListItemOnClickToBuyEvent != null) {
			onShopGemListItemOnClickToBuyEvent();
		}
	}
	
	/// <summary>
	/// Handler for type 3 rows. Prop rows also use type 3, so their clicks land here too and raise
	/// the gold event.
	/// </summary>
	private void goldListItemClickAction (GameObject obj) {
		Debug.Log("buy gold action");
		// 获取相应位置的商品信息
		ShopItemListModel model = obj.GetComponent<MyMenuShopListItem>().itemListModel;
		
		// 启动购买
		curGoldlistItemClickModel = model;
		
		if (onShopGoldListItemOnClickToBuyEvent != null) {
			onShopGoldListItemOnClickToBuyEvent();
		}
	}
	
	/// <summary>
	/// Handler for type 1 rows: stores the clicked model, then raises the tili event.
	/// </summary>
	private void tiliListItemClickAction(GameObject obj) {
		Debug.Log("buy tili action");
		// 获取相应位置的商品信息
		ShopItemListModel model = obj.GetComponent<MyMenuShopListItem>().itemListModel;
		
		// 启动购买
		curTililistItemClickModel = model;
		
		if (onShopTiliListItemOnClickToBuyEvent != null) {
			onShopTiliListItemOnClickToBuyEvent();
		}
	}
	
	
	/// <summary>
	/// Closes through the shared stack controller and clears isShopPanelOnShow, so the next load
	/// runs initShopList again. It also puts the rows back in the pool and deactivates the panel.
	/// </summary>
	public void cancelBtnOnClick(GameObject obj){
		BaseStackSequences_Controller.DoCloseObjectStatic(false);
		isShopPanelOnShow = false;
		removeItems();
		Debug.LogWarning("[Unity bug warning :] begin shop panel SetActive false!!!");
		base.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Tab button handlers; each one just starts the matching load.
	/// </summary>
	private void showShopTiliBtnOnClick (GameObject obj){
		loadShopTiliList();
	}
	
	private void showShopGoldBtnOnClick(GameObject obj){
		loadShopGoldList();
	}
	
	
	private void showShopGemBtnOnClick (GameObject obj) {
		loadShopGemList ();
	}
	
	
	/// <summary>
	/// Deactivates the panel after its hide animation only when no load is under way. Load methods
	/// set isNeedAction at the start and their callbacks clear it, so a hide during a request
	/// leaves the panel active.
	/// </summary>
	private void hidePanelAnimaFinish(){
		if (!isNeedAction) {
			
			isShopPanelOnShow = false;
			Debug.LogWarning("[Unity bug warning :] begin shop panel SetActive false!!!");
			base.gameObject.SetActive(false);
		}
	}
	
	private ArrayList getShopCarsList(){
		ArrayList list = AppShopDataManager.getCarList().getList();
		
		return list;
	}
	 
	
	public void loadShopCarList () {
		Debug.Log("loadShopCarList");
		
		isNeedAction = true;
		
		if(shopPanelNowBtn != null){
			shopPanelNowBtn.transform.localPosition = new Vector3(-124,shopPanelNowBtn.transform.localPosition.y,shopPanelNowBtn.transform.localPosition.z);
		}
		// Uses the cached car list when the last successful fetch was under 60 seconds ago: loaded
		// at 100 s and called at 150 s gives 50 / 60 < 1. A stored time of 0 means never loaded,
		// so it always fetches.
		if(GameInfo.menuLoadShopCarListTime > 0 &&((Time.time - GameInfo.menuLoadShopCarListTime)/60) < 1 ){
		
			if (getShopCarsList() != null) {
				if (!isShopPanelOnShow) {
					initShopList(getShopCarsList(),4);
				}else{
					showShopList(getShopCarsList(),4);
				}
			}else{
			
				Debug.LogWarning("getshopcarList action list is null!!!");
			}
			
			// 并同 加载 其他的 购买项目
			if (!isShopPanelOnShow) {
				if (onLoadShopProductListFinish2DoEvent != null) {
					onLoadShopProductListFinish2DoEvent();
				}
				isShopPanelOnShow = true;
			}
			isNeedAction = false;
			
		}else{

			
			if(UIController){
				UIController.showCheckingUI(string.Empty,ControllerObjectState.Nowk_Boxing,ControllerObjectOperationType.AProcessPanel,null,string.Empty);
			}
			base.gameObject.SetActive (true);
			AppActions.GetShopCarList action = new AppActions.GetShopCarList(this);
			action.successCallBackFunc = getShopCarListActionSuccess;
			action.failCallBackFunc = getShopCarListActionFail;
			action.run();
		}
	}
	
	/// <summary>
	/// Records the fetch time that loadShopCarList's 60-second cache check reads, then shows the
	/// list as type 4.
	/// </summary>
	private void getShopCarListActionSuccess(MyControllerAction action){
		Debug.Log("getShopCarListActionSuccess");
		// 更新 读取商品时间
		GameInfo.menuLoadShopCarListTime = Time.time;
		
		if(UIController){
			UIController.hideCheckingUI();
		}
		
		AppServiceGetShopCarListRespone actionResult = action.resultObj as AppServiceGetShopCarListRespone;
		
		if(actionResult.list != null){
			// The first list goes through initShopList; once a list is shown, showShopList
			// animates the switch.
			if (!isShopPanelOnShow) {
				initShopList(actionResult.list,4);
			}else{
				showShopList(actionResult.list,4);
			}
		}else{
			Debug.LogWarning("getshopcarList action list is null!!!");
		}
		
		
		// 并同 加载 其他的 购买项目
		if (!isShopPanelOnShow) {
			if (onLoadShopProductListFinish2DoEvent != null) {
				onLoadShopProductListFinish2DoEvent();
			}
			isShopPanelOnShow = true;
		}
		
		isNeedAction = false;
	}
	 
	//@function getShopCarListActionFail
	private void getShopCarListActionFail(MyControllerAction action){
		Debug.Log("getShopCarListActionFail");
		
		if(UIController){
			UIController.hideCheckingUI();
		}
		
		AppServiceGetShopCarListRespone actionResult = action.resultObj as AppServiceGetShopCarListRespone;

		UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadShopListError;
		if (UIController) {	
			// 如果服务器直接返回信息的话 就输出服务器的信息
			string msgStr;
			if(actionResult._msg != string.Empty && actionResult._msg != null){
				msgStr = actionResult._msg;
			}else{
				Debug.LogWarning("Load shop Car List Fail msg!!!");
				msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}

			UIController.showCheckingUI(msgStr,ControllerObjectState.Nowk_RetryExitBtn,ControllerObjectOperationType.ADialogPanel,new string[] {"Ok"},string.Empty);
		}
		isNeedAction = false;
	}
	
	private void onRetryActionWhenLoadShopListError () {
		if(UIController){
			UIController.hideCheckingUI();
		}
	}
	
	/// <summary>
	/// Always fetches and keeps no cache; the request carries the app's API channel.
	/// </summary>
	public void loadShopGemList(){
		isNeedAction = true;
		
		if(shopPanelNowBtn != null){
			shopPanelNowBtn.transform.localPosition = new Vector3(236,shopPanelNowBtn.transform.localPosition.y,shopPanelNowBtn.transform.localPosition.z);
		}
		
		if(UIController){
			UIController.showCheckingUI(string.Empty,ControllerObjectState.Nowk_Boxing,ControllerObjectOperationType.AProcessPanel,null,string.Empty);
		}
		
		AppServiceGetShopGemListRequest request = new AppServiceGetShopGemListRequest();
		request.channel = AppConst.api_channel;
		
		base.gameObject.SetActive (true);
		
		AppActions.GetShopGemList action = new AppActions.GetShopGemList(this);
		action.request = request;
		action.successCallBackFunc = loadShopGemListActionSuccess;
		action.failCallBackFunc = loadShopGemListActionFail;
		action.run();
	}
	
	/// <summary>
	/// Shows the gem list as type 2 and then raises the first-show event if the panel was not yet
	/// shown.
	/// </summary>
	private void loadShopGemListActionSuccess(MyControllerAction action){
		Debug.Log("loadShopGemListActionSuccess");
		
		if(UIController){
			UIController.hideCheckingUI();
		}
		
		AppServiceGetShopGemListRespone actionResult = action.resultObj as AppServiceGetShopGemListRespone;
		
		if(actionResult.list != null){
			ArrayList list = actionResult.list;
			if (!isShopPanelOnShow) {
				initShopList(list,2);
			}else{
				showShopList(list,2);
			}
			
		}else{
			Debug.LogWarning("getshopGemList action list is null!!!");
		}
		
		
		
		if (!isShopPanelOnShow) {
			if (onLoadShopProductListFinish2DoEvent != null) {
				onLoadShopProductListFinish2DoEvent();
			}
			isShopPanelOnShow = true;
		}
		isNeedAction = false;
	}
	
	private void loadShopGemListActionFail(MyControllerAction action){
		Debug.Log("loadShopGemListActionFail");
		if(UIController){
			UIController.hideCheckingUI();
		}
		
		AppServiceGetShopGemListRespone actionResult = action.resultObj as AppServiceGetShopGemListRespone;
		UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadShopGemListActionError;
		if (UIController) {	
			// 如果服务器直接返回信息的话 就输出服务器的信息
			string msgStr;
			if(actionResult._msg != string.Empty && actionResult._msg != null){
				msgStr = actionResult._msg;
			}else{
				Debug.LogWarning("Load shop gem List Fail msg!!!");
				msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}

			UIController.showCheckingUI(msgStr,ControllerObjectState.Nowk_RetryExitBtn,ControllerObjectOperationType.ADialogPanel,new string[] {"Ok"},string.Empty);
		}
		isNeedAction = false;
	}
	
	private void onRetryActionWhenLoadShopGemListActionError () {
		if(UIController){
			UIController.hideCheckingUI();
		}
	}
	
	/// <summary>
	/// Does not set isNeedAction itself; loadUserPropItemList sets it before calling here.
	/// </summary>
	private void loadShopPropList(){
		if(shopPanelNowBtn != null){
			shopPanelNowBtn.transform.localPosition = new Vector3(236,shopPanelNowBtn.transform.localPosition.y,shopPanelNowBtn.transform.localPosition.z);
		}
		
		if(UIController){
			UIController.showCheckingUI(string.Empty,ControllerObjectState.Nowk_Boxing,ControllerObjectOperationType.AProcessPanel,null,string.Empty);
		}
		
		base.gameObject.SetActive(true);
		
		AppActions.GetShopPropList action = new AppActions.GetShopPropList(this);
		action.successCallBackFunc = loadShopPropListActionSuccess;
		action.failCallBackFunc = loadShopPropListActionFail;
		action.run();
		
	}
	
	private void loadShopPropListActionSuccess(MyControllerAction action){
		Debug.Log("loadShopPropListActionSuccess");
		
		if(UIController){
			UIController.hideCheckingUI();
		}
		
		AppServiceGetShopPropListRespone actionResult = action.resultObj as AppServiceGetShopPropListRespone;
		
		if(actionResult.list != null){
			// Only showShopList is called here, so the pool and clip values must already exist
			// from an earlier initShopList.
			showShopList(actionResult.list,3);
		}else{
			Debug.LogWarning("getshopPropList action list is null!!!");
		}
		
		// 并同 加载 其他的 购买项目
		if (!isShopPanelOnShow) {
			if (onLoadShopProductListFinish2DoEvent != null) {
				onLoadShopProductListFinish2DoEvent();
			}
			isShopPanelOnShow = true;
		}
		
		isNeedAction = false;
		
	}
	
	private void loadShopPropListActionFail(MyControllerAction action){
		Debug.Log("loadShopPropListActionFail");
		
		if(UIController){
			UIController.hideCheckingUI();
		}
		
		AppServiceGetShopPropListRespone actionResult = action.resultObj as AppServiceGetShopPropListRespone;
		
		UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadShopPropListActionError;
		if (UIController) {	
			// 如果服务器直接返回信息的话 就输出服务器的信息
			string msgStr;
			if(actionResult._msg != string.Empty && actionResult._msg != null){
				msgStr = actionResult._msg;
			}else{
				Debug.LogWarning("Load shop prop List Fail msg!!!");
				msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}

			UIController.showCheckingUI(msgStr,ControllerObjectState.Nowk_RetryExitBtn,ControllerObjectOperationType.ADialogPanel,new string[] {"Ok"},string.Empty);
		}
		isNeedAction = false;
	}
	
	private void onRetryActionWhenLoadShopPropListActionError () {
		if(UIController){
			UIController.hideCheckingUI();
		}
	}
	
	
	
	// 读取商店商品（Prop）判断是不是第一次读取 ,不是走相关更新
	public void loadUserPropItemList () {
	
		
		// When no rally item list is cached, it fetches that list first and then loads the shop
		// prop list either way. If the rally fetch fails, a dialog opens and props are not loaded.
		isNeedAction = true;
		ArrayList aList = AppUserDataManager.curUserRallyItemList().getList();
		if(aList != null){
				
			loadShopPropList();
		}else{
			
			if(UIController){
				UIController.showCheckingUI(string.Empty,ControllerObjectState.Nowk_Boxing,ControllerObjectOperationType.AProcessPanel,null,string.Empty);
			}
			
			base.gameObject.SetActive(true);
			
			AppServiceGetRallyItemListRequest request = new AppServiceGetRallyItemListRequest();
			AppActions.GetRallyItemList action = new AppActions.GetRallyItemList(this);
			action.request = request;
			action.successCallBackFunc = getRallyItemListActionSuccess;
			action.failCallBackFunc = getRallyItemListActionFail;
			action.run();
			
			
		}

	}
	
	/// <summary>
	/// Loads the props whether or not the response had a list; the list itself is only logged.
	/// </summary>
	private void getRallyItemListActionSuccess(MyControllerAction action){
		Debug.Log("getRallyItemListActionSuccess");
		
		if(UIController){
			UIController.hideCheckingUI();
		}
		
		AppServiceGetRallyItemListRespone response = action.resultObj as AppServiceGetRallyItemListRespone;
		
		ArrayList list = response.list;
		if (list != null) {

			Debug.LogWarning("user has propItemList!!!");
			
		}else{
			Debug.LogWarning("load user propItemList is null!!!");
			
		}
		
		loadShopPropList();
		
	}
	
	private void getRallyItemListActionFail(MyControllerAction action){
		Debug.Log("getRallyItemListActionFail");
		
		if(UIController){
			UIController.hideCheckingUI();
		}
		

		AppServiceGetRallyItemListRespone response = action.resultObj as AppServiceGetRallyItemListRespone;
		UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		if (UIController) {	
			// 如果服务器直接返回信息的话 就输出服务器的信息
			string msgStr;
			if(response._msg != string.Empty && response._msg != null){
				msgStr = response._msg;
			}else{
				Debug.LogWarning("Load Rally Item List Fail msg!!!");
				msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}

			UIController.showCheckingUI(msgStr,ControllerObjectState.Nowk_RetryExitBtn,ControllerObjectOperationType.ADialogPanel,new string[] {"Ok"},string.Empty);
		}
		isNeedAction = false;
	}
	
	private void onRetryActionWhenLoadRallyItemListError () {
		if(UIController){
			UIController.hideCheckingUI();
		}
	}
	
	private void onExitActionWhenLoadRallyItemListError () {
		if(UIController){
			UIController.hideCheckingUI();
		}
	}
	
	
	/// <summary>
	/// Always fetches the gold list; its success shows the rows as type 3.
	/// </summary>
	public void loadShopGoldList () {
		isNeedAction = true;
		
		if(shopPanelNowBtn != null){
			shopPanelNowBtn.transform.localPosition = new Vector3(56,shopPanelNowBtn.transform.localPosition.y,shopPanelNowBtn.transform.localPosition.z);
		}
		if(UIController){
			UIController.showCheckingUI(string.Empty,ControllerObjectState.Nowk_Boxing,ControllerObjectOperationType.AProcessPanel,null,string.Empty);
		}
		
		base.gameObject.SetActive(true);
		
		AppActions.GetShopGoldList action = new AppActions.GetShopGoldList(this);
		action.successCallBackFunc = getShopGoldListActionSuccess;
		action.failCallBackFunc = getShopGoldListActionFail;
		action.run();
	}
	
	private void getShopGoldListActionSuccess(MyControllerAction action){
		Debug.Log("getShopGoldListActionSuccess");
		
		if(UIController){
			UIController.hideCheckingUI();
		}
		
		AppServiceGetShopGoldListRespone actionResult = action.resultObj as AppServiceGetShopGoldListRespone;
		
 
		
		if(actionResult.list != null){
			if (!isShopPanelOnShow) {
				initShopList(actionResult.list,3);
			}else{
				showShopList(actionResult.list,3);
			}
			
		}else{
			Debug.LogWarning("getShopGoldList action list is null!!!");
		}
		
		
		// 并同 加载 其他的 购买项目
		if (!isShopPanelOnShow) {
			if (onLoadShopProductListFinish2DoEvent != null) {
				onLoadShopProductListFinish2DoEvent();
			}
			isShopPanelOnShow = true;
		}
		isNeedAction = false;
	}
	
	private void getShopGoldListActionFail(MyControllerAction action){
		Debug.Log("getShopGoldListActionFail");
		if(UIController){
			UIController.hideCheckingUI();
		}
		
		AppServiceGetShopGoldListRespone actionResult = action.resultObj as AppServiceGetShopGoldListRespone;
		UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadShopGoldListError;
		if (UIController) {	
			// 如果服务器直接返回信息的话 就输出服务器的信息
			string msgStr;
			if(actionResult._msg != string.Empty && actionResult._msg != null){
				msgStr = actionResult._msg;
			}else{
				Debug.LogWarning("Load Shop Gold List Fail msg!!!");
				msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}

			UIController.showCheckingUI(msgStr,ControllerObjectState.Nowk_RetryExitBtn,ControllerObjectOperationType.ADialogPanel,new string[] {"Ok"},string.Empty);
		}
		isNeedAction = false;
	}
	
	private void onRetryActionWhenLoadShopGoldListError () {
		if(UIController){
			UIController.hideCheckingUI();
		}
	}
	
	
	/// <summary>
	/// Always fetches the tili list; its success shows the rows as type 1.
	/// </summary>
	public void loadShopTiliList () {
		Debug.Log ("loadShopTiliListAction");
		isNeedAction = true;
		
		
		if(shopPanelNowBtn != null){
			shopPanelNowBtn.transform.localPosition = new Vector3(-124,shopPanelNowBtn.transform.localPosition.y,shopPanelNowBtn.transform.localPosition.z);
		}
		if(UIController){
			UIController.showCheckingUI(string.Empty,ControllerObjectState.Nowk_Boxing,ControllerObjectOperationType.AProcessPanel,null,string.Empty);
		}
		
		base.gameObject.SetActive(true);
		
		AppActions.GetShopTiliList action = new AppActions.GetShopTiliList(this);
		action.successCallBackFunc = loadShopTiliListActionSuccess;
		action.failCallBackFunc = loadShopTiliListActionFail;
		action.run();
	}
	
	private void loadShopTiliListActionSuccess(MyControllerAction action){
		Debug.Log("loadShopTiliListActionSuccess");
		
		if(UIController){
			UIController.hideCheckingUI();
		}
		
		AppServiceGetShopTiliListRespone actionResult = action.resultObj as AppServiceGetShopTiliListRespone;
		
		
			if(actionResult.list != null){
				// An empty or missing tili list opens a debug dialog instead of rows. The
				// first-show event and isShopPanelOnShow are still set below, so the next load
				// goes through showShopList.
				if(actionResult.list.Count > 0){
					if (!isShopPanelOnShow) {
						initShopList(actionResult.list,1);
					}else{
						showShopList(actionResult.list,1);
					}
				}else{
				
					Debug.LogWarning("ShopTiliList is null");
					UIController.retryCheckingBtnActionEvent = onExitActionWhenLoadShopTiliListActionError;
					if (UIController) {	
					

						UIController.showCheckingUI("Debug msg : Tili List Count 0",ControllerObjectState.Nowk_RetryExitBtn,ControllerObjectOperationType.ADialogPanel,new string[] {"Ok"},string.Empty);
					}
				}
			}else{
			
				Debug.LogWarning("ShopTiliList is null");
				UIController.retryCheckingBtnActionEvent = onExitActionWhenLoadShopTiliListActionError;
				if (UIController) {	

					UIController.showCheckingUI("Debug msg : NO Tili List",ControllerObjectState.Nowk_RetryExitBtn,ControllerObjectOperationType.ADialogPanel,new string[] {"Ok"},string.Empty);
				}
			}
			if (!isShopPanelOnShow) {
				if (onLoadShopProductListFinish2DoEvent != null) {
					onLoadShopProductListFinish2DoEvent();
				}
				isShopPanelOnShow = true;
			}
			isNeedAction = false;
	}
	
	private void loadShopTiliListActionFail(MyControllerAction action){
		Debug.Log("loadShopTiliListActionFail");
		
		if(UIController){
			UIController.hideCheckingUI();
		}
		
		AppServiceGetShopTiliListRespone actionResult = action.resultObj as AppServiceGetShopTiliListRespone;
		// Dismissing this dialog only hides it; no reload starts from here.
		UIController.retryCheckingBtnActionEvent = onExitActionWhenLoadShopTiliListActionError;
		if (UIController) {	
			// 如果服务器直接返回信息的话 就输出服务器的信息
			string msgStr;
			if(actionResult._msg != string.Empty && actionResult._msg != null){
				msgStr = actionResult._msg;
			}else{
				Debug.LogWarning("load Shop Tili List Fail msg!!!");
				msgStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}

			UIController.showCheckingUI(msgStr,ControllerObjectState.Nowk_RetryExitBtn,ControllerObjectOperationType.ADialogPanel,new string[] {"Ok"},string.Empty);
		}
		isNeedAction = false;
	}
	
	/// <summary>
	/// Hides the dialog, then starts the tili load again.
	/// </summary>
	private void onRetryActionWhenLoadShopTiliListActionError () {
		if(UIController){
			UIController.hideCheckingUI();
		}
		loadShopTiliList ();
	}
	
	private void onExitActionWhenLoadShopTiliListActionError () {
		if(UIController){
			UIController.hideCheckingUI();
		}
	}



}
