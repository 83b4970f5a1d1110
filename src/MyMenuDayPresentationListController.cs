/*
 * Shows the daily reward list as a clipped, draggable column built from a fixed pool of item
 * objects that are created once and reused. loadRewardPrizeList reads the day list and calls
 * initList, which fills and lays out the pooled rows off to the right, then slides the visible
 * window in with staggered tweens. finish2Do runs when each tween ends. Once the last tweened row
 * arrives at x 0, it settles every row and re-enables dragging and clicks. showList instead slides
 * rows out, and finish2Do then rebuilds and slides them back in. Claiming the reward hides the
 * panel, clears the day data and fires onGetRewardBtnOnClickEvent.
 */
using UnityEngine;
using System.Collections;

public class MyMenuDayPresentationListController : MonoBehaviour
{
    #region 滚动列表相关

    /// <summary>
    /// X at which rows wait before sliding in; a slide-out in showList targets twice this value.
    /// </summary>
    public float mItemsXPos = 580f;
    /// <summary>
    /// Row pitch: used for row spacing, for the number of visible rows, and for turning scroll
    /// offset into a row index.
    /// </summary>
    public float mItemHeight = 137f;
    public float mItemGap = 30;


    /// <summary>
    /// Used as the duration of each row's slide tween; each further row is delayed 0.05 more.
    /// </summary>
    public float mItemMoveSpeed = 0.22f;//TweenPosition speed
    public UnityEngine.GameObject body;
    public UIController UIController;
    public UnityEngine.GameObject MainGrid;
    public UnityEngine.GameObject MainPanel;
    public UnityEngine.GameObject bottomGap;

    /// <summary>
    /// 显示的数据列表
    /// </summary>
    private ArrayList displayItemsList;
    /// <summary>
    /// 数据列表
    /// </summary>
    private ArrayList dataList;
    /// <summary>
    /// 已显示的第一个itemIndex
    /// </summary>
    private int _pTopDisplayItemIndex;//已显示的第一个itemIndex
    /// <summary>
    /// 预显示的最后一个itemIndex
    /// </summary>
    private int _endDisplayItemIndex;//预显示的最后一个itemIndex
    /// <summary>
    /// Pool filled once by spwan with 20 objects named "spwanItem_&lt;i&gt;". finish2Do relies on
    /// these names being distinct.
    /// </summary>
    private ArrayList spwanItemsList = new ArrayList();//预分配的物体列表
    /// <summary>
    /// Rows currently shown: the smaller of the data count and the pool size, so at most 20.
    /// removeItems and setItemsClick iterate this many rows.
    /// </summary>
    private int itemsCount;

    /// <summary>
    /// 是否已分配
    /// </summary>
    private bool _isSpwaned = false;

    /// <summary>
    /// Clip range and panel position captured in initList, and restored by resetPosition after
    /// dragging has moved them.
    /// </summary>
    private Vector4 _mClipRange;
    private Vector3 _mLocalPos;

    #endregion

    /// <summary>
    /// 可显示的item数量=clipPanel.height/itemHeight  tableView.height/cellHeight
    /// </summary>
    private int mDisplayItemsCount;

	
    public MyTools.MyDelegateVoidVoid onGetRewardBtnOnClickEvent;
    private MyMenuDayPresentationListItem curGetItem;
    private DynamicPathController mDynamicPathCtrl;



    public void loadRewardPrizeList()
    {
        ArrayList _listData = null;
        if (AppUserDataManager.curUserPresentation != null && AppUserDataManager.curUserPresentation.day != null && AppUserDataManager.curUserPresentation.day.list != null)
        {
            _listData = AppUserDataManager.curUserPresentation.day.list;
        }
        // An empty or missing list still fires the callback, so the caller proceeds as if there
        // were nothing to claim.
        if (_listData != null && _listData.Count >0)
        {
            mDynamicPathCtrl = mainController.DynamicPathCtrl;
            removeItems();
            this.gameObject.SetActive(true);
            body.SetActive(true);
            BaseStackSequences_Controller.DoShowObjectStatic(this.gameObject);
            initList(_listData);
        }
        else
        {
            hidePanel();
            if (onGetRewardBtnOnClickEvent != null)
            {
                onGetRewardBtnOnClickEvent();
            }
        }
    }
    private void goRewardBtnOnClick(GameObject obj)
    {
        getRewardAnimaFinish();
    }

    public MainController mainController;

    private void getRewardAnimaFinish()
    {

        hidePanel();
        if (AppUserDataManager.curUserPresentation != null && AppUserDataManager.curUserPresentation.day != null)
        {
            // Clearing day makes a later loadRewardPrizeList take the empty branch.
            AppUserDataManager.curUserPresentation.day = null;
        }
        // The sound and log happen only when a callback is set.
        if (onGetRewardBtnOnClickEvent != null)
        {
            onGetRewardBtnOnClickEvent();
            MySound.mySound.playActionMusic(6);
            Debug.LogWarning("get Day Presentation Success : onGetRewardBtnOnClickEvent");
        }
    }

    void cancelBtnOnClick(GameObject obj)
    {
        hidePanel();
    }

    public void hidePanel()
    {
        // The stack entry is closed only while body is active, so calling hidePanel twice closes
        // it once.
        if (body.activeSelf)
        {
            BaseStackSequences_Controller.DoCloseObjectStatic(false);
        }
        body.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public void initList(ArrayList list)
    {
        MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
        this.gameObject.GetComponent<MyPanelController>().initClipPanel();
        _mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
        _mLocalPos = MainPanel.transform.localPosition;

        float panelHeight = _mClipRange.w;
        // Rounded, not floored: 600/137 gives 4.
        mDisplayItemsCount = Mathf.RoundToInt(panelHeight / mItemHeight);

        dataList = list;

        // Only the first call creates objects; later calls return at once.
        spwan(20, "UI/UI_Menu_DayPresentationListItem");

        if (list == null)
        {
            removeItems();
            return;
        }

        removeItems();
        resetPosition();
        addShopListItems(dataList);
        // Rows start at mItemsXPos with dragging and clicks off, so nothing can be touched while
        // they slide in.
        positItems(mItemsXPos);
        MainPanel.GetComponent<UIDraggablePanel>().enabled=false;
        setItemsClick(false);


        // Must match the end index moveItems clamps to, so that finish2Do reacts to the last
        // tweened row.
        _endDisplayItemIndex = 0 + mDisplayItemsCount;
        moveItems(0, 0.5f, 0f, "finish2Do");
    }

    public void showList(ArrayList list)
    {
        if (list == null)
        {
            return;
        }
        if (this.UIController)
        {
            this.UIController.hideCheckingUI();
        }
        dataList = list;
        if (dataList != null)
        {
            MainPanel.GetComponent<UIDraggablePanel>().enabled=false;
            setItemsClick(false);
            // Starts the slide-out from the first row scrolled into view, so only visible rows
            // animate.
            _pTopDisplayItemIndex = getCurTopDisplayItemIndex();
            _endDisplayItemIndex = _pTopDisplayItemIndex + mDisplayItemsCount;
            moveItems(_pTopDisplayItemIndex, 0f, mItemsXPos * 2, "finish2Do");
        }
    }


    /// <summary>
    /// 添加列表
    /// </summary>
    /// <param name="content"></param>
    private void addShopListItems(ArrayList content)
    {
        if (content == null)
        {
            Debug.Log("list is null");
            return;
        }
        int _spwanItemIndexTmp = 0;
        ArrayList tmpDisplayItemsList = new ArrayList();
        // Takes the smaller count: 25 entries with a pool of 20 show 20 rows.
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
            (spwanItemsList[_spwanItemIndexTmp] as GameObject).transform.parent = MainGrid.transform;
            (spwanItemsList[_spwanItemIndexTmp] as GameObject).transform.localScale = new Vector3(1f, 1f, 1f);
            (spwanItemsList[_spwanItemIndexTmp] as GameObject).SetActive(true);
            pushListContent(content[i]  as UserDayPresentListItemModel,
                (spwanItemsList[_spwanItemIndexTmp] as GameObject).GetComponent<MyMenuDayPresentationListItem>());
            // Remembers the row whose type is "cur".
            if ((content[i] as UserDayPresentListItemModel).type == "cur")
            {
                curGetItem = (spwanItemsList[_spwanItemIndexTmp] as GameObject).GetComponent<MyMenuDayPresentationListItem>();
            }
            tmpDisplayItemsList.Add((spwanItemsList[_spwanItemIndexTmp] as GameObject));
            _spwanItemIndexTmp++;
        }
        displayItemsList = tmpDisplayItemsList;

    }
    private void pushListContent(UserDayPresentListItemModel model, MyMenuDayPresentationListItem itemC)
    {
        // Empty functionName means the row's own itemOnClick sends nothing.
        itemC.target = this.gameObject;
        itemC.functionName = string.Empty;
        itemC.itemListModel = model;
        itemC.fixItemView();
    }

    void finish2Do(UITweener obj)
    {
        GameObject _tmpCalledGo = obj.gameObject;
        // Same clamp as moveItems: with 3 rows and an end index of 4, the check uses index 2.
        if (_endDisplayItemIndex >= displayItemsList.Count)
        {
            _endDisplayItemIndex = displayItemsList.Count - 1;
        }
        // Every tweened row calls back, but only the last one acts, and by then the earlier rows,
        // which started sooner with the same duration, have already arrived.
        if (_tmpCalledGo.name == (displayItemsList[_endDisplayItemIndex] as GameObject).name)
        {
            // A slide-in ends at x 0; a slide-out ends at twice mItemsXPos, which takes the else
            // branch.
            if (_tmpCalledGo.transform.localPosition.x == 0f)
            {
                // Rows beyond the tweened window are still at mItemsXPos, so every row is placed
                // at x 0 here.
                positItems(0);
                MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
                
                // With fewer rows than fit in the clip, dragging stays disabled.
                if(displayItemsList.Count>=mDisplayItemsCount)
                {
                MainPanel.GetComponent<UIDraggablePanel>().enabled=true;
                }
                resetPosition();
                setItemsClick(true);
            }
            else
            {
                // Rebuilds from dataList, which showList has just replaced, then slides the new
                // rows in from index 0 with no extra delay.
                updateContent(dataList);
                resetPosition();

                _endDisplayItemIndex = 0 +mDisplayItemsCount;
                moveItems(0,0f,0f, "finish2Do");
            }
        }
    }


    /// <summary>
    /// create the itemsObj to the gameObject list
    /// </summary>
    /// <param name="count"></param>
    /// <param name="prefabName"></param>
    private void spwan(int count, string prefabName)
    {
        if (_isSpwaned == true)
        {
            return;
        }
        GameObject _spawn;


        for (int i = 0; i < count; i++)
        {
            _spawn = (GameObject)Instantiate(Resources.Load(prefabName));
            _spawn.name = "spwanItem_" + i;
            _spawn.transform.parent = this.gameObject.transform;
            _spawn.transform.localScale = new Vector3(1f, 1f, 1f);
            _spawn.SetActive(false);
            _spawn.layer = this.gameObject.layer;
            // Only the prefab and its direct children take the layer; deeper descendants keep
            // their own.
            foreach (Transform t in _spawn.transform)
            {
                t.gameObject.layer = _spawn.layer;
            }
            spwanItemsList.Add(_spawn);
        };
        _isSpwaned = true;
    }


    /// <summary>
    /// 重定位panel的clip和draggablePanel的位置
    /// </summary>
    private void resetPosition()
    {
        UIPanel _mUiPanel = MainPanel.GetComponent<UIPanel>();
        _mUiPanel.clipRange = _mClipRange;
        MainPanel.transform.localPosition = _mLocalPos;
    }

    //计算已显示的第一个物体的index
    private int getCurTopDisplayItemIndex()
    {
        float posY = MainPanel.transform.localPosition.y;
        // Scroll offset relative to the captured start: for example, 300 / 137 floors to row 2. A
        // negative offset clamps to 0.
        posY -= _mLocalPos.y;
        int _topItemIndex = Mathf.FloorToInt(posY / mItemHeight);
        if (_topItemIndex < 0)
        {
            _topItemIndex = 0;
        }
        return _topItemIndex;
    }

    void removeItems()
    {
        if (displayItemsList != null)
        {
            // Loops over the old itemsCount, so it must run before addShopListItems recomputes
            // that count.
            for (int i = 0; i < itemsCount; i++)
            {
                (displayItemsList[i] as GameObject).transform.parent = this.gameObject.transform;
                (displayItemsList[i] as GameObject).SetActive(false);
            }
            displayItemsList = null;
        }
    }

    void setItemsClick(bool active)
    {
        for (int i = 0; i < itemsCount; i++)
        {
            (displayItemsList[i] as GameObject).collider.enabled = active;
        }
    }

    void positItems(float tPosX)
    {

        // Rows end at y = -gap - i × height: with 137 and 30, that gives -30, -167, -304.
        float _tmpY = mItemHeight - mItemGap;
        for (int i = 0; i < itemsCount; i++)
        {
            _tmpY -= mItemHeight;
            (displayItemsList[i] as GameObject).transform.localPosition = new Vector3(tPosX, _tmpY, 0f);
        }
        setBottomGap();
    }
    void setBottomGap()
    {
        if (bottomGap)
        {
            bottomGap.SetActive(true);
            // Placed one row pitch plus the gap below the last row: with the last row at -304,
            // this gives -471. Needs at least one row.
            bottomGap.transform.localPosition = new Vector3(0,(displayItemsList[displayItemsList.Count - 1] as GameObject).transform.localPosition.y - mItemHeight - mItemGap,0);
        }
    }

    void moveItems(int beginIndex, float delay, float tarPos,string finishMethod)
    {

        // Tweens beginIndex through beginIndex + mDisplayItemsCount inclusive, which is one more
        // row than mDisplayItemsCount, clamped to the last row.
        int endIndex = beginIndex + mDisplayItemsCount;
        if (endIndex >= displayItemsList.Count)
        {
            endIndex = displayItemsList.Count - 1;
        }

        float _delayTimeAdd = delay;

        for (int i = beginIndex; i <= endIndex; i++)
        {
            TweenPosition _posTweener = (displayItemsList[i] as GameObject).GetComponent<TweenPosition>();
            // Disabled before Begin restarts it, so the delay and callback apply to the new tween.
            // Example delays starting from 0.5: 0.5, 0.55, 0.6, and so on.
            _posTweener.enabled = false;
            Vector3 _tmpPos = new Vector3(tarPos,
                                         (displayItemsList[i] as GameObject).transform.localPosition.y,
                                         (displayItemsList[i] as GameObject).transform.localPosition.z);
            _posTweener.delay = _delayTimeAdd;
            _posTweener.duration = mItemMoveSpeed;
            TweenPosition.Begin((displayItemsList[i] as GameObject), _posTweener.duration, _tmpPos);
            _posTweener.eventReceiver = this.gameObject;
            _posTweener.callWhenFinished = finishMethod;
            _delayTimeAdd +=0.05f;
        }
    }

    void updateContent(ArrayList content)
    {
        removeItems();
        addShopListItems(content);
        positItems(mItemsXPos);
    }
}
