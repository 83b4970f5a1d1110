/*
 * Shows an animated, scrollable list of reward goods inside an NGUI clipped panel, using a fixed
 * pool of reused item objects. InitToCombineData flattens RewardPrizeListItemModel groups into
 * GoodListItemList and copies each group's title onto its goods. initGetRewardPanel() then builds
 * the pool once, binds up to pool-size entries, lays them out at mItemsXPos, and tweens them
 * toward x = 0. Each tween reports back to rallyItemFinish2Do by name. When the tracked last item
 * arrives at x = 0, that method settles positions and turns dragging and item colliders back on.
 * InitData collects gold and gem entries into vTmpList and passes them to the list overload of
 * initGetRewardPanel.
 */
using UnityEngine;
using System;
using System.Collections;

public class GetRewardPanelController : MonoBehaviour
{
    /// <summary>
    /// Only tested for being set, in rallyItemListItemClickAction.
    /// </summary>
    public GameObject        UIController;                   //返回的controller

    public GameObject        MainGrid;                       //内容grid
    public GameObject        MainPanel;                      //内容panel
    public GameObject        bottomGap;                      //尾部gap
    public GameObject        ItemPrefabeObject;              //场景中的预设对象
    /// <summary>
    /// Items are placed at this x before the entry tween and moved to x = 0 by moveItems.
    /// </summary>
    public float             mItemsXPos     = 530f;             //item x坐标
    /// <summary>
    /// Row pitch, also used to work out how many rows fit in the clip area.
    /// </summary>
    public float             mItemHeight    = 140f;            //单列item的高度
    public float             mItemGap       = 30;              //item之间的间隔
    /// <summary>
    /// Used as each item's TweenPosition duration, in seconds.
    /// </summary>
    public float             mItemMoveSpeed = 0.6f;            //item移动速度

    /// <summary>
    /// Filled once by spwan and never grown, so at most the pool size of entries (20 from
    /// initGetRewardPanel) are ever shown.
    /// </summary>
    private ArrayList        spwanItemsList = new ArrayList(); //存储用以复用的items
    /// <summary>
    /// Pool objects currently bound to data; removeItems sets it to null and addShopListItems
    /// replaces it.
    /// </summary>
    private ArrayList        displayItemsList;                 //存储在显示区域的items
    private ArrayList        dataList;                         //用以显示的数据列表
    private int              _pTopDisplayItemIndex;            //列表中位于顶部索引
    /// <summary>
    /// Index of the item whose tween completion counts as the end of a move; clamped in
    /// rallyItemFinish2Do.
    /// </summary>
    private int              _endDisplayItemIndex;             //显示列表的终点索引
    /// <summary>
    /// min(data count, pool size); removeItems, setItemsClick and positItems all loop up to this.
    /// </summary>
    private int              itemsCount;                       //用以显示的items数据长度
    private bool             _isSpwaned;                       //复用的items是否被初始化完毕
    /// <summary>
    /// Captured after the panel is reset and restored by resetPosition; w is the clip height.
    /// </summary>
    private Vector4          _mClipRange;                      //剪切范围
    private Vector3          _mLocalPos;                       //内容位置
    private int              mDisplayItemsCount;               //显示区域能表现的items数量

    private GetRewardItemTool vTool;//获取大厅奖励列表的Tool
	/// <summary>
	/// A field, so each InitData call appends to entries from earlier calls.
	/// </summary>
	private ArrayList vTmpList = new ArrayList();//最终画面的数据

    public MyMenuNoRewardPrizeListController MyMenuNoRewardPrizeListController;
    /// <summary>
    /// InitToCombineData only appends to this list, so repeated calls stack up entries.
    /// </summary>
    ArrayList GoodListItemList = new ArrayList(); //合二为一后的，整个所有的列表数据

    #region 竞技场列表，的预加载
    /// <summary>
    /// Set by a click and read by updateRallyItemOnBuyActionFinish, which needs a click to have
    /// happened first.
    /// </summary>
    private GameObject rallyItemOnClickObj;//临时变量用来控制此对象
    #endregion

    public void InitData(ListRewardInfoModel vModel)
	{
        if (vTool == null) { 
            vTool = new GetRewardItemTool();
        }

        // If the model check fails nothing is added, but the panel is still initialised with
        // whatever vTmpList already holds.
        if (!vTool.isListRewardInfoModelNull(vModel))
        {
            if (!vTool.IsGoldNullOrZero(vModel))
            {
                // A gold entry is added before a gem entry, so when both pass their checks gold
                // comes first.
                TmpGetRewardItem vTmpItem = new TmpGetRewardItem();
                vTmpItem.IsGold = true;
                vTmpItem.strGoldCount = vModel.prizeGoldNum;
                vTmpList.Add(vTmpItem);
            }
            
            if (!vTool.IsGemNullOrZero(vModel))
            {
                TmpGetRewardItem vTmpItem = new TmpGetRewardItem();
                vTmpItem.IsGold = false;
                vTmpItem.strGemCount = vModel.prizeGemNum;
                vTmpList.Add(vTmpItem);
            }
        }

        initGetRewardPanel(vTmpList);
	}

    /// <summary>
    /// Only ensures the list exists; existing entries are kept.
    /// </summary>
    public void InitGoodList() {
        if (GoodListItemList == null)
        {
            GoodListItemList = new ArrayList();
        }
    }

    //合二为一
    //新增参数RewardPrizeListItemModel的list
    public void InitToCombineData(ArrayList vList) {

        if (GoodListItemList == null) {
            GoodListItemList = new ArrayList();
        }
        int vListLnt = vList.Count;
        for (int i = 0; i < vList.Count; i++) {

            // The as-cast yields null for entries of another type, and the next line then throws
            // NullReferenceException.
            RewardPrizeListItemModel vModel = (vList[i] as RewardPrizeListItemModel);

           
            int vGoodListLnt = vModel.goodList.Count;
            for (int j = 0; j < vGoodListLnt; j++) {
                GoodListModel vGoodModel = (vModel.goodList[j] as GoodListModel);
                if (vGoodModel != null)
                {
                    // Writes onto the caller's GoodListModel objects, so every good carries its
                    // group's title wherever else it is referenced.
                    vGoodModel.title = vModel.title;
                    GoodListItemList.Add(vGoodModel);
                }
            }
        }
    }

    public void initGetRewardPanel(ArrayList vlist)
    {

    }

    public void initGetRewardPanel()//关闭之前一个窗口的数据
    {
        // The panel is reset before its clip range and position are captured, so the saved values
        // are its rest state.
        MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();//关闭之前一个窗口的数据

        this.gameObject.GetComponent<MyPanelController>().initClipPanel();

        _mClipRange = this.MainPanel.GetComponent<UIPanel>().clipRange;
        _mLocalPos  = this.MainPanel.transform.localPosition;

        float curPanelHeght = _mClipRange.w;
        // Example: a clip height of 700 with mItemHeight 140 gives 5 visible rows.
        mDisplayItemsCount  = Mathf.RoundToInt(curPanelHeght / mItemHeight);

        dataList = GoodListItemList;

        // The pool is created before the null check, so it exists even when there is no data.
        spwan(20,ItemPrefabeObject);

        if (GoodListItemList == null)
            return;

        // On the first call itemsCount is still 0, so this does nothing even though
        // displayItemsList is null.
        removeItems();
        resetPosition();
        addShopListItems(dataList);
        // Items start off to the side; dragging and colliders stay off until the entry tween
        // finishes.
        positItems(mItemsXPos);

        MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
        setItemsClick(false);
        // Matches the end index moveItems uses for beginIndex 0 before its own clamp.
        _endDisplayItemIndex = 0 + mDisplayItemsCount;
        // Tweens rows toward x = 0 starting after 0.5 s, each later row 0.05 s after the one
        // before.
        moveItems(0, 0.5f, 0, "rallyItemFinish2Do");
    }

    public void OnEnterButtonClick(UnityEngine.Object vObject) {
        // The outside callback runs first; the stack close happens only while this object is still
        // active, then it is hidden.
        this.MyMenuNoRewardPrizeListController.CallBackFunctionEvent();
        if (this.gameObject.activeSelf){
            BaseStackSequences_Controller.DoCloseObjectStatic(false);
        }
        this.gameObject.SetActive(false);
    }

    //items tween完成时回调
    private void rallyItemFinish2Do(UITweener obj)
    {
        GameObject target = obj.gameObject;
        //_endDisplayItemIndex 需要校正
        if (_endDisplayItemIndex >= displayItemsList.Count)
        {
            _endDisplayItemIndex = displayItemsList.Count - 1;
        }

        // Each tweened item calls back; only the tracked last item acts. Names are unique per pool
        // object (spwanItem_i), so the name match is exact.
        if (target.name == (displayItemsList[_endDisplayItemIndex] as GameObject).name)
        {
            //最后一个元素moveItem结束的回调
            if (target.transform.localPosition.x == 0)
            {
                //修正最后一个item的位置
                positItems(0);
                MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();

                //检查onclick是否有启用
                if (displayItemsList.Count >= mDisplayItemsCount)
                {
                    MainPanel.GetComponent<UIDraggablePanel>().enabled = true;
                }

                resetPosition();
                setItemsClick(true);
            }
            else
            {
                // If the last item did not arrive at x = 0, the list is rebound from dataList and
                // tweened again with no delay.
                updateContent(this.dataList);
                resetPosition();
                _endDisplayItemIndex = 0 + mDisplayItemsCount;
                moveItems(0, 0.0f, 0, "rallyItemFinish2Do");
            }
        }
    }


    //添加列表
    private void addShopListItems(ArrayList content)
    {
        if (content == null)
        {
            Debug.Log("list is null");
            return;
        }
		
		// Rises in step with i, so pool slots are always taken from index 0 upward.
		int add2Start = 0;// 刷新List时会造成Item更换不会复位的bug
		ArrayList vTmpDisplayItemsList = new ArrayList();

        // Example: 25 goods and a pool of 20 give itemsCount 20, and the last 5 goods are not
        // shown.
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
			(spwanItemsList[add2Start] as GameObject).transform.parent = MainGrid.transform;
			(spwanItemsList[add2Start] as GameObject).transform.localScale = new Vector3(1,1,1);
            (spwanItemsList[add2Start] as GameObject).SetActive(true);
            
            // A non-GoodListModel entry is passed on as null.
            pushShopListContent(content[i] as GoodListModel, (spwanItemsList[add2Start] as GameObject).GetComponent<GetRewardItem>());
            vTmpDisplayItemsList.Add((spwanItemsList[add2Start] as GameObject));
            add2Start++;
        }

        displayItemsList = vTmpDisplayItemsList;

        Debug.Log("display last item index : " + displayItemsList.Count);
    }

    //向shop条目中传入model
    private void pushShopListContent(GoodListModel model, GetRewardItem itemC)
    {
        itemC.InitGetRewardItem(model);
    }

    //向shop条目中传入model
    private void pushRallyItemListContent(ShopItemListModel model, MyMenuShopItem itemC)
    {
        // Hands the item this object, its model and the method name rallyItemListItemClickAction,
        // then refreshes its view.
        itemC.target = this.gameObject;
        itemC.itemListModel = model;
        itemC.fixItemView();
        itemC.functionName = "rallyItemListItemClickAction";
    }


    public void updateRallyItemOnBuyActionFinish(string pk,int count)
    {
        ShopItemListModel model = rallyItemOnClickObj.GetComponent<MyMenuShopItem>().itemListModel;

        // The count is updated only for the matching pk and a nonzero count, but the collider is
        // re-enabled in every case, ending the block set on click.
        if (model.pk == pk && count != 0)
        {
            model.num = count;
            rallyItemOnClickObj.GetComponent<MyMenuShopItem>().fixItemView();
        }

        rallyItemOnClickObj.collider.enabled = true;
    }
    //rallyitem对象点击之后的回调方法
    private void rallyItemListItemClickAction(GameObject obj)
    {
        // The collider stays off until updateRallyItemOnBuyActionFinish turns it back on, which
        // blocks repeat clicks.
        rallyItemOnClickObj = obj;
        obj.collider.enabled = false;
        Debug.Log(obj.name + "rally item list item on click!!!");

        //根据点击触发的兑换按钮数据对model进行兑换操作
        ShopItemListModel itemModel = obj.GetComponent<MyMenuShopItem>().itemListModel;
        if (UIController && itemModel != null)
        {
        }
        else
        {
            Debug.LogWarning("rallyItemListItemClick no model");
        }
    }
    

    // --------------------------------------Private Methods -------------------------------------//
    //第一次初始化
    private void spwan(int count, GameObject prefabObject)
    {
        // The flag makes the pool one-time; later calls with another count or prefab change
        // nothing.
        if (_isSpwaned) {
            return;
        }
        if (prefabObject == null)
        {
            Debug.LogError("The PrefabObject is Null");
            return;
        }
        if (!prefabObject.activeSelf)
        {
            // The template is activated before copying; each copy is then deactivated until
            // addShopListItems binds it.
            prefabObject.SetActive(true);
        }
        for (int i = 0; i < count; ++i)
        {
            GameObject obj = UnityEngine.Object.Instantiate(prefabObject) as GameObject;
            obj.name = "spwanItem_" + i;
            obj.transform.parent = this.gameObject.transform;       //放置在父节点
            obj.transform.localScale = new Vector3(1,1,1);
            obj.SetActive(false);
            obj.layer = this.gameObject.layer;
            // Iterating a Transform visits only direct children, so deeper descendants keep their
            // own layer.
            foreach (Transform t in obj.transform)
            {
                t.gameObject.layer = obj.layer;
            }
            spwanItemsList.Add(obj);
        }

        _isSpwaned = true;
    }

    //复用公共方法
    private void spwan(int count, String prefabName)
    {
        if (_isSpwaned)
            return;

        for (int i = 0; i < count; ++i)
        {
            // Loads the template by Resources path on every iteration, with no null check on the
            // result.
            GameObject obj = UnityEngine.Object.Instantiate(Resources.Load(prefabName)) as GameObject;
            obj.name = "spwanItem_" + i;
            obj.transform.parent = this.gameObject.transform;       //放置在父节点
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.SetActive(false);
            obj.layer = this.gameObject.layer;
            foreach (Transform t in obj.transform)
            {
                t.gameObject.layer = obj.layer;
            }
            spwanItemsList.Add(obj);

        }
        _isSpwaned = true;
    }

    //重设内容区域
    private void resetPosition()
    {
        UIPanel mUIPanel = MainPanel.GetComponent<UIPanel>();
        // Undoes any drag offset by restoring the clip range and position captured in
        // initGetRewardPanel.
        mUIPanel.clipRange = _mClipRange;

        MainPanel.transform.localPosition = _mLocalPos;
    }

    //获取当前顶部项目索引
    private int getCurTopDisplayItemIndex()
    {
        float distance = MainPanel.transform.localPosition.y;
        distance -= _mLocalPos.y;
        // Example: scrolled 300 above rest with height 140 gives floor(2.14) = 2; scrolling below
        // rest clamps to 0.
        int _topDisplayItemIndex = Mathf.FloorToInt(distance / mItemHeight);

        if (_topDisplayItemIndex < 0)
        {
            _topDisplayItemIndex = 0;
        }

        return _topDisplayItemIndex;
    }


    /// <summary>
    /// 移除items
    /// </summary>
    private void removeItems()
    {
        // Uses the itemsCount from the previous bind, so it must run before addShopListItems
        // changes that count.
        for (int i = 0; i < itemsCount; i++)
        {
			(displayItemsList[i] as GameObject).transform.parent = this.gameObject.transform;
            (displayItemsList[i] as GameObject).SetActive(false);
        }
        displayItemsList = null;
    }

    /// <summary>
    /// 启用或者禁用列表项collider
    /// </summary>
    /// <param name="active"></param>
    private void setItemsClick(bool active)
    {

        for (int i = 0; i < itemsCount; i++)
        {
            (displayItemsList[i] as GameObject).collider.enabled = active;
        }
    }

    /// <summary>
    /// 刷新gameitem的位置
    /// </summary>
    /// <param name="tPosX"> item的x坐标</param>
    private void positItems(float tPosX)
    {
        // The first row lands at -mItemGap; with 140 and 30 the rows sit at -30, -170, -310.
        float curLocalY = mItemHeight-mItemGap;
        for (int i = 0; i < itemsCount; i++)
        {
            curLocalY -= mItemHeight;
            (displayItemsList[i] as GameObject).transform.localPosition = new Vector3(tPosX, curLocalY, 0);
        }
        setBottomGap();
    }

    /// <summary>
    /// 设置bottomgap位置
    /// </summary>
    private void setBottomGap()
    {
        if (bottomGap && displayItemsList.Count > 0)
        {
            // Places the gap one row plus one gap below the last item: with the rows above, -310 -
            // 140 - 30 = -480.
            bottomGap.transform.localPosition = new Vector3(0, (displayItemsList[displayItemsList.Count - 1] as GameObject).transform.localPosition.y - mItemHeight - mItemGap, 0);
        }
    }

    /// <summary>
    /// 移动items
    /// </summary>
    /// <param name="beginIndex"></param>
    /// <param name="delay"></param>
    /// <param name="tarPos"></param>
    /// <param name="finishMethod"></param>
    private void moveItems(int beginIndex, float delay, float tarPos, string finishMethod)
    {
        // The end is inclusive, so with enough items, beginIndex 0 and 5 visible rows tween six
        // items (0 to 5).
        int endIndex = beginIndex + mDisplayItemsCount;
        if (endIndex >= displayItemsList.Count)
        {
            endIndex = displayItemsList.Count - 1;
        }

        float curDelay = delay;
        for (int i = beginIndex; i <= endIndex; i++)
        {
            TweenPosition tweenPos = (displayItemsList[i] as GameObject).GetComponent<TweenPosition>();
            // The running tween is stopped before a new one starts; delay, duration and the
            // callback are set on this same component.
            tweenPos.enabled = false;
            Vector3 to = new Vector3(tarPos, (displayItemsList[i] as GameObject).transform.localPosition.y, (displayItemsList[i] as GameObject).transform.localPosition.z);
            tweenPos.delay = curDelay;
            tweenPos.duration = mItemMoveSpeed;
            TweenPosition.Begin(displayItemsList[i] as GameObject, tweenPos.duration, to);
            tweenPos.eventReceiver = this.gameObject;
            // The finish callback is sent by name to this object, which is how rallyItemFinish2Do
            // gets called.
            tweenPos.callWhenFinished = finishMethod;

            // Staggers the starts: with a 0.5 s base, delays run 0.5, 0.55, 0.6 and so on.
            curDelay += 0.05f;
        }
    }

    /// <summary>
    /// 数据源有更新时刷新列表显示
    /// </summary>
    private void updateContent(ArrayList content)
    {
        // Order matters: unbind using the old count, rebind to set the new count, then lay out off
        // to the side.
        removeItems();
        addShopListItems(content);
        positItems(mItemsXPos);
    }
}
