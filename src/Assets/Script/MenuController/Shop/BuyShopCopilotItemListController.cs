/*
 * Shows the shop's copilot list by pooling up to 20 item objects and sliding them into view. For
 * each non-null list, initBuyShopCopilot destroys the old pool and spawns a new one, choosing the
 * random-item prefab or the normal prefab per entry. Then addShopListItems binds each entry to the
 * pooled object at the same index, and positItems stacks them at mItemsXPos. moveItems tweens the
 * visible window to x = 0 with staggered delays, and BuyShopCopilotItemItemFinish2Do re-enables
 * dragging and clicks when the last tweened item arrives. These methods share displayItemsList,
 * itemsCount and the cached clip range and panel position.
 */
using UnityEngine;
using System.Collections;
//商店界面里的增送乘客界面
public class BuyShopCopilotItemListController : MonoBehaviour {
	
	public GameObject UIController = null;
	
	public GameObject MainGrid;
	public GameObject MainPanel;
	public GameObject bottomGap;
	
	/*--------------------------*/
	
	public GameObject ItemPrefabeObject = null;
	[HideInInspector]
	public GameObject 	ItemClickSendMessageObject = null;
	public string 	ItemClickSendMessageFunction = string.Empty;
    
    public CopilotCharacterDialogView CopilotCharacterDialogView;
	
	
	/// <summary>
	/// Prefab used instead of ItemPrefabeObject for entries that IsTypeEqualRandomAboutCopilot
	/// reports as random.
	/// </summary>
	public GameObject PrefabRandomItemObject;

	public string RandomItemClickSendMessageFunction;
	public GameObject RandomDialogObject;
	


	
	/// <summary>
	/// Owned by this controller: each non-null list passed to initBuyShopCopilot destroys and
	/// rebuilds these objects.
	/// </summary>
	private ArrayList spwanItemsList = new ArrayList();				//生成的备用Item列表
	private ArrayList displayItemsList;								//Item显示的列表
	
	private ArrayList dataList;	
	
	public float mItemsXPos = 530f;
	public float mItemHeight = 140f;
	public float mItemGap = 30f;
	public float mItemMoveSpeed = 0.6f;			//Item移动速度
	
	private int _pTopDisplayItemIndex;
	private int _endDisplayItemIndex;
	/// <summary>
	/// min(data count, pool size); every loop over displayItemsList uses it as its bound.
	/// </summary>
	private int itemsCount;
	private bool _isSpwaned;
	
	private Vector4 _mClipRange;
	
	private Vector3 _mLocalPos;
	
	
	private int mDisplayItemsCount;			//界面上显示的Item数目
	
	private GameObject rallyItemOnClickObj;



		
	public void initBuyShopCopilot(ArrayList list)
	{
		UIController.GetComponent<UIController>().hideCheckingUI();
		
		// A null list only hides the current items; the pool and the panel layout are left as they
		// are.
		if(list == null)
		{
			removeItems();
			return;
		}
		
		// The panel is reset before its clip range and position are cached, so resetPosition later
		// restores this starting state.
		MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
		gameObject.GetComponent<MyPanelController>().initClipPanel();
		
		_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
		_mLocalPos = MainPanel.transform.localPosition;
		
		float tClipRangeH = _mClipRange.w;
		
		// Visible slots, rounded: a clip height of 600 with mItemHeight 140 gives RoundToInt(4.29)
		// = 4.
		mDisplayItemsCount = Mathf.RoundToInt(tClipRangeH/mItemHeight);
		
		// dataList must be set before spwan, which reads it for both the object count and the
		// prefab of each index.
		dataList = list;
		// The pool is rebuilt because each pooled object's component type matches the entry at its
		// index in the list it was spawned for.
		foreach(GameObject item in spwanItemsList)
		{
			Destroy(item);
		}
		spwanItemsList.Clear();
		_isSpwaned = false;
		spwan(20, ItemPrefabeObject,PrefabRandomItemObject);
		
		removeItems();
		resetPosition();
		addShopListItems(dataList);
		positItems(mItemsXPos);
		
		// Dragging and clicks stay off until the slide-in finishes.
		MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
		setItemsClick(false);
		
		// Equals the last index moveItems will tween from 0, so the finish handler can spot the
		// final item.
		_endDisplayItemIndex = 0 + mDisplayItemsCount;
		moveItems(0, 0.5f, 0f, "BuyShopCopilotItemItemFinish2Do");
	
	}
	
	private void addShopListItems(ArrayList content)
	{
		if(content == null)
		{
			Debug.Log("list is null");
			return;
		}
		
		int i = 0;
		ArrayList tTempDisplayItemsList = new ArrayList();
		
		// Entries beyond the spawned pool are not shown.
		if(content.Count < spwanItemsList.Count)
		{
			itemsCount = content.Count;
		}
		else
		{
			itemsCount = spwanItemsList.Count;
		}
		
		BaseItem_Copilot baseC = new BaseItem_Copilot();
		
		for(int j=0; j<itemsCount; j++)
		{
			(spwanItemsList[i] as GameObject).transform.parent = MainGrid.transform;
			(spwanItemsList[i] as GameObject).transform.localScale = new Vector3(1f, 1f, 1f);
			(spwanItemsList[i] as GameObject).SetActive(true);
			
			ShopCopilotItemListModel myModel=null;
			myModel = content[j] as ShopCopilotItemListModel;
			
			// Entry j goes to pooled object j, whose prefab spwan chose with this same check.
			bool IsEqual= baseC.IsTypeEqualRandomAboutCopilot(myModel);
			
			if(IsEqual)
			{
				pushShopListContentAboutRadom(content[j] as ShopCopilotItemListModel, (spwanItemsList[i] as GameObject).GetComponent<BuyShopCopilotRandomItem>());
			}
			else
			{	
				pushShopListContent(content[j] as ShopCopilotItemListModel, (spwanItemsList[i] as GameObject).GetComponent<BuyShopCopilot>());	
			}
			
			tTempDisplayItemsList.Add(spwanItemsList[i] as GameObject);
			i++;
		}
		
		displayItemsList = tTempDisplayItemsList;
		
		Debug.Log("display last item index : "+displayItemsList.Count);
	}
	
	//To shop item
	private void pushShopListContent(ShopCopilotItemListModel model, BuyShopCopilot itemC)
	{
		itemC.DataRecovery();
		
		itemC.InitBuyShopCopilot(model);
	}
	
	private void pushShopListContentAboutRadom(ShopCopilotItemListModel model, BuyShopCopilotRandomItem itemC)
	{
		itemC.DataRecovery();
		itemC.InitRandomItem(model);
	}
	
	//To Rally item
	private void pushRallyItemListContent(ShopItemListModel model, MyMenuShopItem itemC)
	{
		itemC.target = gameObject;
		itemC.itemListModel = model;
		itemC.fixItemView();
		itemC.functionName = "rallyItemListItemClickAction";
	}
	
	/// <summary>
	/// Needs rallyItemListItemClickAction to have stored rallyItemOnClickObj. The count changes
	/// only for a matching pk and a non-zero count, but the collider is re-enabled in every case.
	/// </summary>
	public void updateRallyItemOnBuyActionFinish(string pk, int count)
	{
		ShopItemListModel tModel = rallyItemOnClickObj.GetComponent<MyMenuShopItem>().itemListModel;
		
		if(tModel.pk == pk)
		{
			if(count != 0)
			{
				tModel.num = count;
				rallyItemOnClickObj.GetComponent<MyMenuShopItem>().fixItemView();
			}
		}
		
		rallyItemOnClickObj.collider.enabled = true;
	}
	
	private void rallyItemListItemClickAction(GameObject obj)
	{
		rallyItemOnClickObj = obj;
		// The collider stays off until updateRallyItemOnBuyActionFinish turns it back on, blocking
		// repeated clicks.
		obj.collider.enabled = false;
	
		Debug.Log(obj.name + "rally item list item on click!!!");
		
		ShopItemListModel tItemModel = obj.GetComponent<MyMenuShopItem>().itemListModel;
		
		if(UIController && tItemModel != null)
		{
		}
		else
		{
			Debug.LogWarning("rallyItemListItemClick no model");
		}
	}

//------------------------------------------
	private void BuyShopCopilotItemItemFinish2Do(UITweener obj)
	{
		// Every tweened item calls this when it finishes; only the item at _endDisplayItemIndex
		// triggers the work below.
		GameObject tObj = obj.gameObject;
		
		// Clamped like moveItems' end index: 3 items with 4 slots gives index 2.
		if(_endDisplayItemIndex >= displayItemsList.Count)
		{
			_endDisplayItemIndex = displayItemsList.Count - 1;
		}
		
		if(tObj.name == (displayItemsList[_endDisplayItemIndex] as GameObject).name)
		{
			// At x = 0 the slide-in is done. All items snap to x = 0, including those past the
			// tweened window that are still at mItemsXPos.
			if(tObj.transform.localPosition.x == 0)
			{
				positItems(0);
				MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
				
				// Dragging is enabled only when the list fills at least the visible slots.
				if(displayItemsList.Count >= mDisplayItemsCount)
				{
					MainPanel.GetComponent<UIDraggablePanel>().enabled = true;
				}
				
				resetPosition();
				setItemsClick(true);
			}
			else
			{
				// Otherwise the content is rebound and the slide-in replays from index 0 with no
				// initial delay.
				updateContent(dataList);
				resetPosition();
				
				_endDisplayItemIndex = 0 + mDisplayItemsCount;
				moveItems(0, 0f, 0f, "BuyShopCopilotItemItemFinish2Do");
			}
		}
	}
	
	//生成备用的Item
	private void spwan(int count, GameObject prefabObject,GameObject prefabeRandomObject = null)
	{
		// The pool is not refilled until initBuyShopCopilot clears _isSpwaned.
		if(_isSpwaned)
		{
			return;
		}
		
		if(prefabObject == null)
		{
			Debug.LogError("The PrefabObject is Null");
			return;
		}
		
		if(!prefabObject.activeSelf)
		{
			prefabObject.SetActive(true);
		}
		
		BaseItem_Copilot baseC = new BaseItem_Copilot();
		for(int i=0; i<count; i++)
		{
			GameObject insObject = null;
			// The pool never outgrows dataList: 5 entries create 5 objects even when count is 20.
			if(i>=dataList.Count)break;
					
			ShopCopilotItemListModel myModel=null;
					
			myModel = dataList[i] as ShopCopilotItemListModel;		
			bool IsEqual  =	baseC.IsTypeEqualRandomAboutCopilot(myModel);
					
					
			if(IsEqual)
			{
				insObject = (GameObject)Instantiate(prefabeRandomObject);
			}
			else
			{
				insObject = (GameObject)Instantiate(prefabObject);	
			}
	
			// Each button sends its click to the item itself, under the function name for its
			// kind.
			UIButtonMessage insMsg = insObject.GetComponent<UIButtonMessage>();
			insMsg.target = insObject;
			if(!IsEqual)
			{
			    BuyShopCopilot buyShopCopilot =  insObject.GetComponent<BuyShopCopilot>();
				buyShopCopilot.CopilotCharacterDialogView = CopilotCharacterDialogView;
				insMsg.functionName = ItemClickSendMessageFunction;
			}
			else
			{
			    BuyShopCopilotRandomItem BuyShopCopilotR =  insObject.GetComponent<BuyShopCopilotRandomItem>();
				BuyShopCopilotR.RandomDialog = RandomDialogObject;
				insMsg.functionName = RandomItemClickSendMessageFunction;
				BuyShopCopilotR.UIController = UIController.GetComponent<UIController>();
			}
			
			insObject.name = "spwanItem_" + i;
			insObject.transform.parent = gameObject.transform;
			insObject.transform.localScale = new Vector3(1f, 1f, 1f);
			// Spawned hidden under this controller and on its layer; addShopListItems moves them
			// under MainGrid when they are used.
			insObject.SetActive(false);
			insObject.layer = gameObject.layer;
			
			foreach(Transform child in insObject.transform)
			{
				child.gameObject.layer = insObject.layer;
			}

			spwanItemsList.Add(insObject);
		}
		
		_isSpwaned = true;
	}
	
	//生成备用的Item
	private void spwan(int count, string prefabName)
	{
		if(_isSpwaned)
		{
			return;
		}
		
		for(int i=0; i<count; i++)
		{
			// Loads one prefab from Resources for every object, with no random-item split and no
			// click wiring.
			GameObject insObject	=	(GameObject)Instantiate(	Resources.Load(prefabName)	);
			insObject.name = "spwanItem_" + i;
			insObject.transform.parent = gameObject.transform;
			insObject.transform.localScale = new Vector3(1f, 1f, 1f);
			insObject.SetActive(false);
			insObject.layer = gameObject.layer;
			foreach(Transform child in insObject.transform)
			{
				child.gameObject.layer = insObject.layer;
			}
			spwanItemsList.Add(insObject);
		}
		_isSpwaned = true;
	}
	
	
	//重置位置
	private void resetPosition()
	{
		UIPanel myPanel = MainPanel.GetComponent<UIPanel>();
		myPanel.clipRange = _mClipRange;
		MainPanel.transform.localPosition = _mLocalPos;
	}
	
	private int getCurTopDisplayItemIndex()
	{
		// Scroll offset divided by item height, floored and kept at 0 or more: an offset of 300
		// with 140-high items gives 2.
		float tYOff = MainPanel.transform.localPosition.y;
		tYOff -= _mLocalPos.y;
		
		int tTopIndex = Mathf.FloorToInt(tYOff/mItemHeight);
		
		if(tTopIndex < 0)
		{
			tTopIndex = 0;
		}
		
		return tTopIndex;
	}
	
	
	//隐藏Items
	private void removeItems()
	{
		if(displayItemsList == null)
		{
			return;
		}
		
		// Pooled items go back under this controller and are hidden; the pool itself is kept.
		for(int i=0; i<itemsCount; i++)
		{
			(displayItemsList[i] as GameObject).transform.parent = gameObject.transform;
			(displayItemsList[i] as GameObject).SetActive(false);
		}
		
		displayItemsList = null;
	}

	
	//Item Collider
	private void setItemsClick(bool active)
	{
		for(int i=0; i<itemsCount; i++)
		{
			(displayItemsList[i] as GameObject).collider.enabled = active;
		}
	}

	//生成Items表面的几何数据
	private void positItems(float tPosX)
	{
		// Starts at mItemHeight - mItemGap, so with 140 and 30 the items sit at y = -30, -170,
		// -310 and so on.
		float yOffset = mItemHeight - mItemGap;
		
		for(int i=0; i<itemsCount; i++)
		{
			yOffset -= mItemHeight;
			(displayItemsList[i] as GameObject).transform.localPosition = new Vector3(tPosX, yOffset, 0f);
		}
		
		setBottomGap();
	}
	
	
	private void setBottomGap()
	{
		if(bottomGap)
		{
			// Places bottomGap one item height plus a gap below the last item: -310 - 140 - 30 =
			// -480 for three items.
			bottomGap.transform.localPosition = new Vector3(
				0f,
				(displayItemsList[displayItemsList.Count - 1] as GameObject).transform.localPosition.y - mItemHeight - mItemGap, 
				0f
			);
		}
	}
	
	
	private void moveItems(int beginIndex, float delay, float tarPos, string finishMethod)
	{
		// Tweens up to mDisplayItemsCount + 1 items, capped at the last one: with 4 slots and 10
		// items, indices 0 to 4 move.
		int tEndIndex = beginIndex + mDisplayItemsCount;
		
		if(tEndIndex >= displayItemsList.Count)
		{
			tEndIndex = displayItemsList.Count - 1;
		}
		
		float tDelay = delay;
		
		for(int i = beginIndex; i <= tEndIndex; i++)
		{
			TweenPosition tTween = (displayItemsList[i] as GameObject).GetComponent<TweenPosition>();
			// The tween is disabled before TweenPosition.Begin restarts it toward tarPos, changing
			// x only.
			tTween.enabled = false;
			
			Vector3 tPos = new Vector3(
				tarPos,
				(displayItemsList[i] as GameObject).transform.localPosition.y,
				(displayItemsList[i] as GameObject).transform.localPosition.z
			);
			
			tTween.delay = tDelay;
			tTween.duration = mItemMoveSpeed;
			TweenPosition.Begin(displayItemsList[i] as GameObject, tTween.duration, tPos);
			
			// Each tween reports to finishMethod on this object, which acts only for the last one.
			tTween.eventReceiver = gameObject;
			tTween.callWhenFinished = finishMethod;
			
			// Start times step by 0.05 s: 0.5, 0.55, 0.6 on the first pass.
			tDelay += 0.05f;
		}
	}

	
	//更新显示数据
	private void updateContent(ArrayList content)
	{
		// Rebinds the pooled items and lays them out at mItemsXPos again, ready for another
		// slide-in.
		removeItems();
		addShopListItems(content);

		positItems(mItemsXPos);
	}
	
//------------------------------------------
}
