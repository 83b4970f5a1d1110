/*
 * Drives a scrolling shop list that reuses a pool of 20 item objects. The pool is instantiated
 * once, bound to as many data entries as it can hold, stacked vertically, and slid in by staggered
 * position tweens. finish2Do, the tween callback, watches for the last moved row. When that row
 * lands at x 0, the list is settled, and dragging and clicks are switched on. Otherwise the rows
 * were sliding out for a content switch, so the content is rebound and slid back in. A click on an
 * item opens ShopConfirmController with that item's model and registers the buy callback.
 */
using UnityEngine;
using System.Collections;

public class MyMenuShopTiliController : MonoBehaviour {
	public GameObject UIController;
	public MainController mainController;
	public ShopConfirmController ShopConfirmPanel;
	public GameObject MainGrid;
	public GameObject MainPanel;
	public GameObject bottomGap;
	public float mItemsXPos = 580;
	public float mItemHeight = 137;
	public float mItemGap = 30;
	public float mItemMoveSpeed = 0.22f;
	public UILabel myPaimingLabel;
	public UILabel myFenshuLabel;
	public UILabel myChallengeTimeLabel;
	public UISprite myChallengeCarIcon;
	public CompititionResultInterface ComResultUI;
	/// <summary>
	/// Pool of instantiated rows, filled once by spwan and only ever added to; its size caps how
	/// many rows can show.
	/// </summary>
	private ArrayList spwanItemsList = new ArrayList();
	/// <summary>
	/// Pool entries currently parented under MainGrid, in data order; null between removeItems and
	/// addShopListItems.
	/// </summary>
	private ArrayList displayItemsList;
	private ArrayList dataList;
	private int _pTopDisplayItemIndex;
    /// <summary>
    /// Last row moved by the current tween batch; finish2Do reacts only to this row's tween.
    /// </summary>
    private int _endDisplayItemIndex;
	/// <summary>
	/// Number of bound rows, the smaller of data count and pool size; the loops in removeItems,
	/// setItemsClick and positItems run up to it.
	/// </summary>
	private int itemsCount;
	
	private bool _isSpwaned;
		
	/// <summary>
	/// Resting clip range and panel position, captured at init; resetPosition restores them to undo
	/// drag scrolling.
	/// </summary>
	private Vector4 _mClipRange;
	private Vector3 _mLocalPos;
	/// <summary>
	/// Rows that fit in the clip height, rounded: a height of 548 with mItemHeight 137 gives 4.
	/// </summary>
	private int mDisplayItemsCount;
	private int itemType;
	
	public MyTools.GetItemDelegate onGetCheckCarListItemByPkEvent;

	//cur tili get item click model
	private ShopItemListModel curTiliListItemClickModel;

	public void updateMyRallyRecord(int curChallengeTime){
		myChallengeTimeLabel.text = curChallengeTime.ToString();
	}
	//init tili list (when init scene first to init)
	public void initShopList(ArrayList list){
		if(list==null){
			return;	
		}
		//param init
		itemType = 1;
		// Captures the resting panel state before anything moves it, because resetPosition depends
		// on it.
		_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
		_mLocalPos = MainPanel.transform.localPosition;
        float _mPanelHeight = _mClipRange.w;
        mDisplayItemsCount = Mathf.RoundToInt(_mPanelHeight / mItemHeight);
		dataList = list;
		
		//sapwn items
		spwan(20, "UI/UI_Menu_ShopItem");
		//clear before
		removeItems();
		//reset 
		resetPosition();
		//fix content
		addShopListItems(dataList);
		positItems(mItemsXPos);
		// Dragging and item clicks stay off while the rows tween in; finish2Do switches them back
		// on.
		MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
        setItemsClick(false);
		_endDisplayItemIndex = 0 + mDisplayItemsCount;
		//show upate panel action
		moveItems(0, 0.5f, 0,"finish2Do");
	}
	//show tili list (when switch  car touring list)
	public void showShopList(ArrayList list,int listItemTpye){
		if(list==null){
			return;	
		}
		if(UIController){
			UIController.GetComponent<UIController>().hideCheckingUI();
		}

		//param init
		itemType = listItemTpye;
		dataList = list;
		
		if(dataList!=null){
			MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
			setItemsClick(false);
			
			// Only rows from the current top of the scrolled view slide out, to mItemsXPos * 2.
			// finish2Do then rebinds the content and slides the new rows in from mItemsXPos.
			_pTopDisplayItemIndex = getCurTopDisplayItemIndex();
			_endDisplayItemIndex = _pTopDisplayItemIndex + mDisplayItemsCount;
			moveItems(_pTopDisplayItemIndex, 0, mItemsXPos * 2,"finish2Do");
		}
	}
	//fix shop tili list panel 
	public void initShopTiliList(ArrayList list){
		if(list==null){
			return;	
		}else{
			// Unlike initShopList, this also activates the panel and asks for the tili item
			// prefab.
			gameObject.SetActive(true);
		}
		//param init
		itemType = 1;
		_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
		_mLocalPos = MainPanel.transform.localPosition;
        float _mPanelHeight = _mClipRange.w;
        mDisplayItemsCount = Mathf.RoundToInt(_mPanelHeight / mItemHeight);
		dataList = list;
		
		//sapwn items
		spwan(20, "UI/UI_Menu_ShopTiliItem");
		//clear before
		removeItems();
		//reset 
		resetPosition();
		//fix content
		addShopListItems(dataList);
		positItems(mItemsXPos);
		MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
        setItemsClick(false);
		_endDisplayItemIndex = 0 + mDisplayItemsCount;
		//show upate panel action
		moveItems(0, 0.5f, 0,"finish2Do");
	}

	private void ShopTiliPanelBackBtnOnClick(GameObject obj){
		//close
		gameObject.SetActive(false);
	}
	//(fix tili line)
	private void addShopListItems(ArrayList content)
	{
		if(content==null){
			Debug.Log("list is null");
			return;	
		}
		
		var count = 0;
		ArrayList itemsList = new ArrayList();
       
		//check 
		if(content.Count<spwanItemsList.Count){
			itemsCount = content.Count;
		}else{
			itemsCount = spwanItemsList.Count;
		}
		
		for(int i=0;i<itemsCount;i++)
		{
			//add item to parent
			(spwanItemsList[count] as GameObject).transform.parent = MainGrid.transform;
			(spwanItemsList[count] as GameObject).transform.localScale = new Vector3(1,1,1);
			(spwanItemsList[count] as GameObject).SetActive(true);
			//fix content
			pushShopListContent(content[i] as ShopItemListModel,(spwanItemsList[count] as GameObject).GetComponent<MyMenuShopItem>());
			//add to display item list 
			itemsList.Add((spwanItemsList[count] as GameObject));
			count++;
		}
		displayItemsList = itemsList;
		Debug.Log("display last item index : " + displayItemsList.Count);
	}
	private void pushShopListContent(ShopItemListModel model,MyMenuShopItem itemC)
	{
		//fix model
		itemC.target = gameObject;
		itemC.functionName = "tiliListItemClickAction";
		itemC.itemListModel = model;
		itemC.fixTiliItemView();
	}

	/// <summary>
	/// finish 2 do
	/// </summary>
	/// <param name="obj"></param>
	private void finish2Do(UITweener obj) {
		GameObject go = obj.gameObject;
			//check out of end
		if(_endDisplayItemIndex>=displayItemsList.Count){
			_endDisplayItemIndex = displayItemsList.Count-1;
		}
		// Delays grow by 0.05 s per row, so the last moved row finishes last. It is matched by its
		// pool name. An x of 0 means the rows finished sliding in.
		if (go.name == (displayItemsList[_endDisplayItemIndex] as GameObject).name) {
			if(go.transform.localPosition.x==0){
				// Settled: snaps all rows to x 0 and resets the drag offset and panel before
				// enabling dragging and clicks.
				positItems(0);
				MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
				MainPanel.GetComponent<UIDraggablePanel>().enabled = true;
				resetPosition();
				setItemsClick(true);

			}else{
				// Slid out: binds the new dataList, restores the panel to the top, and slides the
				// first visible rows in with no delay.
				updateContent(dataList);
				resetPosition();
				_endDisplayItemIndex = 0 + mDisplayItemsCount;
				moveItems(0, 0, 0,"finish2Do");
			}
		}
	}

	//fix init spawn init the car item pool can use sapwn it to quick get
	private void spwan(int count, string prefabName) {
		if (_isSpwaned){
			return;
		}

		for (var i = 0; i < count; i++) {
			GameObject go = (GameObject)Instantiate(Resources.Load(prefabName));
			go.name = "spwanItem_" + i;
			go.transform.parent = gameObject.transform;
			go.transform.localScale = new Vector3(1,1,1);
			go.SetActive(false);
			//init tranform layer
			go.layer = gameObject.layer;
			foreach (Transform child in go.transform){
				child.gameObject.layer = go.layer;
			}
			spwanItemsList.Add(go);
		}
		_isSpwaned = true;
	}
	
	private void resetPosition() {
		UIPanel _mMainPanel = MainPanel.GetComponent<UIPanel>();
		_mMainPanel.clipRange = _mClipRange;
		MainPanel.transform.localPosition = _mLocalPos;
	}
	
	private int getCurTopDisplayItemIndex(){
		//get the panel pos and move it to 0
		float pY = MainPanel.transform.localPosition.y ;
		pY -= _mLocalPos.y;
		int pIndex = Mathf.FloorToInt(pY / mItemHeight);
		if(pIndex<0){
			pIndex = 0;	
		}
		return pIndex;
	}
	
	// remove move panel items from scene
	private void removeItems() {
		// Returns the bound rows to this object and hides them, so they stay in the pool for
		// reuse.
		if(displayItemsList!=null){
			for (var i = 0; i < itemsCount; i++) {
				(displayItemsList[i] as GameObject).transform.parent =  gameObject.transform;
				(displayItemsList[i] as GameObject).SetActive(false);
			}
			displayItemsList = null;
		}
	}
	
	private void setItemsClick(bool active){
		for (var i = 0; i < itemsCount; i++) {
			((GameObject)displayItemsList[i]).collider.enabled = active;
		}
	}
	
	private void positItems(float tPosX) {
		// Rows stack downward one mItemHeight apart, starting at -mItemGap: with 137 and 30 they
		// land at -30, -167 and -304.
		float delta = mItemHeight -mItemGap;
		
		for (var i = 0; i < itemsCount; i++) {
			delta -= mItemHeight;
			((GameObject)displayItemsList[i]).transform.localPosition = new Vector3(tPosX, delta, 0);
		}
		setBottomGap();
	}
	
	private void setBottomGap() {
		if(bottomGap){
			// Puts bottomGap one row plus a gap below the last row: a last row at -304 gives
			// -304-137-30 = -471.
			bottomGap.transform.localPosition = new Vector3(0,(displayItemsList[displayItemsList.Count-1] as GameObject).transform.localPosition.y-mItemHeight-mItemGap,0);
		}
	}
	
	private void moveItems(int beginIndex, float delay, float tarPos,string  finishMethod) {
		// Moves rows beginIndex through beginIndex + mDisplayItemsCount inclusive, one more than
		// fit, clamped to the last row. Each row starts 0.05 s after the previous one.
		int endIndex = beginIndex + mDisplayItemsCount;
		if(endIndex>=displayItemsList.Count){
			endIndex = displayItemsList.Count -1;	
		}
		float tmpDelay =  delay;

		for (var i = beginIndex; i <= endIndex; i++) {
			TweenPosition tween = ((GameObject)displayItemsList[i]).GetComponent<TweenPosition>();
			// Disabling first stops any running tween before Begin restarts it toward the new x; y
			// and z are kept.
			tween.enabled = false;
			Vector3 vto = new Vector3(tarPos, ((GameObject)displayItemsList[i]).transform.localPosition.y,((GameObject)displayItemsList[i]).transform.localPosition.z);
			
			tween.delay = tmpDelay;
			tween.duration = mItemMoveSpeed;
			TweenPosition.Begin(((GameObject)displayItemsList[i]), tween.duration, vto);
			tween.eventReceiver = gameObject;
			tween.callWhenFinished = finishMethod;
			tmpDelay+=0.05f;
		}
	}

	//fix list update
	private void updateContent(ArrayList content){
		removeItems();
		addShopListItems(content);
		positItems(mItemsXPos);
	}

	//tili list item click action 
	void tiliListItemClickAction(GameObject obj){
		Debug.Log("buy tili action");
		// Stores the clicked model so the buy callback can read it later. Each click replaces the
		// confirm window's callback rather than adding to it.
		ShopItemListModel model =  obj.GetComponent<MyMenuShopItem>().itemListModel;
		curTiliListItemClickModel = model;
		if(ShopConfirmPanel){
			ShopConfirmPanel.setShopConfirmWindow(model);
			ShopConfirmPanel.onShopConfirmWindowBuyBtnOnClickEvent = new MyTools.MyDelegateVoidVoid(doBuyShopTiliAcion);
		}
	}

	void doBuyShopTiliAcion(){
		// Runs from the confirm window's buy button and reads the model stored by the last click.
		Debug.Log("buy tili id :" + curTiliListItemClickModel.id);
		
		string  itemId    = curTiliListItemClickModel.id;
		string  itemPk    = curTiliListItemClickModel.pk;
		string  itemCount = curTiliListItemClickModel.num.ToString();
		string  price     = curTiliListItemClickModel.price.ToString();
		string  itemPrice = curTiliListItemClickModel.gem.ToString();
	}
}
