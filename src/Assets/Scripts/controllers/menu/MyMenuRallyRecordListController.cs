/*
 * Loads a rally group's record list from the app service and slides it into a scrolling panel, or
 * shows the group's note in a second panel that shares the same viewport. Rows come from a pool of
 * prefab clones made once; addShopListItems binds records to them, positItems stacks them off
 * screen and moveItems tweens them sideways. Each tween reports to finish2Do, which acts when the
 * last tweened row ends: after a slide-in it enables dragging and clicks, and after a slide-out it
 * rebinds dataList and slides the rows back in. initRallyRecordList must run before showList,
 * since it sets the visible row count and the resting scroll state.
 */
using UnityEngine;
using System.Collections;
using Umeng;

public class MyMenuRallyRecordListController : MonoBehaviour {

	public UIController UIController;
	public MainController mainController;
	/// <summary>
	/// Its id goes into the list request, and its title and note fill the comment panel; when it is
	/// null, the request goes out without a groupId.
	/// </summary>
	public RallyGroupItemListModel curRallyGroupItemModel = null;
	//alert
	public UILabel noRecordMsg;
	//panel
	public GameObject CommentMainPanel;
	public GameObject RecordMainPanel;
	public GameObject commentTitBody;
	public UILabel commentTit;
	public UILabel commentContent;
	public GameObject RecordTitBody;
	public GameObject nowBtn;
	//performance
	public GameObject MainGrid;
	public GameObject MainPanel;
	public GameObject bottomGap;
	/// <summary>
	/// Rows wait at this x before sliding in to 0, and showList slides them out to twice this
	/// value.
	/// </summary>
	public float mItemsXPos = 580f;
	private ArrayList spwanItemsList = new ArrayList ();
	private ArrayList displayItemsList = null ;
	
	private ArrayList dataList = null;//list data
	private int _pTopDisplayItemIndex = 0;
	/// <summary>
	/// Index of the last row that moveItems tweened; finish2Do acts only on that row's tween.
	/// </summary>
	private int _endDisplayItemIndex = 0;
	
	private int itemsCount = 0;//实际使用了得预知列表数量
	
	
	public float mItemHeight = 137f;
	public float mItemGap = 30f;
	public float mItemMoveSpeed = 0.22f;
	private bool _isSpwaned = false;
	
	/// <summary>
	/// MainPanel's clip range and position at rest, which resetPosition restores to undo any
	/// scroll.
	/// </summary>
	private Vector4 _mClipRange;
	private Vector3 _mLocalPos;
	
	/// <summary>
	/// Rows that fit the clip height, rounded; e.g. a clip 600 high with rows 137 high gives
	/// round(4.38) = 4.
	/// </summary>
	private int mDisplayItemsCount = 0;
	
	public MyTools.MyDelegateVoidVoid onRallyRecordPanelOkBtnOnClickEvent = null;


	/// <summary>
	/// Shows the record tab with nowBtn moved to x = 230, returns shown rows to the pool and
	/// requests the list; one of the callbacks below takes the result.
	/// </summary>
	public void loadRallyRecordList(){
		if(nowBtn!=null){
			nowBtn.transform.localPosition = new Vector3(230f,nowBtn.transform.localPosition.y,nowBtn.transform.localPosition.z);
		}
		
		removeItems();
		CommentMainPanel.SetActive(false);
		RecordMainPanel.SetActive(true);
		commentTitBody.SetActive(false);
		RecordTitBody.SetActive(true);
		
		noRecordMsg.gameObject.SetActive(false);
		if(this.UIController){
			this.UIController.showCheckingUI(string.Empty,1,2,null,string.Empty);
		}
		gameObject.SetActive(true);
		var matchRequest = new AppServiceGetRallyListRequest();
		//v.2.3.6
		if(curRallyGroupItemModel != null){
			matchRequest.groupId = curRallyGroupItemModel.id;
		}else{
			Debug.LogWarning("rallyRecordListPanel curRallyGroupItemModel is null");
		}
		
		new AppActions.GetRallyList(this){
			request = matchRequest,
			successCallBackFunc = getRallyRecordListActionSuccess,
			failCallBackFunc = getRallyRecordListActionFail,
		}.run();
	}
	/// <summary>
	/// A null list shows the empty-list message and still goes through initRallyRecordList, which
	/// then only clears rows.
	/// </summary>
	private void getRallyRecordListActionSuccess(MyControllerAction action){
		Debug.Log("getRallyRecordListActionSuccess");
		if(this.UIController){
			this.UIController.hideCheckingUI();
		}
		var reApp = action.resultObj as AppServiceGetRallyListRespone;
		
		var tReList = reApp.paimingList;
		if(tReList != null ){
			//1.关闭checking界面
			//2.显示列表		
			initRallyRecordList(tReList);
			
		}else{
			string noRecordMsgStr = XMLTools.ReadItemText("NothingInList/RankingCompetition");
			noRecordMsg.text = noRecordMsgStr;
			noRecordMsg.gameObject.SetActive(true);
			initRallyRecordList(tReList);
			Debug.LogWarning("getRallyRecordList is null");
		}
	}
	/// <summary>
	/// Shows the server's message, or a localized fallback when it is null or empty, with one Ok
	/// button whose hook only hides the waiting UI.
	/// </summary>
	private void getRallyRecordListActionFail(MyControllerAction action){
		Debug.Log("getRallyRecordListActionFail");
		if(this.UIController){
			this.UIController.hideCheckingUI();
		}
		var reApp = action.resultObj as AppServiceGetRallyListRespone;
		this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenLoadRallyListError;
		if(this.UIController){
			string tErrorStr;
			if(reApp._msg != string.Empty && reApp._msg != null){
				tErrorStr = reApp._msg;
			}
			else{
				Debug.LogWarning("Load Rally Record List Fail msg!!!");
				tErrorStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			
			this.UIController.showCheckingUI(tErrorStr,
			                                 3,
			                                 1,
			                                 new string[]{ "Ok" },
			                                 string.Empty);
		}
	}
	private void onRetryActionWhenLoadRallyListError(){
		if(this.UIController){
			this.UIController.hideCheckingUI();
		}
	}
	private void onExitActionWhenLoadRallyListError(){
		if(this.UIController){
			this.UIController.hideCheckingUI();
		}
	}
	
	//--btnActionStart
	private void goRallyBtnOnClick(GameObject obj){
		if(onRallyRecordPanelOkBtnOnClickEvent != null){
			onRallyRecordPanelOkBtnOnClickEvent();

		}
	}
	private void cancelBtnOnClick(GameObject obj){
		hidePanel();
	}
	private void commentBtnOnClick(GameObject obj){
		initRallyComment();
	}
	private void recordBtnOnClick(GameObject obj){
		loadRallyRecordList();
	}
	//--btnActionEnd
	public void hidePanel(){
		BaseStackSequences_Controller.DoCloseObjectStatic(false);
		gameObject.SetActive(false);
	}
	/// <summary>
	/// The comment panel takes MainPanel's clip range and position, so it fills the same viewport;
	/// the record panel is hidden even when there is no group model.
	/// </summary>
	public void initRallyComment(){
		if(nowBtn!=null){
			nowBtn.transform.localPosition = new Vector3(-27f,nowBtn.transform.localPosition.y,nowBtn.transform.localPosition.z);
		}
		gameObject.SetActive(true);
		gameObject.GetComponent<MyPanelController>().initClipPanel();
		_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
		_mLocalPos = MainPanel.transform.localPosition;
		CommentMainPanel.transform.localPosition = _mLocalPos;
		CommentMainPanel.GetComponent<UIPanel>().clipRange = _mClipRange;
		
		RecordMainPanel.SetActive(false);
		RecordTitBody.SetActive(false);
		
		if(curRallyGroupItemModel != null){
			
			commentTit.text  = curRallyGroupItemModel.title;
			// Trims spaces and newlines at both ends, then indents with eight spaces.
			string strTemp = curRallyGroupItemModel.note.TrimStart(new char[]{' ', '\n'}).TrimEnd(new char[]{' ', '\n'}).Insert(0,"        ");
			commentContent.text = strTemp;
			// clipRange.w is the clip height, as in initRallyRecordList; dragging stays off while
			// the label's scaled height is below it.
			float tPanelWidth = CommentMainPanel.GetComponent<UIPanel>().clipRange.w;
			float tWidthScale = commentContent.relativeSize.y * commentContent.transform.localScale.y;
			if(tWidthScale < tPanelWidth){
				CommentMainPanel.GetComponent<UIDraggablePanel>().enabled = false;
			}else{
				CommentMainPanel.GetComponent<UIDraggablePanel>().enabled = true;
			}
			CommentMainPanel.SetActive(true);
			commentTitBody.SetActive(true);
		}else{
			Debug.LogWarning("curRallyGroupItemModel is null!!!");
		}
	}
	/// <summary>
	/// Snapshots the resting scroll state and fills the pool on first use. It then binds rows off
	/// screen, with dragging and clicks off until finish2Do ends the slide-in.
	/// </summary>
	public void initRallyRecordList(ArrayList list){
		MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
		gameObject.GetComponent<MyPanelController>().initClipPanel();
		_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
		_mLocalPos = MainPanel.transform.localPosition;

		float tMainPanelClipHeight = _mClipRange.w;

		mDisplayItemsCount = Mathf.RoundToInt(tMainPanelClipHeight / (mItemHeight));
		dataList = list;
		// Only the first call creates the 20 pooled rows, so at most 20 records are ever shown.
		this.spwan(20,"UI/UI_Menu_RallyItem");
		if(list == null){
			removeItems();
			return;
		}else{
			removeItems();
			resetPosition();
			addShopListItems(dataList);
			positItems(mItemsXPos);
			MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
			setItemsClick(false);
			_endDisplayItemIndex = 0 + mDisplayItemsCount;
			moveItems(0,0.5f,0,"finish2Do");
		}
	}
	
	/// <summary>
	/// Rows from the current top visible index slide out, then finish2Do rebinds dataList and
	/// slides rows in from index 0. A null list returns before the waiting UI is hidden.
	/// </summary>
	public void showList(ArrayList list){
		
		if(list == null)//v.2.0.5
			return;
		if(this.UIController){
			this.UIController.hideCheckingUI();
		}
		dataList = list;
		if(dataList != null){
			MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
			setItemsClick(false);
			_pTopDisplayItemIndex = getCurTopDisplayItemIndex();
			_endDisplayItemIndex = _pTopDisplayItemIndex + mDisplayItemsCount;
			moveItems(_pTopDisplayItemIndex,0,mItemsXPos * 2,"finish2Do");
		}
	}	
	/// <summary>
	/// Binds min(content.Count, pool size) records in order; e.g. 25 records and 20 rows show the
	/// first 20. The itemsCount set here bounds later loops over displayItemsList.
	/// </summary>
	private void addShopListItems(ArrayList content)
	{
		if (content == null)
		{
			Debug.Log("list is null");
			return;
		}
		int pI = 0;
		ArrayList tList = new ArrayList();
		if(content.Count < spwanItemsList.Count){
			itemsCount = content.Count;
		}else{
			itemsCount = spwanItemsList.Count;
		}
		for (int i = 0;i < itemsCount;++i){
			
			(spwanItemsList[pI] as GameObject).transform.parent = MainGrid.transform;
			(spwanItemsList[pI] as GameObject).transform.localScale = new Vector3(1f,1f,1f);
			(spwanItemsList[pI] as GameObject).SetActive(true);
			pushShopListContent(content[i] as RallyItemListModel,(spwanItemsList[pI] as GameObject).GetComponent<MyMenuRallyItem>());
			tList.Add(spwanItemsList[pI] as GameObject);
			++pI;
		}
		displayItemsList = tList;
		Debug.Log("display last item index : "+displayItemsList.Count);
	}
	private void pushShopListContent(RallyItemListModel model,MyMenuRallyItem itemC){
		itemC.target = this.gameObject;
		itemC.functionName = string.Empty;
		itemC.itemModel = model;
		itemC.fixItemView(AppUserDataManager.curUserId);
	}

	/// <summary>
	/// Every tweened row calls this, but only the row at _endDisplayItemIndex, clamped to the last
	/// row, counts. Pool names are unique, so the name test finds that row.
	/// </summary>
	private void finish2Do(UITweener obj){
		GameObject gobj = obj.gameObject;

		if(_endDisplayItemIndex >= displayItemsList.Count){
			_endDisplayItemIndex = displayItemsList.Count - 1;
		}
		if(gobj.name == (displayItemsList[_endDisplayItemIndex] as GameObject).name){
			// x = 0 means the slide-in ended: all rows snap to 0, including untweened ones,
			// dragging returns only when the rows fill the view, and clicks come back.
			if(gobj.transform.localPosition.x == 0){
				
				positItems(0);
				MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
				//v.2.0.5 滑动消失问题
				if(displayItemsList.Count >= mDisplayItemsCount)
					MainPanel.GetComponent<UIDraggablePanel>().enabled = true;
				resetPosition();
				setItemsClick(true);
			}else{
				//先换位置
				updateContent(dataList);
				//再回原点
				resetPosition();
				// The slide-out ended and the rows were rebound at mItemsXPos with the scroll
				// reset. They now slide in from index 0 with no delay and return here at x = 0.
				_endDisplayItemIndex = 0 + mDisplayItemsCount;
				moveItems(0,0,0,"finish2Do");
			}
		}
	}

	/// <summary>
	/// Creates count inactive clones named spwanItem_0 onward under this object; the layer is
	/// copied to each clone and to its direct children only.
	/// </summary>
	private void spwan(int count,string prefabName){
		if(_isSpwaned)
			return;
		for(int i = 0 ; i < count; ++i)
		{
			GameObject clone = (GameObject)Instantiate(Resources.Load(prefabName));
			clone.name = "spwanItem_" + i;
			clone.transform.parent = this.gameObject.transform;
			clone.transform.localScale = new Vector3(1f,1f,1f);
			clone.SetActive(false);
			clone.layer = this.gameObject.layer;
			
			foreach(Transform child in clone.transform){
				child.gameObject.layer = clone.layer;
			}
			spwanItemsList.Add(clone);
		}
		_isSpwaned = true;
	}
	private void resetPosition(){

		UIPanel mPanel = MainPanel.GetComponent<UIPanel>();
		mPanel.clipRange = _mClipRange;
		MainPanel.transform.localPosition = _mLocalPos ;
	}
	
	/// <summary>
	/// Whole rows scrolled past; e.g. 300 above rest with rows 137 high gives floor(2.19) = 2.
	/// Negative offsets clamp to 0.
	/// </summary>
	private int getCurTopDisplayItemIndex(){
		float tMainPanelCurPosY = MainPanel.transform.localPosition.y;
		tMainPanelCurPosY -= _mLocalPos.y;
		int tRaw = Mathf.FloorToInt(tMainPanelCurPosY / mItemHeight);
		if(tRaw < 0){
			tRaw = 0;
		}
		return tRaw;
	}
	private void removeItems(){
		if(displayItemsList != null){
			for(int i = 0 ; i < itemsCount ; ++i){
				(displayItemsList[i] as GameObject).transform.parent = this.gameObject.transform;
				(displayItemsList[i] as GameObject).SetActive(false);
			}
			displayItemsList = null;
		}
	}
	private void setItemsClick(bool active){
		for(int i = 0; i < itemsCount; ++i){
			(displayItemsList[i] as GameObject).collider.enabled = active;
		}
	}
	/// <summary>
	/// Row i sits at y = -mItemGap - i * mItemHeight, which gives -30, -167, -304 with the
	/// defaults.
	/// </summary>
	private void positItems(float tPosX){
		float tItemPosY = mItemHeight - mItemGap;
		for(int i = 0; i < itemsCount; ++i){
			tItemPosY -= mItemHeight;
			(displayItemsList[i] as GameObject).transform.localPosition = new Vector3(tPosX,tItemPosY,0);
		}
		setBottomGap();
	}
	/// <summary>
	/// bottomGap goes one row height plus the gap below the last row; e.g. -304 - 137 - 30 = -471.
	/// </summary>
	private void setBottomGap(){
		if(bottomGap && displayItemsList != null && displayItemsList.Count > 0){
			bottomGap.SetActive(true);
			bottomGap.transform.localPosition = new Vector3(0,(this.displayItemsList[displayItemsList.Count - 1] as GameObject).transform.localPosition.y - mItemHeight - mItemGap, 0);
		}
	}
	/// <summary>
	/// Tweens rows beginIndex to beginIndex + mDisplayItemsCount inclusive, clamped to the last
	/// row, so 4 visible rows tween 5. Each row starts 0.05 seconds after the previous one, so the
	/// last row ends last.
	/// </summary>
	private void moveItems(int beginIndex,float delay,float tarPos,string finishMethod){
		int endIndex = beginIndex + mDisplayItemsCount;
		if(endIndex >= displayItemsList.Count){
			endIndex = displayItemsList.Count - 1;
		}
		float realDelay = delay;
		for(int i = beginIndex ; i <= endIndex ; ++i ){
			TweenPosition itemTweenPos = (displayItemsList[i] as GameObject).GetComponent<TweenPosition>();
			itemTweenPos.enabled = false;
			Vector3 tEndPos = new Vector3(tarPos,(this.displayItemsList[i] as GameObject).transform.localPosition.y,(this.displayItemsList[i] as GameObject).transform.localPosition.z);
			itemTweenPos.delay = realDelay;
			itemTweenPos.duration = mItemMoveSpeed;
			TweenPosition.Begin((displayItemsList[i] as GameObject),itemTweenPos.duration,tEndPos);
			itemTweenPos.eventReceiver = this.gameObject;
			itemTweenPos.callWhenFinished = finishMethod;
			realDelay +=0.05f;
		}
	}

	private void updateContent(ArrayList content){
		removeItems();
		addShopListItems(content);
		positItems(mItemsXPos);
	}
}
