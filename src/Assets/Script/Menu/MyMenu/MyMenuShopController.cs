/*
 * Drives a pooled, animated vertical list that several menus share: shop cars and items, rally
 * records, rally items and arena matches. Each init method takes a snapshot of the clip panel's
 * range and position. It builds a pool of 20 rows once, binds the first rows to the data, parks
 * them at x = mItemsXPos and tweens the visible ones to x = 0 with staggered delays. finish2Do
 * then lays every row at 0 and turns dragging and clicks back on. showShopList swaps in new data
 * by sliding the visible rows out to twice mItemsXPos, after which finish2Do rebinds them and
 * slides them back in. Row clicks come back through SendMessage to the click actions, which open
 * the purchase confirm panel.
 */
using System;
using System.Collections;
using static MyTools;

using UnityEngine;
using Defines;

public class MyMenuShopController : MonoBehaviour {

		public GameObject UIController;
		public MainController mainController;
		public ShopConfirmController ShopConfirmPanel;
		public GameObject MainGrid;
		public GameObject MainPanel;
		public GameObject bottomGap;
		/// <summary>
		/// Row x while the row waits off to the right before sliding in to 0; when the content is
		/// swapped, rows are sent out to twice this value.
		/// </summary>
		public float mItemsXPos = 580f;
		/// <summary>
		/// Vertical pitch of one row. It also divides the clip height to give mDisplayItemsCount,
		/// and the scroll offset to give the top visible row.
		/// </summary>
		public float mItemHeight = 137f;
		public float mItemGap = 30f;			// 每个列表项之间的间隔，用于计算每个列表项的位置
		/// <summary>
		/// Duration in seconds of each row's slide tween.
		/// </summary>
		public float mItemMoveSpeed = 0.22f;
		public UILabel myPaimingLabel;
		public UILabel myFenshuLabel;
		public UILabel myChallengeTimeLabel;
		public UISprite myChallengeCarIcon;
		
		public CompititionResultInterface ComResultUI;
		
		public GameObject ArenaItemPrefab;
		
		private  ArrayList displayItemsList;								// 显示在list中的列表项
		/// <summary>
		/// Current data source, kept so finish2Do can rebind the rows after a slide-out finishes.
		/// </summary>
		private  ArrayList dataList;
		private int _pTopDisplayItemIndex;
		/// <summary>
		/// Index of the last row animated by moveItems; only that row's finished tween runs the
		/// finish logic.
		/// </summary>
		private  int _endDisplayItemIndex;
		/// <summary>
		/// Number of pool rows in use, min(data count, pool size); removeItems, setItemsClick and
		/// positItems each loop over this many.
		/// </summary>
		private int itemsCount;
		private  ArrayList spwanItemsList = new ArrayList();	// 已经生成的列表项实例（复用）
		private  bool _isSpwaned = false;										// 列表项是否已经生成
		/// <summary>
		/// Clip range and local position of MainPanel captured at init; resetPosition restores
		/// both, which undoes any scroll offset.
		/// </summary>
		private  Vector4 _mClipRange;
		private  Vector3 _mLocalPos;
		private int mDisplayItemsCount;										// 列表中实际放的下的列表项个数
		/// <summary>
		/// Selects how addShopListItems binds data: 1 cars, 4 rally records, 5 rally items, 6 and 7
		/// arena matches. Any other value binds shop items and passes the type on (2 gold, 3
		/// items).
		/// </summary>
		private int itemType = 0;
		
	
	/// <summary>
	/// Called with a car's pk while a type 1 list is bound, and its result sets the row's bought
	/// flag, so it must be assigned before initShopList shows cars.
	/// </summary>
	public GetItemDelegate onGetCheckCarListItemByPkEvent;

		// 我的排名 列表
		public void updateMyRallyRecord(int curChallengeTime){
			// Only refreshes the challenge count label; the list rows are left as they are.
			myChallengeTimeLabel.text = curChallengeTime.ToString();
		}
		
		/// <summary>
		/// Shows the rally ranking list (type 4) and fills the header labels with the player's own
		/// rank, score, challenge count and car icon.
		/// </summary>
		public void initRallyRecordList(ArrayList list, int curPaiming, int curFenshu, int curChallengeTime, string curChallengecarIcon){
			itemType = 4;
			
			myPaimingLabel.text = curPaiming.ToString();
			myFenshuLabel.text = curFenshu.ToString();
			myChallengeTimeLabel.text = curChallengeTime.ToString();
			
			//挑衅小车图标
			if( curChallengecarIcon == string.Empty)
            {
				// An empty icon name hides the icon.
				myChallengeCarIcon.gameObject.SetActive(false);
			}
			else
			{
				// A sprite name missing from the atlas falls back to vehicle_mini, and the icon is
				// then scaled to the atlas sprite's inner size.
				myChallengeCarIcon.gameObject.SetActive(true);
				myChallengeCarIcon.spriteName = curChallengecarIcon;
				if(myChallengeCarIcon.GetAtlasSprite()==null)
				{
					myChallengeCarIcon.spriteName = "vehicle_mini";
				}
				myChallengeCarIcon.transform.localScale = new Vector3(myChallengeCarIcon.GetAtlasSprite().inner.width, myChallengeCarIcon.GetAtlasSprite().inner.height, 1);
			}
			
			
			// carlist和listitem是为了在切换列表时，把之前拖的状态归0回到原点，这样列表回到顶端
			MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
				
			// Runs before the clip range is read below, so the snapshot and the visible row count
			// reflect whatever initClipPanel sets.
			gameObject.GetComponent<MyPanelController>().initClipPanel();
			_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
			_mLocalPos = MainPanel.transform.localPosition;
			float h = _mClipRange.w;
			// Rounded, not floored: a clip 600 high with 137-unit rows gives 4.38, so 4 rows; 650
			// gives 4.74, so 5.
			mDisplayItemsCount =  Mathf.RoundToInt(h / mItemHeight);	//刚好显示完的列表项可以是浮点数
			dataList = list;
			
			// Builds the 20-row pool only on the first init of any kind; later calls, even with
			// another prefab, reuse the existing rows. It runs before the null check, so the pool
			// exists even when no data came.
			spwan(20,"UI/UI_Menu_RallyItem");
			
		
		
			if(list == null){
				return;
			}
			
			// carlsit和listitem是为了在切换列表时，把之前一帧闪一下原来的内容归0回到原点，这样列表回到顶端
			removeItems();	
			resetPosition();
			addShopListItems(dataList);
			// Rows start at x = mItemsXPos, outside the view on the right, so the tween below
			// slides them in.
			positItems(mItemsXPos);
		
			MainPanel.GetComponent<UIDraggablePanel>().enabled = false;		// 在列表移动过程中禁止拖动
			setItemsClick(false);
			// Matches the end index moveItems computes for beginIndex 0, so finish2Do can tell
			// which row completes the entrance.
			_endDisplayItemIndex = 0 + mDisplayItemsCount;
			// Slides rows 0 through mDisplayItemsCount to x = 0 after a 0.5 s delay; finish2Do
			// then turns dragging and clicks back on.
			moveItems(0,0.5f,0.0f,"finish2Do");
		
		}
		
		// 商店内容
		public void initShopList(ArrayList list){
			// Here a null list returns before the pool or the clip snapshot is touched, unlike the
			// rally paths.
			if(list == null){
				return;
			}
			itemType = 1;
					
			_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
			_mLocalPos = MainPanel.transform.localPosition;
			float h = _mClipRange.w;
			mDisplayItemsCount =  Mathf.RoundToInt(h / mItemHeight);
			
			dataList = list;
			
			spwan(20, "UI/UI_Menu_ShopItem");
		
			// carlsit和listitem是为了在切换列表时，把之前一帧闪一下原来的内容归0回到原点，这样列表回到顶端
			removeItems();	
			resetPosition();
			addShopListItems(dataList);
			positItems(mItemsXPos);
		
			MainPanel.GetComponent<UIDraggablePanel>().enabled = false;		// 在列表移动过程中禁止拖动
			setItemsClick(false);
			_endDisplayItemIndex = 0 + mDisplayItemsCount;
			moveItems(0,0.5f,0.0f,"finish2Do");
		}
		
		/// <summary>
		/// Arena match list; a null list clears the rows. Tab 0 selects type 6 and any other tab
		/// type 7, and both bind through ArenaItem. The pool is cloned from the ArenaItemPrefab
		/// reference, not loaded from a Resources path.
		/// </summary>
		public void initCompititionList(ArrayList list){
		
			UIController.GetComponent<UIController>().hideCheckingUI();
			if(list == null){
				removeItems();
				return;
			}
			
			int tabIndex=NotificationButtonInterface.GetTabIndex();
			if(tabIndex == 0)
				itemType = 6;
			else
				itemType = 7;
					
			_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
			_mLocalPos = MainPanel.transform.localPosition;
			float h = _mClipRange.w;
			mDisplayItemsCount =  Mathf.RoundToInt(h / mItemHeight);
			
			dataList = list;
			
			spwan(20, ArenaItemPrefab);
		
			// carlsit和listitem是为了在切换列表时，把之前一帧闪一下原来的内容归0回到原点，这样列表回到顶端
			removeItems();	
			resetPosition();
			addShopListItems(dataList);
			positItems(mItemsXPos);
		
			MainPanel.GetComponent<UIDraggablePanel>().enabled = false;		// 在列表移动过程中禁止拖动
			setItemsClick(false);
			_endDisplayItemIndex = 0 + mDisplayItemsCount;
			moveItems(0,0.5f,0.0f,"finish2Do");
		}
		
		/// <summary>
		/// Same as initCompititionList but builds no pool, so it relies on rows spawned by an
		/// earlier init; with an empty pool itemsCount is 0 and no rows are shown.
		/// </summary>
		public void initCompititionList_MyChallenge(ArrayList list){
		
			UIController.GetComponent<UIController>().hideCheckingUI();
			if(list == null){
				removeItems();
				return;
			}
			
			int tabIndex=NotificationButtonInterface.GetTabIndex();
			
			if(tabIndex == 0)
				itemType = 6;
			else
				itemType = 7;
					
			_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
			_mLocalPos = MainPanel.transform.localPosition;
			float h = _mClipRange.w;
			mDisplayItemsCount =  Mathf.RoundToInt(h / mItemHeight);
			
			dataList = list;
			
			// carlsit和listitem是为了在切换列表时，把之前一帧闪一下原来的内容归0回到原点，这样列表回到顶端
			removeItems();	
			resetPosition();
			addShopListItems(dataList);
			positItems(mItemsXPos);
		
			MainPanel.GetComponent<UIDraggablePanel>().enabled = false;		// 在列表移动过程中禁止拖动
			setItemsClick(false);
			_endDisplayItemIndex = 0 + mDisplayItemsCount;
			moveItems(0,0.5f,0.0f,"finish2Do");
			
		}
		

		/// <summary>
		/// Switches to new data without rebuilding anything. The rows now in view slide out to x =
		/// 2 * mItemsXPos from the current top index; finish2Do then rebinds dataList with type
		/// listItemTpye and slides the new rows in from index 0. It relies on an earlier init
		/// having set mDisplayItemsCount and the clip snapshot.
		/// </summary>
		public void showShopList(ArrayList list, int listItemTpye){

			if(list == null){
				return;
			}
			
			if(UIController)
				UIController.GetComponent<UIController>().hideCheckingUI();
				
			itemType = listItemTpye;
			dataList = list;
			
			
			if(dataList != null){
				
			MainPanel.GetComponent<UIDraggablePanel>().enabled = false;		// 在列表移动过程中禁止拖动
			setItemsClick(false);
			
			// Example: with the panel scrolled 300 units above its snapshot and 137-unit rows, the
			// top index is 2 and the end index is 2 + mDisplayItemsCount.
			_pTopDisplayItemIndex = getCurTopDisplayItemIndex();
			_endDisplayItemIndex = _pTopDisplayItemIndex + mDisplayItemsCount;
			moveItems(_pTopDisplayItemIndex,0.0f,mItemsXPos*2,"finish2Do");
			
			}
		
		}
		
		
		/// <summary>
		/// Rally item list (type 5); like the rally record path, it spawns the pool before checking
		/// for null data.
		/// </summary>
		public void initRallyItemList(ArrayList list){
			
			itemType = 5;
					
			_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
			_mLocalPos = MainPanel.transform.localPosition;
			float h = _mClipRange.w;
			mDisplayItemsCount =  Mathf.RoundToInt(h / mItemHeight);
			
			dataList = list;
			
			spwan(20, "UI/UI_Menu_RallyDaojuItem");
		
			if(list == null){
				return;
			}
			
			// carlsit和listitem是为了在切换列表时，把之前一帧闪一下原来的内容归0回到原点，这样列表回到顶端
			removeItems();	
			resetPosition();
			addShopListItems(dataList);
			positItems(mItemsXPos);
		
			MainPanel.GetComponent<UIDraggablePanel>().enabled = false;		// 在列表移动过程中禁止拖动
			setItemsClick(false);
			_endDisplayItemIndex = 0 + mDisplayItemsCount;
			moveItems(0,0.5f,0.0f,"finish2Do");
			
		}
		
		/// <summary>
		/// 添加商店列表内容
		/// </summary>
		/// <param name="content">数据源</param>
		private void addShopListItems(ArrayList content){
			if(content == null){
				Debug.Log("list is null");
				return;
			}
			
			int i = 0;
			ArrayList tDisplayItemsList = new ArrayList();
			
			// 这里取最小是考虑到数据源的实际数比需要显示的列表项还少的情况
			if(content.Count < spwanItemsList.Count){
				itemsCount = content.Count;
			}else{
				itemsCount = spwanItemsList.Count;
			}
			// i and j advance together, so pool row j always shows content[j].
			for(int j=0;j<itemsCount;j++){
				(spwanItemsList[i] as GameObject).transform.parent = MainGrid.transform;
				(spwanItemsList[i] as GameObject).transform.localScale = new Vector3(1,1,1);
				(spwanItemsList[i] as GameObject).SetActive(true);
				
				if (itemType == 1){
					
					// 是否已购买该车
                    bool bFind = false;
                    // Looks up ownership by pk; j + 1 gives the row a 1-based position.
                    string find_pk = (content[j] as CarModel).pk;
                    bFind = onGetCheckCarListItemByPkEvent( find_pk);
					
					pushShopListContent(0, (content[j] as CarModel),(spwanItemsList[i] as GameObject).GetComponent<MyMenuShopItem>(), j + 1,bFind);
				}else if(itemType == 4){
					pushShopListContent((content[j] as RallyItemListModel), (spwanItemsList[i] as GameObject).GetComponent<MyMenuRallyItem>());
				}else if(itemType == 5){
					pushRallyItemListContent((content[j] as ShopItemListModel), (spwanItemsList[i] as GameObject).GetComponent<MyMenuShopItem>());	
				}else if(itemType == 6 || itemType == 7){
					
					pushShopListContent((content[j] as CompititionMatchItemModel),(spwanItemsList[i] as GameObject).GetComponent<ArenaItem>());
				}else{
					// Any other type goes to the shop-item binder, which picks the click action
					// for types 2 and 3.
					pushShopListContent((content[j] as ShopItemListModel), (spwanItemsList[i] as GameObject).GetComponent<MyMenuShopItem>(), j + 1,itemType);
				}
				// 放进待显示列表中
				tDisplayItemsList.Add(spwanItemsList[i] as GameObject);
				i++;
			}
			displayItemsList = tDisplayItemsList;
			Debug.Log("display last item index : " + displayItemsList.Count);
		}
		
		private void pushShopListContent(CompititionMatchItemModel model, ArenaItem itemC){
			
			itemC.InitArenaItem(model);
			
		}
		/// <summary>
		/// Sets no click action; the parameterless fixItemView it calls also fills the count label.
		/// </summary>
		private void pushRallyItemListContent(ShopItemListModel model, MyMenuShopItem itemC){
			itemC.target = gameObject;
			itemC.itemListModel = model;
			
			itemC.fixItemView();
		}
		
		private void pushShopListContent(int level, CarModel model, MyMenuShopItem itemC, int index,bool isBuyed){
			itemC.target = gameObject;
			// Clicks on car rows reach carlistItemClickAction through SendMessage from the row.
			itemC.functionName = "carlistItemClickAction";
	
			itemC.carMenuModel = model;
			
			itemC.fixItemView(index,isBuyed);
		}
		
		private void pushShopListContent(ShopItemListModel model, MyMenuShopItem itemC, int index, int type){
			itemC.target = gameObject;
			
			// For types other than 2 and 3, functionName keeps whatever value the row already had.
			if(type == 2){
				itemC.functionName = "goldlistItemClickAction";
			}else if(type == 3){
				itemC.functionName = "itemlistItemClickAction";
			}
			itemC.itemListModel = model;
			
			itemC.fixItemView(type);
		}
		
		
		private void pushShopListContent(RallyItemListModel model, MyMenuRallyItem itemC){
			itemC.target = gameObject;
			// An empty functionName makes clicks on the row do nothing.
			itemC.functionName = "";
	
			itemC.itemModel = model;
			
			itemC.fixItemView(AppUserDataManager.curUserId);
		}
		
		// 移动结束的回调
		private void finish2Do(UITweener obj){
			GameObject objClone = obj.gameObject;
			
			// 已到达底部
			if(_endDisplayItemIndex>=displayItemsList.Count){
				// Example: with 3 rows, an end index of 4 clamps to 2, the last row animated.
				_endDisplayItemIndex = displayItemsList.Count - 1;
			}
			
			if (objClone.name == ((GameObject)displayItemsList[_endDisplayItemIndex]).name)
			{
				if(objClone.transform.localPosition.x == 0){
					positItems(0);											// 先把内容放回到位置
					MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();		// 再把列表内容的位置归0
					// Dragging stays off when the rows don't fill the view, for example 3 rows
					// with 4 visible.
					if(displayItemsList.Count>=mDisplayItemsCount){
						MainPanel.GetComponent<UIDraggablePanel>().enabled = true;		// 可以拖动列表
					}
					resetPosition();
					setItemsClick(true);
					
				}else{
					// 换项
					updateContent(dataList);
					// After rebinding, the rows sit at mItemsXPos, so moveItems(0, 0, 0) slides
					// the new content in from the right with no initial delay.
					resetPosition();
					_endDisplayItemIndex = 0 + mDisplayItemsCount;
					moveItems(0,0.0f,0.0f,"finish2Do");
				}
			}
		}
	
		/// <summary>
		/// 生成一片列表项，如果某些会显示在list中再放到管理列表中
		/// </summary>
		/// <param name="count">个数</param>
		/// <param name="prefabName">列表项对象名</param>
		private void spwan(int count, string prefabName){
			if(_isSpwaned){
				return;
			}
			for(int i=0;i<count;i++){
				GameObject itemClone = (GameObject)Instantiate(Resources.Load(prefabName));
				itemClone.name = "spwanItem_" + i;
				itemClone.transform.parent = gameObject.transform;
				itemClone.transform.localScale = new Vector3(1,1,1);
				itemClone.SetActive(false);
				itemClone.layer = gameObject.layer;
				// 子对象
				foreach (Transform c in itemClone.transform)
				{
					c.gameObject.layer = itemClone.layer;
						
				}
				spwanItemsList.Add(itemClone);
			}
			_isSpwaned = true;
		}
		
		/// <summary>
		/// Same as the string overload, but clones a prefab reference.
		/// </summary>
		private void spwan(int count, GameObject prefabObject){
			if(_isSpwaned){
				return;
			}
			for(int i=0;i<count;i++){
				GameObject itemClone = (GameObject)Instantiate(prefabObject);
				itemClone.name = "spwanItem_" + i;
				itemClone.transform.parent = gameObject.transform;
				itemClone.transform.localScale = new Vector3(1,1,1);
				itemClone.SetActive(false);
				itemClone.layer = gameObject.layer;
				// 子对象
				foreach (Transform c in itemClone.transform)
				{
					c.gameObject.layer = itemClone.layer;
						
				}
				spwanItemsList.Add(itemClone);
			}
			_isSpwaned = true;
		}
		
		/// <summary>
		/// 列表显示范围归位，准备新一轮的换页滚动，并不是复位到列表顶端。
		/// </summary>
		/// 
		private void resetPosition(){
			// 让显示范围中心回到列表的中心
			UIPanel draggablePanel = MainPanel.GetComponent<UIPanel>();
			// Restores the snapshot taken by the most recent init.
			draggablePanel.clipRange = _mClipRange;
			MainPanel.transform.localPosition = _mLocalPos;
		}

		/// <summary>
		/// Turns the panel's upward scroll since the snapshot into a row index: floor(offset /
		/// mItemHeight), clamped to 0 when the panel sits at or below its start.
		/// </summary>
		private int getCurTopDisplayItemIndex(){
			float curMovePosY = MainPanel.transform.localPosition.y;
			curMovePosY = curMovePosY - _mLocalPos.y;
			int curTopDisplayItemIndex = Mathf.FloorToInt(curMovePosY/mItemHeight);
			if(curTopDisplayItemIndex<0){
				curTopDisplayItemIndex = 0;
			}
			
			return curTopDisplayItemIndex;
		}
		/// <summary>
		/// 把列表项放回到预生成池中
		/// </summary>
		private void removeItems(){
			if(spwanItemsList!=null){
				for(int i=0;i<itemsCount;i++){
					(spwanItemsList[i] as GameObject).transform.parent = gameObject.transform;
					(spwanItemsList[i] as GameObject).SetActive(false);
				}
				displayItemsList = null;
			}
		}
		
		/// <summary>
		/// 设置可见列表项是否可点击
		/// </summary>
		/// <param name="active">是否可点击</param>
		private void setItemsClick(bool active){
			// Turns the collider of each of the itemsCount displayed rows on or off.
			if(displayItemsList!= null && displayItemsList.Count > 0){
				for(int i=0; i < itemsCount; i++){
					(displayItemsList[i] as GameObject).collider.enabled = active;
				}
			}
		}
		
		/// <summary>
		/// 摆放列表项
		/// </summary>
		/// <param name="tPosX">实际显示中的x位置</param>
		private void positItems(float tPosX){
			if(displayItemsList!= null && displayItemsList.Count > 0){
				// Row i ends at y = -(mItemGap + i * mItemHeight); with 137 and 30, rows sit at
				// -30, -167 and -304.
				float itemGap = mItemHeight - mItemGap;			// 列表项的间隔
				for(int i=0; i < itemsCount; i++){
					itemGap -=  mItemHeight;
					
					((GameObject)displayItemsList[i]).transform.localPosition = new Vector3(tPosX,itemGap,0);
				}
				setBottomGap();
			}
		}
		
		/// <summary>
		/// 设置底部分割条的位置(列表最后一个列表下面的gap)
		/// </summary>
		private void setBottomGap(){
			if(bottomGap && displayItemsList!= null && displayItemsList.Count > 0){
				// Places the divider one row height plus one gap below the last row; a last row at
				// -304 gives -471.
				bottomGap.transform.localPosition = new Vector3(0, (displayItemsList[displayItemsList.Count-1] as GameObject).transform.localPosition.y - mItemHeight - mItemGap,0);
			}
		}
		
		/// <summary>
		/// 移动方法
		/// </summary>
		/// <param name="beginIndex">开始显示的显示项index</param>
		/// <param name="delay">延迟</param>
		/// <param name="finishMethod">结束回调</param>
		private void moveItems(int beginIndex,float delay,float tarPos,string finishMethod){
			// Animates rows beginIndex through beginIndex + mDisplayItemsCount inclusive, one more
			// than fit, clamped to the last row. Each later row starts 0.05 s after the one
			// before, for example 0.5, 0.55, 0.6.
			int endIndex = beginIndex + mDisplayItemsCount;
			if(endIndex>=displayItemsList.Count){
				endIndex = displayItemsList.Count - 1;
			}
			float delayTime = delay;
			// 小范围显示列表, +1是为了保证每个列表项都能动起来
			for(int i = beginIndex; i <=endIndex; i++){
				TweenPosition moveAction = (displayItemsList[i] as GameObject).GetComponent<TweenPosition>();
				// The tween is switched off before Begin restarts it toward tarPos; the row keeps
				// its y and z.
				moveAction.enabled = false;
				// 从右边进入
				Vector3 tarPosition = new Vector3(tarPos, (displayItemsList[i] as GameObject).transform.localPosition.y, (displayItemsList[i] as GameObject).transform.localPosition.z);
				moveAction.delay = delayTime;
				moveAction.duration = mItemMoveSpeed;
				TweenPosition.Begin((displayItemsList[i] as GameObject),moveAction.duration,tarPosition);
				// 回调
				moveAction.eventReceiver = gameObject;
				moveAction.callWhenFinished = finishMethod;
				
				//列表项进入延迟时间
				delayTime+=0.05f;
			}
		}
		
		/// <summary>
		/// 当前屏的移出动作完成时换页，调用该方法。
		/// </summary>
		/// <param name="content">新数据</param>
		private void updateContent(ArrayList content){
			// Called by finish2Do after a slide-out; rows are rebound in order from index 0, so
			// the scroll position is not kept.
			removeItems();
			addShopListItems(content);
			positItems(mItemsXPos);
		}
		
		/// <summary>
		/// 车辆列表项点击方法
		/// </summary>
		/// <param name="obj">列表项对象</param>
		private void carlistItemClickAction(GameObject obj){
			// 如果已购买该车，则直接返回

            if(obj.GetComponent<MyMenuShopItem>()!=null)
            {
            	// A visible bought icon, set from the ownership lookup at bind time, stops the
            	// purchase; a sender without MyMenuShopItem is ignored.
            	if(obj.GetComponent<MyMenuShopItem>().isBuyedIcon.enabled)
                {
            		Debug.Log("This Car is Buyed, so return!!!!!!!");
            		return;
            	}
			}
			else
			{
				return;
			}
		
			Debug.Log("buy car action");
			CarModel model = obj.GetComponent<MyMenuShopItem>().carMenuModel;
		
			// Stored for doBuyShopCarAcion, which the confirm panel calls when its buy button is
			// pressed; with no panel assigned, nothing opens.
			curCarlistItemClickModel = model;
			if(ShopConfirmPanel){
				ShopConfirmPanel.setShopConfirmWindow(model);
				ShopConfirmPanel.onShopConfirmWindowBuyBtnOnClickEvent = doBuyShopCarAcion;
			}
		}
		
		private CarModel curCarlistItemClickModel;
				
		private void doBuyShopCarAcion(){
			Debug.Log("buy car id :" + curCarlistItemClickModel.id);
		}
		
		/// <summary>
		/// 金币列表项点击方法
		/// </summary>
		/// <param name="obj">列表项对象</param>
		private void goldlistItemClickAction(GameObject obj){
			Debug.Log("buy gold action");
			// Reached through SendMessage from rows bound with type 2.
			ShopItemListModel model = obj.GetComponent<MyMenuShopItem>().itemListModel;
			
			curGoldlistItemClickModel = model;
			if(ShopConfirmPanel){
				ShopConfirmPanel.setShopConfirmWindow(model);
				ShopConfirmPanel.onShopConfirmWindowBuyBtnOnClickEvent = doBuyShopGoldAcion;
			}
		}
		
		private ShopItemListModel curGoldlistItemClickModel;
		private void doBuyShopGoldAcion(){
			Debug.Log("buy gold id :" + curGoldlistItemClickModel.id);
			
			string shopType = curGoldlistItemClickModel.id;					//	商店类型
			string itemCode = curGoldlistItemClickModel.pk;					//	物品编码
			string itemNum = curGoldlistItemClickModel.num.ToString();		//	商品数量
			string itemPrice = curGoldlistItemClickModel.money.ToString();	//	购买价格
		}
		
		/// <summary>
		/// 道具列表项点击方法
		/// </summary>
		/// <param name="obj">列表项对象</param>
		private void itemlistItemClickAction(GameObject obj){
			// Reached from rows bound with type 3; same flow as the gold action, with its own
			// stored model and callback.
			Debug.Log("buy Item action");
			ShopItemListModel model = obj.GetComponent<MyMenuShopItem>().itemListModel;
		
			curItemlistItemClickModel = model;
			if(ShopConfirmPanel){
				ShopConfirmPanel.setShopConfirmWindow(model);
				ShopConfirmPanel.onShopConfirmWindowBuyBtnOnClickEvent = doBuyShopItemAcion;
			}
		}
		private ShopItemListModel curItemlistItemClickModel;
		private void doBuyShopItemAcion(){
		
			Debug.Log("buy item id :" + curItemlistItemClickModel.id);
		
			string shopType = curItemlistItemClickModel.id;
			string itemCode = curItemlistItemClickModel.pk;
			string itemNum = curItemlistItemClickModel.num.ToString();
			string itemMoneyPrice = curItemlistItemClickModel.price.ToString();
			string itemGemPrice = curItemlistItemClickModel.gem.ToString();
		}
}
