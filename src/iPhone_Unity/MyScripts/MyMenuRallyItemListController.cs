/*
 * Shows one of three lists in the same pooled, slide-in column: shop items from initRallyItemList,
 * and competition entries from initBuyShopCopilot and initCompititionList_MyChallenge. Each init
 * sets itemType, captures the clip range and position, spawns a 20-row pool, binds rows in
 * addShopListItems and slides the visible ones in. rallyItemFinish2Do, called as each row tween
 * ends, unlocks dragging and clicks once the last row lands, or rebuilds and slides in again after
 * a slide-out. The pool is built by whichever init runs first and reused by later ones whatever
 * prefab they name.
 */
using UnityEngine;
using System.Collections;

public class MyMenuRallyItemListController : MonoBehaviour {

    public GameObject UIController = null;
    public GameObject MainGrid;
    public GameObject MainPanel;
    public GameObject bottomGap;

        //ui 参数
    public float mItemsXPos = 580;
    public float mItemHeight = 137;
    public float mItemGap = 30;
    public float mItemMoveSpeed = 0.22F;

    private ArrayList spwanItemsList = new ArrayList();
    private ArrayList displayItemsList = null;
    private ArrayList dataList = null;

    private int _pTopDisplayItemIndex;
    private int _endDisplayItemIndex;
    private int itemsCount;
    private bool _isSpwaned = false;
    private Vector4 _mClipRange;
    private Vector3 _mLocalPos;
    private int mDisplayItemsCount = 0;
    /// <summary>
    /// Set by each init and read by addShopListItems to choose how rows are bound.
    /// </summary>
    private int itemType = 0;
    public CompititionResultInterface ComResultUI;
    /// <summary>
    /// Prefab cloned by the GameObject overload of spwan, which only
    /// initCompititionList_MyChallenge calls.
    /// </summary>
    public GameObject MyChallengePrefab;
    /// <summary>
    /// 当前针对动画的对象
    /// </summary>
    private GameObject rallyItemOnClickObj = null;

    /// <summary>
    /// Competition list built from the prefab at UI/CompititionItem/MyCopilotItem. Unlike
    /// initRallyItemList it does not reset the drag panel or clip first, so the captured values are
    /// whatever the panel holds now; a null list clears the shown rows.
    /// </summary>
    public void initBuyShopCopilot(ArrayList list)
    {
        UIController.GetComponent<UIController>().hideCheckingUI();
        if(list == null)
        {
            removeItems();
            return;
        }
        // Tab 0 marks rows CompititionFinish, any other tab CompititionMine; addShopListItems
        // binds both the same way.
        int tabIndex = NotificationButtonInterface.GetTabIndex();
        if (tabIndex == 0)
        {
            itemType = (int)MyTools.ItemClickType.CompititionFinish;
        }
        else
        {
            itemType = (int)MyTools.ItemClickType.CompititionMine;
        }
        _mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
        _mLocalPos = MainPanel.transform.localPosition;
        float dH = _mClipRange.w;

        mDisplayItemsCount = Mathf.RoundToInt(dH / mItemHeight);
        this.dataList = list;
        spwan(20, "UI/CompititionItem/MyCopilotItem");
        removeItems();
        resetPosition();
        addShopListItems(this.dataList);
        positItems(mItemsXPos);
        MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
        setItemsClick(false);
        _endDisplayItemIndex = 0 + mDisplayItemsCount;
        moveItems(0, 0.5F, 0, "rallyItemFinish2Do");
    }

    /// <summary>
    /// Same flow as initBuyShopCopilot, but a pool not yet built is cloned from MyChallengePrefab.
    /// </summary>
    public void initCompititionList_MyChallenge(ArrayList list)
    {
        UIController.GetComponent<UIController>().hideCheckingUI();
        if (list == null)
        {
            removeItems();
            return;
        }
        int tabIndex = NotificationButtonInterface.GetTabIndex();
        if (tabIndex == 0)
        {
            itemType = (int)MyTools.ItemClickType.CompititionFinish;
        }
        else
        {
            itemType = (int)MyTools.ItemClickType.CompititionMine;
        }
        _mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
        _mLocalPos = MainPanel.transform.localPosition;
        float dH = _mClipRange.w;

        mDisplayItemsCount = Mathf.RoundToInt(dH / mItemHeight);
        this.dataList = list;
        spwan(20, MyChallengePrefab);
        removeItems();
        resetPosition();
        addShopListItems(this.dataList);
        positItems(mItemsXPos);
        MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
        setItemsClick(false);
        _endDisplayItemIndex = 0 + mDisplayItemsCount;
        moveItems(0, 0.5F, 0, "rallyItemFinish2Do");
    }

    /// <summary>
    /// Shop item list with itemType Daoju. The drag panel and clip are reset before capture, so
    /// resetPosition restores the unscrolled view; a null list returns after spawning and leaves
    /// the current rows in place.
    /// </summary>
    public void initRallyItemList(ArrayList list)
    {
        itemType = (int)MyTools.ItemClickType.Daoju;
        MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
        this.gameObject.GetComponent<MyPanelController>().initClipPanel();
        _mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
        _mLocalPos = MainPanel.transform.localPosition;
        float dH = _mClipRange.w;

        // Visible rows = clip height / row height, rounded: 411 / 137 = 3.
        mDisplayItemsCount = Mathf.RoundToInt(dH / mItemHeight);
        this.dataList = list;
        spwan(20, "UI/UI_Menu_RallyDaojuItem");
        if (list == null)
        {
            return;
        }
        removeItems();
        resetPosition();
        addShopListItems(this.dataList);
        positItems(mItemsXPos);
        MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
        setItemsClick(false);
        _endDisplayItemIndex = 0 + mDisplayItemsCount;
        // The first row waits 0.5 s; each later row starts 0.05 s after the one before.
        moveItems(0, 0.5F, 0, "rallyItemFinish2Do");
    }





    /// <summary>
    /// 添加到 list grid
    /// </summary>
    private void addShopListItems(ArrayList content)
    {
        // Binds the first itemsCount entries, at most the 20 pooled rows, to rows in order. A null
        // content leaves displayItemsList and itemsCount as they were.
        if (content == null)
        {
            Debug.Log("list is null");
            return;
        }
        int index = 0;
        ArrayList displayItemsListArray = new ArrayList();
        if (content.Count < spwanItemsList.Count)
        {
            itemsCount = content.Count;
        }
        else
        {
            itemsCount = spwanItemsList.Count;
        }
        for (int i = 0; i < itemsCount; i++)
        {
            (spwanItemsList[index] as GameObject).transform.parent = MainGrid.transform;
            (spwanItemsList[index] as GameObject).transform.localScale = new Vector3(1, 1, 1);
            (spwanItemsList[index] as GameObject).SetActive(true);
            // Daoju rows expect ShopItemListModel entries and a MyMenuShopItem component;
            // competition rows expect CompititionMatchItemModel and MyChallengeItem. Any other
            // itemType activates the row without binding it.
            if (itemType == (int)MyTools.ItemClickType.Daoju)
            {
                pushRallyItemListContent(content[i] as ShopItemListModel, (spwanItemsList[index] as GameObject).GetComponent<MyMenuShopItem>());
            }
            else if(itemType == (int)MyTools.ItemClickType.CompititionFinish || itemType == (int)MyTools.ItemClickType.CompititionMine)
            {
                pushShopListContent(content[i] as CompititionMatchItemModel, (spwanItemsList[index] as GameObject).GetComponent<MyChallengeItem>());
            }
            displayItemsListArray.Add((spwanItemsList[index] as GameObject));
            index++;
        }
        displayItemsList = displayItemsListArray;
        Debug.Log("display last item index : " + displayItemsList.Count);
    }
    /// <summary>
    /// No click target is set here; MyChallengeItem.InitMyChallengeItem draws the row from the
    /// model.
    /// </summary>
    private void pushShopListContent(CompititionMatchItemModel model, MyChallengeItem itemC)
    {
        itemC.InitMyChallengeItem(model);
    }
    /// <summary>
    /// Routes the row's clicks to rallyItemListItemClickAction on this object.
    /// </summary>
    private void pushRallyItemListContent(ShopItemListModel model, MyMenuShopItem itemC)
    {
        itemC.target = this.gameObject;
        itemC.itemListModel = model;
        itemC.fixItemView();
        itemC.functionName = "rallyItemListItemClickAction";
    }

    /// <summary>
    /// Called after a buy started by a row click: when pk matches that row's model and count is
    /// nonzero, num becomes count and the row is redrawn. The collider is enabled again in every
    /// case. Needs a prior click to have set rallyItemOnClickObj.
    /// </summary>
    public void updateRallyItemOnBuyActionFinish(string pk, int count)
    {
        ShopItemListModel itemModel = rallyItemOnClickObj.GetComponent<MyMenuShopItem>().itemListModel;
        if (itemModel.pk == pk && count != 0)
        {
            itemModel.num = count;
            rallyItemOnClickObj.GetComponent<MyMenuShopItem>().fixItemView();
        }
        rallyItemOnClickObj.collider.enabled = true;
    }

    /// <summary>
    /// Remembers the clicked row and turns its collider off until updateRallyItemOnBuyActionFinish
    /// enables it again; logs a warning when the row has no model or UIController is unset.
    /// </summary>
    private void rallyItemListItemClickAction(GameObject obj)
    {
        rallyItemOnClickObj = obj;
        obj.collider.enabled = false;
        Debug.Log(obj.name + "rally item list item on click!!!");
        ShopItemListModel vModel = obj.GetComponent<MyMenuShopItem>().itemListModel;
        if (UIController && vModel != null)
        {
        }
        else
        {
            Debug.LogWarning("rallyItemListItemClick no model");
        } 
    }

    /// <summary>
    /// Runs for each finished row tween but acts only for the row at _endDisplayItemIndex, matched
    /// by its spwanItem_ name; with staggered starts that row ends last. The index is clamped to
    /// the last row when fewer rows exist.
    /// </summary>
    private void rallyItemFinish2Do(UITweener obj)
    {
        GameObject callbackObj = obj.gameObject;
        if (_endDisplayItemIndex >= displayItemsList.Count)
        {
            _endDisplayItemIndex = displayItemsList.Count - 1;
        }
        if (callbackObj.name == (displayItemsList[_endDisplayItemIndex] as GameObject).name)
        {
            // Slid in: snap every row to x 0, reset scroll and clip, enable dragging only if the
            // rows fill the window, then allow clicks.
            if (callbackObj.transform.localPosition.x == 0)//进
            {
                positItems(0);
                MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
                if (displayItemsList.Count >= mDisplayItemsCount)
                {
                    MainPanel.GetComponent<UIDraggablePanel>().enabled = true;
                }
                resetPosition();
                setItemsClick(true);
            }
            else                                      //出
            {
                // Slid out: rebuild from dataList at the side position and slide rows from index 0
                // back in with no delay.
                updateContent(dataList);
                resetPosition();
                _endDisplayItemIndex = 0 + mDisplayItemsCount;
                moveItems(0, 0, 0, "rallyItemFinish2Do");
            }
        }
    }


    /// <summary>
    /// Both overloads share _isSpwaned, so only the first call of either builds the pool of count
    /// inactive rows named spwanItem_i, on this object's layer.
    /// </summary>
    private void spwan(int count, string prefabName)
    {
        if (_isSpwaned)
        {
            return;
        }
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Instantiate(Resources.Load(prefabName)) as GameObject;
            obj.name = "spwanItem_" + i;
            obj.transform.parent = this.gameObject.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.SetActive(false);
            obj.layer = this.gameObject.layer;
            foreach (Transform tr in obj.transform)
            {
                tr.gameObject.layer = obj.layer;
            }
            spwanItemsList.Add(obj);
        }
        _isSpwaned = true;
    }

    /// <summary>
    /// Clones a prefab reference instead of loading one from Resources.
    /// </summary>
    private void spwan(int count, GameObject prefabObject)
    {
        if (_isSpwaned)
        {
            return;
        }
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Instantiate(prefabObject) as GameObject;
            obj.name = "spwanItem_" + i;
            obj.transform.parent = this.gameObject.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.SetActive(false);
            obj.layer = this.gameObject.layer;
            foreach (Transform tr in obj.transform)
            {
                tr.gameObject.layer = obj.layer;
            }
            spwanItemsList.Add(obj);
        }
        _isSpwaned = true;
    }


    /// <summary>
    /// Restores the clip range and panel position captured by the last init, undoing drag
    /// scrolling.
    /// </summary>
    private void resetPosition()
    {
        UIPanel panel = MainPanel.GetComponent<UIPanel>();
        panel.clipRange = _mClipRange;
        MainPanel.transform.localPosition = _mLocalPos;
    }

    /// <summary>
    /// Row index at the top of the view: scrolled distance / row height, floored and not below 0,
    /// e.g. 280 / 137 gives 2.
    /// </summary>
    private int getCurTopDisplayItemIndex()
    {
        float tPosY = MainPanel.transform.localPosition.y;
        tPosY -= _mLocalPos.y;
        int index = Mathf.FloorToInt(tPosY / mItemHeight);
        if (index < 0)
        {
            index = 0;
        }
        return index;
    }

    /// <summary>
    /// Parks the previously bound itemsCount rows back under this object, inactive; does nothing
    /// when no list is bound.
    /// </summary>
    private void removeItems()
    {
        if (displayItemsList == null)
        {
            return;
        }
        for (int i = 0; i < itemsCount; i++)
        {
            (displayItemsList[i] as GameObject).transform.parent = this.gameObject.transform;
            (displayItemsList[i] as GameObject).SetActive(false);
        }
        displayItemsList = null;
    }
    private void setItemsClick(bool active)
    {
        for (int i = 0; i < itemsCount; i++)
        {
            (displayItemsList[i] as GameObject).collider.enabled = active;
        }
    }


    /// <summary>
    /// Rows stack down from y = -mItemGap every mItemHeight at x tPosX; with defaults the third row
    /// sits at 137 - 30 - 3 × 137 = -304.
    /// </summary>
    private void positItems(float tPosX)
    {
        float tPosY = mItemHeight - mItemGap;
        for (int i = 0; i < itemsCount; i++)
        {
            tPosY -= mItemHeight;
            (displayItemsList[i] as GameObject).transform.localPosition = new Vector3(tPosX, tPosY, 0);
        }
        setBottomGap();
    }

    private void setBottomGap()
    {
        if (bottomGap && displayItemsList.Count > 0)
        {
            // bottomGap goes one row height and one gap under the last row.
            bottomGap.transform.localPosition = new Vector3(0, (displayItemsList[displayItemsList.Count - 1] as GameObject).transform.localPosition.y - mItemHeight - mItemGap, 0);
        }
    }
    /// <summary>
    /// Moves rows beginIndex to beginIndex + mDisplayItemsCount inclusive, clamped to the last row,
    /// to x tarPos keeping y and z; with 3 visible rows from index 0 that is rows 0 to 3, four
    /// tweens.
    /// </summary>
    private void moveItems(int beginIndex, float delay, float tarPos, string finishMethod)
    {
        int dItemsCount = beginIndex + mDisplayItemsCount;
        if (dItemsCount >= displayItemsList.Count)
        {
            dItemsCount = displayItemsList.Count - 1;
        }
        float tDelayT = delay;
        for (int i = beginIndex; i <= dItemsCount; i++)
        {
            TweenPosition twp = (displayItemsList[i] as GameObject).GetComponent<TweenPosition>();
            twp.enabled = false;
            Vector3 tarPosT = new Vector3(tarPos, (displayItemsList[i] as GameObject).transform.localPosition.y, (displayItemsList[i] as GameObject).transform.localPosition.z);
            twp.delay = tDelayT;
            twp.duration = mItemMoveSpeed;
            TweenPosition.Begin((displayItemsList[i] as GameObject), twp.duration, tarPosT);
            twp.eventReceiver = this.gameObject;
            twp.callWhenFinished = finishMethod;
            tDelayT += 0.05F;
        }
    }
    /// <summary>
    /// 刷新内容
    /// </summary>
    private void updateContent(ArrayList content)
    {
        // Rebinds rows from content and leaves them at x mItemsXPos, ready for moveItems.
        removeItems();
        addShopListItems(content);
        positItems(mItemsXPos);

    }
}
