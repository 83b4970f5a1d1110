/*
 * Fills a scrollable list of the player's copilots from a pool of 20 objects built from one
 * prefab. Each pooled object gets its click function and both dialog views when it is spawned.
 * initMyCopilot caches the panel's clip range and position and binds up to 20 models to pooled
 * objects in order. It then places them at mItemsXPos and tweens them to x = 0, 0.05 s apart.
 * rallyItemFinish2Do turns dragging and clicks back on once the last tweened item arrives. The
 * pool is spawned on the first call and reused for every later list.
 */
using UnityEngine;
using System.Collections;

public class MyCopilotItemListController : MonoBehaviour {
	
	public GameObject UIController = null;
	
	public GameObject MainGrid;
	public GameObject MainPanel;
	public GameObject bottomGap;
	
	/*--------------------------*/
	
	public GameObject ItemPrefabeObject = null;
	[HideInInspector]
	public GameObject 	ItemClickSendMessageObject = null;
	public string 	ItemClickSendMessageFunction = string.Empty;

	/// <summary>
	/// Both views are handed to each MyCopilot at spawn time, so reassigning these fields later
	/// does not reach existing items.
	/// </summary>
	public CopilotCharacterDialogView CopilotCharacterDialogView_View;
	
	public CopilotCharacterDialogView CopilotCharacterDialogView_Use;

	private ArrayList displayItemsList;								//Item显示的列表
	
	private ArrayList dataList;	
	
	public float mItemsXPos = 530f;
	public float mItemHeight = 140f;
	public float mItemGap = 30f;
	public float mItemMoveSpeed = 0.6f;			//Item移动速度
	
	private int _pTopDisplayItemIndex;
	private int _endDisplayItemIndex;
	private int itemsCount;
	private bool _isSpwaned;
	
	private Vector4 _mClipRange;
	
	private Vector3 _mLocalPos;
	
	
	private int mDisplayItemsCount;			//界面上显示的Item数目
	
	private GameObject rallyItemOnClickObj;

	/// <summary>
	/// Filled once by spwan and kept; removeItems only hides these objects.
	/// </summary>
	private ArrayList spwanItemsList = new ArrayList();				//生成的备用Item列表

	
		
	public void initMyCopilot(ArrayList list)
	{	
		MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
		
		gameObject.GetComponent<MyPanelController>().initClipPanel();
		
		_mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
		_mLocalPos = MainPanel.transform.localPosition;
		
		float tClipRangeH = _mClipRange.w;
		
		// Number of item slots the clipped panel shows, rounded to the nearest whole item.
		mDisplayItemsCount = Mathf.RoundToInt(tClipRangeH/mItemHeight);
		
		dataList = list;
		
		// Spawning comes before the null check, so even a null first list builds the pool; later
		// calls return at once because _isSpwaned stays true.
		spwan(20, ItemPrefabeObject);
		
		// A null list hides every pooled item; itemsCount is set to the number that were on
		// display, or 0.
		if(list == null)
		{
			if(displayItemsList!=null)
			{		
				itemsCount = displayItemsList.Count;
			}
			else
			{
				itemsCount = 0;
			}
			
			removeItems();
			return;
		}
		
		// Items are hidden and the panel is put back at its cached position before the new list is
		// bound.
		removeItems();
		resetPosition();
		addShopListItems(dataList);
		positItems(mItemsXPos);
		
		MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
		setItemsClick(false);
		
		// End index of the first tween pass; the finish handler clamps it to the list size.
		_endDisplayItemIndex = 0 + mDisplayItemsCount;
		moveItems(0, 0.5f, 0f, "rallyItemFinish2Do");
	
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
		
		// itemsCount = min(content.Count, pool size): 25 models still show 20 items.
		if(content.Count < spwanItemsList.Count)
		{
			itemsCount = content.Count;
		}
		else
		{
			itemsCount = spwanItemsList.Count;
		}
		
		for(int j=0; j<itemsCount; j++)
		{
			(spwanItemsList[i] as GameObject).transform.parent = MainGrid.transform;
			(spwanItemsList[i] as GameObject).transform.localScale = new Vector3(1f, 1f, 1f);
			(spwanItemsList[i] as GameObject).SetActive(true);
			
			// The cast with as gives null for entries of another type, and that null is passed on
			// to InitMyCopilot.
			pushShopListContent(content[j] as MyCopilotItemListModel, (spwanItemsList[i] as GameObject).GetComponent<MyCopilot>());
			tTempDisplayItemsList.Add(spwanItemsList[i] as GameObject);
			i++;
		}
		
		displayItemsList = tTempDisplayItemsList;
		
		Debug.Log("display last item index : "+displayItemsList.Count);
	}
	
	private void pushShopListContent(MyCopilotItemListModel model, MyCopilot itemC)
	{
		itemC.DataRecovery();
		
		itemC.InitMyCopilot(model);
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
	/// Needs rallyItemOnClickObj from rallyItemListItemClickAction. The count changes only for a
	/// matching pk and a non-zero count, but the collider is always re-enabled.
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
	private void rallyItemFinish2Do(UITweener obj)
	{
		// Acts only when the finishing item is the last one moveItems tweened, matched by its
		// unique spwanItem_ name.
		GameObject tObj = obj.gameObject;
		
		if(_endDisplayItemIndex >= displayItemsList.Count)
		{
			_endDisplayItemIndex = displayItemsList.Count - 1;
		}
		
		if(tObj.name == (displayItemsList[_endDisplayItemIndex] as GameObject).name)
		{
			// Arrived at x = 0: every item snaps there and the panel is restored. Dragging is
			// enabled only if the list fills the visible slots, then clicks are enabled.
			if(tObj.transform.localPosition.x == 0)
			{
				positItems(0);
				MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
				
				if(displayItemsList.Count >= mDisplayItemsCount)
				{
					MainPanel.GetComponent<UIDraggablePanel>().enabled = true;
				}
				
				resetPosition();
				setItemsClick(true);
			}
			else
			{
				// Not at x = 0: the content is rebuilt and the slide-in replays from index 0 with
				// no initial delay.
				updateContent(dataList);
				resetPosition();
				
				_endDisplayItemIndex = 0 + mDisplayItemsCount;
				moveItems(0, 0f, 0f, "rallyItemFinish2Do");
			}
		}
	}
	
	//生成备用的Item
	private void spwan(int count, GameObject prefabObject)
	{
		if(_isSpwaned)
		{
			return;
		}
		
		if(prefabObject == null)
		{
			Debug.LogError("The PrefabObject is Null");
			return;
		}
		
		// The prefab is made active first, so clones start active and are hidden below.
		if(!prefabObject.activeSelf)
		{
			prefabObject.SetActive(true);
		}
		
		for(int i=0; i<count; i++)
		{
			GameObject insObject = (GameObject)Instantiate(prefabObject);
			UIButtonMessage insMsg = insObject.GetComponent<UIButtonMessage>();
			insMsg.target = insObject;
			
			// Each item sends its click to itself under ItemClickSendMessageFunction.
			insMsg.functionName = ItemClickSendMessageFunction;
			
			insObject.GetComponent<MyCopilot>().CopilotCharacterDialogView_Use = this.CopilotCharacterDialogView_Use;
			insObject.GetComponent<MyCopilot>().CopilotCharacterDialogView_View = this.CopilotCharacterDialogView_View;
			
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
	
	//生成备用的Item
	private void spwan(int count, string prefabName)
	{
		if(_isSpwaned)
		{
			return;
		}
		
		for(int i=0; i<count; i++)
		{
			// Loads the prefab from Resources by name; these items get no click wiring and no
			// dialog views.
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
		float tYOff = MainPanel.transform.localPosition.y;
		tYOff -= _mLocalPos.y;
		
		// Scroll offset in whole items, floored and kept at 0 or more: 300 / 140 gives 2.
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
		// Walks the whole pool rather than itemsCount, so every object is hidden and put back
		// under this controller.
		for (int i = 0; i < spwanItemsList.Count; i++) {
			(spwanItemsList[i] as GameObject).transform.parent = gameObject.transform;
			(spwanItemsList[i] as GameObject).SetActive(false);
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
		// Items step down by mItemHeight from -mItemGap: -30, -170, -310 with the default sizes.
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
		// The count check stops an empty list from reading index -1.
		if(bottomGap && displayItemsList.Count > 0)
		{
			bottomGap.transform.localPosition = new Vector3(
				0f,
				(displayItemsList[displayItemsList.Count - 1] as GameObject).transform.localPosition.y - mItemHeight - mItemGap, 
				0f
			);
		}
	}
	
	
	private void moveItems(int beginIndex, float delay, float tarPos, string finishMethod)
	{
		// Tweens from beginIndex to beginIndex + mDisplayItemsCount, capped at the last item, with
		// each start 0.05 s after the previous one.
		int tEndIndex = beginIndex + mDisplayItemsCount;
		
		if(tEndIndex >= displayItemsList.Count)
		{
			tEndIndex = displayItemsList.Count - 1;
		}
		
		float tDelay = delay;
		
		for(int i = beginIndex; i <= tEndIndex; i++)
		{
			TweenPosition tTween = (displayItemsList[i] as GameObject).GetComponent<TweenPosition>();
			tTween.enabled = false;
			
			Vector3 tPos = new Vector3(
				tarPos,
				(displayItemsList[i] as GameObject).transform.localPosition.y,
				(displayItemsList[i] as GameObject).transform.localPosition.z
			);
			
			tTween.delay = tDelay;
			tTween.duration = mItemMoveSpeed;
			TweenPosition.Begin(displayItemsList[i] as GameObject, tTween.duration, tPos);
			
			// Every tween reports to finishMethod on this object, which acts only for the last
			// one.
			tTween.eventReceiver = gameObject;
			tTween.callWhenFinished = finishMethod;
			
			tDelay += 0.05f;
		}
	}

	
	//更新显示数据
	private void updateContent(ArrayList content)
	{
		// Rebinds without touching the panel; the caller calls resetPosition afterwards.
		removeItems();
		addShopListItems(content);

		positItems(mItemsXPos);
	}
	
//------------------------------------------
}
