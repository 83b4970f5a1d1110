/*
 * Loads a prize list from the server and shows it in a scrollable list drawn with a pool of twenty
 * reusable rows, using the same slide-in animation and row layout as the shop prop panel. A
 * non-empty result opens the body, registers the panel with BaseStackSequences_Controller, fills
 * the list and hands the same prize list to the reward panel held by mainController; an empty
 * result hides everything. Pressing the claim button sends the claim request. On success this
 * panel hides, and the reward panel is shown with a reference back to this controller.
 */
using System;
using System.Collections;
using UnityEngine;

public class MyMenuNoRewardPrizeListController : MonoBehaviour
{
    /// <summary>
    /// Reports whether loading ended with rows shown (true) or with the panel hidden (false).
    /// </summary>
    public delegate void onLoadRewardActionFinish(bool isOk);

    public UIController UIController;
    public MainController mainController;
    public GameObject body;
    public GameObject MainGrid;
    public GameObject MainPanel;
    public GameObject bottomGap;
    // display item list
    ArrayList displayItemsList;

    ArrayList dataList;
    int _pTopDisplayItemIndex;
    /// <summary>
    /// Index of the last row tweened by moveItems; finish2Do acts only when this row's tween ends.
    /// </summary>
    int _endDisplayItemIndex;
    // spwanItem List
    ArrayList spwanItemsList = new ArrayList();
    // fix
    int itemsCount;
    bool _isSpwaned;
    // cachePanelStartInfo
    Vector4 _mClipRange;
    Vector3 _mLocalPos;
    /// <summary>
    /// Number of rows that fit in the clipped height, rounded: a clip height of 548 divided by 137
    /// gives 4.
    /// </summary>
    int mDisplayItemsCount;
    public float mItemsXPos = 580f;
    public float mItemHeight = 137f;
    public float mItemGap = 30f;
    public float mItemMoveSpeed = 0.22f;
    public MyTools.MyDelegateVoidVoid onGetRewardBtnOnClickEvent;
    public onLoadRewardActionFinish onLoadRewardActionFinishEvent;

    /// <summary>
    /// Set from mainController by a successful non-empty load; doRewardPrizesSuccess uses it, so a
    /// claim has to follow such a load.
    /// </summary>
    public GetRewardPanelController GetRewardPanelControllerObject = null;


    /// <summary>
    /// Returns any shown rows to the pool, then shows the checking UI, activates the object and
    /// requests the prize list; the result arrives in getListActionSuccess or getListActionFail.
    /// </summary>
    public void loadNoRewardPrizeList()
    {
        removeItems();
        if (UIController)
        {
            UIController.showCheckingUI("", 1, 2, null, "");
        }
        gameObject.SetActive(true);
        AppServiceGetNoRewardPrizeListRequest request = new AppServiceGetNoRewardPrizeListRequest();
        new AppActions.GetNoRewardPrizeList(this)
        {
            request = request,
            successCallBackFunc = getListActionSuccess,
            failCallBackFunc = getListActionFail,
        }.run();
    }


    private void getListActionSuccess(MyControllerAction action)
    {
        Debug.Log("getNoRewardPrizeListActionSuccess");
        if (UIController)
        {
            UIController.hideCheckingUI();
        }

        AppServiceGetNoRewardPrizeListRespone respone = action.resultObj as AppServiceGetNoRewardPrizeListRespone;
        // Only a non-empty list opens the panel; a null list or one with zero items hides it and
        // reports false.
        if (respone.list != null && respone.list.Count > 0)
        {
            body.SetActive(true);
            // Opening registers the object with the stack controller; hidePanel closes that entry
            // only while body is active.
            BaseStackSequences_Controller.DoShowObjectStatic(gameObject);
            initList(respone.list);
            if (onLoadRewardActionFinishEvent != null)
            {
                onLoadRewardActionFinishEvent(true);
            }


            // The reward panel gets the same list to prepare its goods; this is the only place the
            // reference is set.
            GetRewardPanelControllerObject = mainController.GetRewardPanelController;
            if (GetRewardPanelControllerObject != null)
            {
                GetRewardPanelControllerObject.InitGoodList();
                GetRewardPanelControllerObject.InitToCombineData(respone.list);
            }

        }
        else
        {
            hidePanel();
            if (onLoadRewardActionFinishEvent != null)
            {
                onLoadRewardActionFinishEvent(false);
            }
            Debug.LogWarning("getNoRewardPrizeList is null");
        }
    }


    private void getListActionFail(MyControllerAction action)
    {
        Debug.Log("getNoRewardPrizeListActionFail");
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
        AppServiceGetNoRewardPrizeListRespone respone = action.resultObj as AppServiceGetNoRewardPrizeListRespone;

        // Retrying here doesn't reload: onRetryActionWhenLoadListError hides the panel and reports
        // false.
        UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadListError;

        if (UIController)
        {
            string tStr;
            if (respone._msg != string.Empty && respone._msg != null)
            {
                tStr = respone._msg;
            }
            else
            {
                Debug.LogWarning("get No Reward Prize List Action Fail msg!!!");
                tStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
            }
            UIController.showCheckingUI(
        tStr,
        3,
        1,
        new string[] { "Ok" },
        string.Empty
        );
        }
    }


    private void onRetryActionWhenLoadListError()
    {
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
        hidePanel();
        if (onLoadRewardActionFinishEvent != null)
        {
            onLoadRewardActionFinishEvent(false);
        }
    }






    /// <summary>
    /// Sends the claim request behind the checking UI; goRewardBtnOnClick is what reaches it.
    /// </summary>
    private void doRewardPrizesAction()
    {
        if (UIController)
        {
            UIController.showCheckingUI("", 1, 2, null, "");
        }
       
        AppServiceDoRewardPrizesRequest request = new AppServiceDoRewardPrizesRequest();
        new AppActions.DoRewardPrizes(this)
        {
            request = request,
            successCallBackFunc = doRewardPrizesSuccess,
            failCallBackFunc = doRewardPrizesFail,
        }.run();

    }


    private void doRewardPrizesSuccess(MyControllerAction action)
    {
        Debug.Log("doRewardPrizesSuccess");
        if (UIController)
        {
            UIController.hideCheckingUI();
        }

        AppServiceDoRewardPrizesRespone respone = action.resultObj as AppServiceDoRewardPrizesRespone;


        // Hides this list before showing the reward panel, which is given a reference to this
        // controller and then initialised.
        hidePanel();
        GetRewardPanelControllerObject.gameObject.SetActive(true);
        BaseStackSequences_Controller.DoShowObjectStatic(GetRewardPanelControllerObject.gameObject);
        GetRewardPanelControllerObject.MyMenuNoRewardPrizeListController = gameObject.GetComponent<MyMenuNoRewardPrizeListController>();
        GetRewardPanelControllerObject.initGetRewardPanel();
    }
    /// <summary>
    /// Raises onGetRewardBtnOnClickEvent and plays an action sound, but only when a listener is
    /// set; otherwise nothing happens.
    /// </summary>
    public void CallBackFunctionEvent()
    {
        //在这里执行领取领取列表更刷新页面的行为。
        if (onGetRewardBtnOnClickEvent != null)
        {
            onGetRewardBtnOnClickEvent();
            MySound.mySound.playActionMusic(6);
            Debug.LogWarning("doRewardPrizesSuccess onGetRewardBtnOnClickEvent");
        }
    }

    private void doRewardPrizesFail(MyControllerAction action)
    {
        Debug.Log("doRewardPrizesFail");
        if (UIController)
        {
            UIController.hideCheckingUI();
        }

        AppServiceDoRewardPrizesRespone respone = action.resultObj as AppServiceDoRewardPrizesRespone;

        // On retry the panel is hidden and onGetRewardBtnOnClickEvent is raised, without sending
        // the claim again.
        UIController.retryCheckingBtnActionEvent = onRetryActionWhenDoRewardPrizesError;

        if (UIController)
        {
            string tStr;
            // Uses the server message if it is non-empty, and otherwise the localized fallback
            // text.
            if (respone._msg != string.Empty && respone._msg != null)
            {
                tStr = respone._msg;
            }
            else
            {
                Debug.LogWarning("doRewardPrizesAction Fail msg!!!");
                tStr = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
            }
            UIController.showCheckingUI(
        tStr,
        3,
        1,
        new string[] { "Ok" },
        string.Empty
        );
        }
    }


    private void onRetryActionWhenDoRewardPrizesError()
    {
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
        hidePanel();
        if (onGetRewardBtnOnClickEvent != null)
        {
            onGetRewardBtnOnClickEvent();
        }
    }





    // item action:
    void goRewardBtnOnClick(GameObject obj)
    {
        doRewardPrizesAction();
    }


    void cancelBtnOnClick(GameObject obj)
    {
        hidePanel();      
    }


    /// <summary>
    /// Closes the stack entry only if body is active, so calling this twice, or before the panel
    /// opened, closes no extra entry; it then hides both body and this object.
    /// </summary>
    public void hidePanel()
    {

        if (body.activeSelf)
        {
            BaseStackSequences_Controller.DoCloseObjectStatic(false);
        }

        body.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Caches the clip range and position for resetPosition and getCurTopDisplayItemIndex and
    /// builds the pool once. It then fills rows, places them at mItemsXPos, blocks dragging and
    /// clicks, and tweens rows in after 0.5 seconds. A null list only returns the shown rows to the
    /// pool.
    /// </summary>
    public void initList(ArrayList list)
    {

        MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
        gameObject.GetComponent<MyPanelController>().initClipPanel();
        _mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
        _mLocalPos = MainPanel.transform.localPosition;
        float clipRangeHight = _mClipRange.w;
        mDisplayItemsCount = Mathf.RoundToInt(clipRangeHight / mItemHeight);
        dataList = list;
        spwan(20, "UI/UI_Menu_RewardPrizeListItem");
        // draw
        if (list == null)
        {
            removeItems();
            return;
        }
        removeItems();
        resetPosition();
        addShopListItems(dataList);
        positItems(mItemsXPos);
        MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
        setItemsClick(false);
        _endDisplayItemIndex = 0 + mDisplayItemsCount;
        moveItems(0, 0.5f, 0, "finish2Do");
    }


    /// <summary>
    /// Slides the visible rows out to twice mItemsXPos; when the last one finishes, finish2Do
    /// rebuilds the rows from the new list and slides them in from the top.
    /// </summary>
    public void showList(ArrayList list)
    {
        if (list == null)
        {
            return;
        }
        if (UIController)
        {
            UIController.hideCheckingUI();
        }


        dataList = list;

        if (dataList != null)
        {
            MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
            setItemsClick(false);
            _pTopDisplayItemIndex = getCurTopDisplayItemIndex();
            _endDisplayItemIndex = _pTopDisplayItemIndex + mDisplayItemsCount;
            moveItems(_pTopDisplayItemIndex, 0, mItemsXPos * 2, "finish2Do");
        }
    }




    // display new item
    void addShopListItems(ArrayList content)
    {
        if (content == null)
        {
            Debug.Log("list is null");
            return;
        }
        int index = 0;
        ArrayList tList = new ArrayList();
        // Capped at the pool size, so 25 prizes fill 20 rows; itemsCount bounds every later row
        // loop.
        if (content.Count < spwanItemsList.Count)
        { itemsCount = content.Count; }
        else
        {
            itemsCount = spwanItemsList.Count;
        }
        for (int i = 0; i < itemsCount; i++)
        {
            (spwanItemsList[index] as GameObject).transform.parent = MainGrid.transform;
            (spwanItemsList[index] as GameObject).transform.localScale = new Vector3(1, 1, 1);
            (spwanItemsList[index] as GameObject).SetActive(true);
            pushListContent(content[i] as RewardPrizeListItemModel, (spwanItemsList[index] as GameObject).GetComponent<MyMenuRewardPrizeListItem>());
            tList.Add(spwanItemsList[index] as GameObject);
            index++;
        }
        displayItemsList = tList;
        Debug.Log("display last item index : " + displayItemsList.Count);
    }



    private void pushListContent(RewardPrizeListItemModel model, MyMenuRewardPrizeListItem itemC)
    {
        itemC.target = gameObject;
        // An empty function name means row clicks are not routed back to this controller.
        itemC.functionName = string.Empty;       
        itemC.itemListModel = model;
        itemC.fixItemView();

    }


    // finish
    void finish2Do(UITweener obj)
    {
        // Only the last tweened row (clamped to the final index) triggers work; x = 0 means the
        // slide-in has ended, and any other x means the slide-out has ended.
        GameObject go = obj.gameObject;
        if (_endDisplayItemIndex >= displayItemsList.Count)
        { _endDisplayItemIndex = displayItemsList.Count - 1; }
        if (go.name == (displayItemsList[_endDisplayItemIndex] as GameObject).name)
        {
            if (go.transform.localPosition.x == 0)
            {
                positItems(0);
                MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();

                // Dragging stays off when there are fewer rows than fit in the view.
                if (displayItemsList.Count >= mDisplayItemsCount)
                {
                    MainPanel.GetComponent<UIDraggablePanel>().enabled = true;
                }

                resetPosition();
                setItemsClick(true);
            }
            else
            {
                updateContent(dataList);
                resetPosition();
                _endDisplayItemIndex = 0 + mDisplayItemsCount;
                moveItems(0, 0, 0, "finish2Do");
            }
        }
    }


    // spwan


    void spwan(int count, string prefabName)
    {
        // The pool is built once; later calls reuse it.
        if (_isSpwaned == true)
        {
            return;
        }
        for (int i = 0; i < count; i++)
        {
            GameObject rewardPrizeListItem = (GameObject)Instantiate(Resources.Load(prefabName));
            rewardPrizeListItem.name = "spwanItem_" + i;
            rewardPrizeListItem.transform.parent = gameObject.transform;
            rewardPrizeListItem.transform.localScale = new Vector3(1, 1, 1);
            rewardPrizeListItem.SetActive(false);
            rewardPrizeListItem.layer = gameObject.layer;
            // The layer is copied to direct children only.
            foreach (Transform child in rewardPrizeListItem.transform)
            {
                child.gameObject.layer = rewardPrizeListItem.layer;
            }
            spwanItemsList.Add(rewardPrizeListItem);
        }

        _isSpwaned = true;
    }


    // init when add items
    void resetPosition()
    {
        UIPanel panel = MainPanel.GetComponent<UIPanel>();
        panel.clipRange = _mClipRange;
        MainPanel.transform.localPosition = _mLocalPos;
    }
    // on scoll position
    int getCurTopDisplayItemIndex()
    {
        // The scroll offset divided by the row height and floored gives the top row: 300 / 137
        // gives 2, and negative values clamp to 0.
        float offset = MainPanel.transform.localPosition.y;
        offset -= _mLocalPos.y;
        int index = Mathf.FloorToInt(offset / mItemHeight);
        if (index < 0)
        { index = 0; }
        return index;
    }
    // remove item
    void removeItems()
    {
        if (displayItemsList != null)
        {
            // Uses itemsCount from the last fill; the rows go back under this object, hidden.
            for (int i = 0; i < itemsCount; i++)
            {
                (displayItemsList[i] as GameObject).transform.parent = gameObject.transform;
                (displayItemsList[i] as GameObject).SetActive(false);
            }
            displayItemsList = null;
        }
    }
    // set collider
    void setItemsClick(bool active)
    {
        for (int i = 0; i < itemsCount; i++)
        {
            ((GameObject)displayItemsList[i]).collider.enabled = active;
        }
    }
    // position
    void positItems(float tPosX)
    {
        // Row 0 lands at y = -mItemGap and each following row one height lower: -30, -167, -304
        // with the defaults.
        float startPos = mItemHeight - mItemGap;
        for (int i = 0; i < itemsCount; i++)
        {
            startPos -= mItemHeight;
            ((GameObject)displayItemsList[i]).transform.localPosition = new Vector3(tPosX, startPos, 0);
        }
        setBottomGap();
    }
    void setBottomGap()
    {
        // Activates the spacer and places it one row plus the gap below the last row: -471 after a
        // row at -304.
        if (bottomGap)
        {
            bottomGap.SetActive(true);
            bottomGap.transform.localPosition = new Vector3(0, (displayItemsList[displayItemsList.Count - 1] as GameObject).transform.localPosition.y - mItemHeight - mItemGap, 0);
        }
    }

    // move begin
    void moveItems(int beginIndex, float delay, float tarPos, string finishMethod)
    {
        // Tweens rows beginIndex through beginIndex + mDisplayItemsCount, clamped to the last row,
        // each one 0.05 seconds after the previous. Every row keeps its y and z and moves its x to
        // tarPos.
        int endIndex = beginIndex + mDisplayItemsCount;
        if (endIndex >= displayItemsList.Count)
        { endIndex = displayItemsList.Count - 1; }
        float d_value = delay;
        for (int i = beginIndex; i <= endIndex; i++)
        {
            TweenPosition tp = ((GameObject)displayItemsList[i]).GetComponent<TweenPosition>();
            tp.enabled = false;
            Vector3 tarV = new Vector3(tarPos, ((GameObject)displayItemsList[i]).transform.localPosition.y, ((GameObject)displayItemsList[i]).transform.localPosition.z);
            tp.delay = d_value;
            tp.duration = mItemMoveSpeed;
            TweenPosition.Begin((GameObject)displayItemsList[i], tp.duration, tarV);
            tp.eventReceiver = gameObject;
            // finishMethod is looked up by name on this object.
            tp.callWhenFinished = finishMethod;
            d_value += 0.05f;
        }
    }

    // update content
    void updateContent(ArrayList content)
    {
        // Rows must be returned before refilling, because addShopListItems always starts at pool
        // index 0.
        removeItems();
        addShopListItems(content);
        positItems(mItemsXPos);
    }
}
