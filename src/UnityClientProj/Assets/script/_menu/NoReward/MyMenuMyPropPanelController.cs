/*
 * Shows a scrollable shop prop list drawn with a pool of twenty reusable rows, after loading its
 * data through chained server requests. loadUserPropItemList makes sure the user's rally items are
 * loaded, then loadShopPropList fetches the shop list. That list's success handler calls
 * initShopList, which fills rows, places them off to the right and tweens them in one by one. Each
 * row tween reports to propItemFinish2Do, which acts only for the last visible row: it finishes a
 * slide-in by enabling dragging and clicks, or after a showShopList slide-out it refills the rows
 * and slides them back in. Row clicks come back by method name to propListItemClickAction, which
 * raises the buy event.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class MyMenuMyPropPanelController : MonoBehaviour
{
    public UIController UIController;
    public MainController mainController;
    public GameObject MainGrid;
    public GameObject MainPanel;
    public GameObject bottomGap;
    // display item list
    ArrayList displayItemsList;
    // total content list
    ArrayList dataList;
    // current top display index
    int _pTopDisplayItemIndex;
    /// <summary>
    /// Index of the last row tweened by the latest moveItems call; propItemFinish2Do waits for this
    /// row's tween to end before doing anything.
    /// </summary>
    int _endDisplayItemIndex;
    // spwanItem List
    ArrayList spwanItemsList = new ArrayList();
    // fix
    int itemsCount;
    /// <summary>
    /// Set once spwan has built the pool, so later initShopList calls reuse the same rows instead
    /// of instantiating more.
    /// </summary>
    bool _isSpwaned;
    // cachePanelStartInfo
    Vector4 _mClipRange;
    Vector3 _mLocalPos;
    /// <summary>
    /// Number of rows that fit in the clipped panel height, rounded; with the default height of
    /// 137, a clip height of 548 gives 4.
    /// </summary>
    int mDisplayItemsCount;
    /// <summary>
    /// Row x while rows wait off to the right before sliding in to x = 0; showShopList slides rows
    /// out to twice this value.
    /// </summary>
    public float mItemsXPos = 580f;
    public float mItemHeight = 137f;
    public float mItemGap = 30f;
    public float mItemMoveSpeed = 0.22f;
    /// <summary>
    /// List type handed to every row's fixItemView; the shop load passes 3.
    /// </summary>
    int itemType;
    /// <summary>
    /// Becomes true once the load-finished event has fired for the current showing; close and
    /// hidePanelAnimaFinish clear it so the next load fires it again.
    /// </summary>
    private bool isShopPanelOnShow = false;
    public MyTools.MyDelegateVoidVoid onLoadShopProductListFinish2DoEvent;
    public MyTools.MyDelegateVoidVoid onShopPropListItemOnClickToBuyEvent;
    /// <summary>
    /// True while a load chain started by loadUserPropItemList is running; while it is set,
    /// hidePanelAnimaFinish leaves the object active.
    /// </summary>
    private bool isNeedAction = false;
    /// <summary>
    /// Model of the last clicked row, paired with the user's matching owned item (null when none
    /// was found), for whoever handles the buy event to read.
    /// </summary>
    public ShopItemListModel curItemlistItemClickModel;
    public UserPropListItemModel curItemlistItemMatchUserPropModel;

    /// <summary>
    /// Caches the panel's starting clip range and position, which resetPosition and
    /// getCurTopDisplayItemIndex rely on, so it must run before either of them. A null list still
    /// caches these and builds the pool but draws nothing. Otherwise it clears old rows, fills
    /// rows, places them at mItemsXPos, blocks dragging and clicks during the animation, and tweens
    /// the visible rows in to x = 0 after a 0.5 second delay.
    /// </summary>
    public void initShopList(ArrayList list,int listItemTpye)
    {

        MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
        gameObject.GetComponent<MyPanelController>().initClipPanel();
        _mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
        _mLocalPos = MainPanel.transform.localPosition;
        float clipRangeHight = _mClipRange.w;
        mDisplayItemsCount = Mathf.RoundToInt(clipRangeHight/mItemHeight);
        dataList = list;
        // Instantiates the pool only on the first call; later calls return at once.
        spwan(20, "UI/UI_Menu_ShopPropItem");
        // draw
        if (list == null)
        {
            return;
        }
        itemType = listItemTpye;
        removeItems();
        resetPosition();
        addShopListItems(dataList);
        positItems(mItemsXPos);
        MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
        setItemsClick(false);
        // Must equal the last index that moveItems tweens, so propItemFinish2Do can recognise the
        // final row; it is clamped the same way once the tween finishes.
        _endDisplayItemIndex = 0 + mDisplayItemsCount;
        moveItems(0, 0.5f, 0,"propItemFinish2Do");
    }


    /// <summary>
    /// Swaps in a new data list with an animated refresh. The rows now visible, from the
    /// scrolled-to top index onward, slide out to twice mItemsXPos; when the last one lands,
    /// propItemFinish2Do rebuilds every row from dataList and slides them in from index 0. A null
    /// list is ignored.
    /// </summary>
    public void showShopList(ArrayList list, int listItemTpye)
    {
        if (list == null)
        {
            return;
        }
        if (UIController)
        {
            UIController.GetComponent<UIController>().hideCheckingUI();
        }
        itemType = listItemTpye;
        dataList = list;

        if (dataList != null)
        {
            MainPanel.GetComponent<UIDraggablePanel>().enabled = false;
            setItemsClick(false);
            _pTopDisplayItemIndex = getCurTopDisplayItemIndex();
            _endDisplayItemIndex = _pTopDisplayItemIndex + mDisplayItemsCount;
            moveItems(_pTopDisplayItemIndex, 0, mItemsXPos * 2, "propItemFinish2Do");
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
        // Rows are always taken from the start of the pool, so the count is capped at the pool
        // size: 25 models fill 20 rows and the rest are not shown. itemsCount then bounds the
        // loops in removeItems, setItemsClick and positItems.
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
            // Row numbers handed to the item are 1-based.
            pushShopListContent(content[i] as ShopItemListModel, (spwanItemsList[index] as GameObject).GetComponent<MyMenuShopPropListItem>(), (i + 1),itemType);
            tList.Add(spwanItemsList[index] as GameObject);
            index++;
        }
        displayItemsList = tList;
        Debug.Log("display last item index : " + displayItemsList.Count);
    }



    /// <summary>
    /// Wires a row to its data. Clicks are sent by name to this object's propListItemClickAction,
    /// and the row is given the user's owned item with the same pk, or null when the user's item
    /// list has not been loaded.
    /// </summary>
    private void pushShopListContent(ShopItemListModel model, MyMenuShopPropListItem itemC,  int index,int type)
    {
        itemC.target = gameObject;
        itemC.functionName = "propListItemClickAction";
      
        ArrayList tUserPropItemList = AppUserDataManager.curUserRallyItemList().getList();
        UserPropListItemModel userPropModel = null;
     
        if (tUserPropItemList != null)
        {
            userPropModel = AppUserDataManager.curUserRallyItemList().getItemByPk(model.pk);
        }
        else
        {
            userPropModel = null;
        }
        itemC.userPropModel = userPropModel;
        itemC.itemListModel = model;
        itemC.fixItemView(type);
        
    }


    // finish
    void propItemFinish2Do(UITweener obj)
    {
        // Called whenever any row tween ends, but only the row at _endDisplayItemIndex (clamped to
        // the last row) triggers work, so earlier rows finishing do nothing. A row at x = 0 means
        // the slide-in has ended; any other x means the slide-out from showShopList has ended.
        GameObject go = obj.gameObject;
        if (_endDisplayItemIndex >= displayItemsList.Count)
        { _endDisplayItemIndex = displayItemsList.Count - 1; }
        if (go.name == (displayItemsList[_endDisplayItemIndex] as GameObject).name)
        {
            if (go.transform.localPosition.x == 0)
            {
                positItems(0);
                MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();

                // Dragging stays off when the rows don't fill the visible area, for example 3 rows
                // with room for 4.
                if (displayItemsList.Count >= mDisplayItemsCount)
                {
                    MainPanel.GetComponent<UIDraggablePanel>().enabled = true;
                }
              
                resetPosition();
                setItemsClick(true);
            }
            else
            {
                    // Rebuilds the rows from the new data at mItemsXPos and restores the panel to
                    // its start, so the slide-in begins from the top row.
                    updateContent(dataList);
                    resetPosition();
                    _endDisplayItemIndex = 0 + mDisplayItemsCount;
                    moveItems(0, 0, 0, "propItemFinish2Do");
            }
        }
    }


    // spwan


    void spwan(int count, string prefabName)
    {
        // Guards against building a second pool.
        if (_isSpwaned == true)
        {
            return;
        }
        for (int i = 0; i < count; i++)
        {
            GameObject propListItem = (GameObject)Instantiate(Resources.Load(prefabName));
            propListItem.name = "spwanItem_" + i;
            // Pooled rows wait under this object, inactive; addShopListItems moves them under
            // MainGrid when they are used.
            propListItem.transform.parent = gameObject.transform;
            propListItem.transform.localScale = new Vector3(1, 1, 1);
            propListItem.SetActive(false);
            // The layer is copied to the row and its direct children only; deeper descendants keep
            // the prefab's layer.
            propListItem.layer = gameObject.layer;
            foreach (Transform child in propListItem.transform)
            {
                child.gameObject.layer = propListItem.layer;
            }
            spwanItemsList.Add(propListItem);
        }

        _isSpwaned = true;
    }


    // init when add items
    void resetPosition()
    {
        // Restores the clip range and position cached by initShopList, undoing any scroll.
        UIPanel panel = MainPanel.GetComponent<UIPanel>();
        panel.clipRange = _mClipRange;
        MainPanel.transform.localPosition = _mLocalPos;
    }
    // on scoll position
    int getCurTopDisplayItemIndex()
    {
        // The panel's y offset from the cached start, divided by the row height and floored, gives
        // the top row: an offset of 300 with a height of 137 gives 2, and negative offsets clamp
        // to 0.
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
            // Loops over itemsCount from the last fill, returning each row under this object and
            // hiding it; displayItemsList stays null until the next addShopListItems call.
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
        // Starts one row height above the first slot, so the first subtraction puts row 0 at y =
        // -mItemGap; with the defaults, rows sit at -30, -167, -304 and so on.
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
        // Places the spacer one row height plus the gap below the last row: after a row at -304 it
        // goes to -471.
        if (bottomGap && displayItemsList.Count > 0)
        {
            bottomGap.transform.localPosition = new Vector3(0, (displayItemsList[displayItemsList.Count - 1] as GameObject).transform.localPosition.y - mItemHeight - mItemGap, 0);
        }
    }

    // move begin
    void moveItems(int beginIndex, float delay, float tarPos, string finishMethod)
    {
        // Tweens rows beginIndex through beginIndex + mDisplayItemsCount, one more than fit,
        // clamped to the last row. Each row keeps its y and z and moves to tarPos in x, starting
        // 0.05 seconds after the previous row: a delay of 0.5 gives 0.5, 0.55, 0.6 and so on.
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
            // The finish callback is named by a string, so finishMethod must be a method on this
            // object that takes the tweener.
            tp.eventReceiver = gameObject;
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

    // item action:
    void propListItemClickAction(GameObject obj)
    {
        Debug.Log("buy daoju action");

        // Reads the models that pushShopListContent stored on the row and keeps them in public
        // fields, because the buy event carries no arguments.
        ShopItemListModel tModel = obj.GetComponent<MyMenuShopPropListItem>().itemListModel;
        UserPropListItemModel tUserPropModel = obj.GetComponent<MyMenuShopPropListItem>().userPropModel;
        curItemlistItemClickModel = tModel;
        curItemlistItemMatchUserPropModel = tUserPropModel;
        if (onShopPropListItemOnClickToBuyEvent!=null )
        {
            onShopPropListItemOnClickToBuyEvent();
        }
       
    }


    /// <summary>
    /// Clears the shown flag so the next successful shop load raises
    /// onLoadShopProductListFinish2DoEvent again, and returns all rows to the pool.
    /// </summary>
    public void close()
    {
        isShopPanelOnShow = false;
        removeItems();
        Debug.LogWarning("[Unity bug warning :] my prop panel close!!!");
    }

    /// <summary>
    /// Deactivates the panel only when no load chain is running; while isNeedAction is set, the
    /// object stays active.
    /// </summary>
    void hidePanelAnimaFinish()
    {
        if (!isNeedAction)
        {
            isShopPanelOnShow = false;
            Debug.LogWarning("[Unity bug warning :] begin shop panel SetActive false!!!");
            gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Starts the load chain. If the user's rally item list is already cached, it goes straight to
    /// loadShopPropList; otherwise it requests that list first and continues to the shop list from
    /// the success handler. isNeedAction stays true until a later success or fail handler clears
    /// it.
    /// </summary>
    public void loadUserPropItemList()
    {
        isNeedAction = true;
        ArrayList tUserPropItemList = AppUserDataManager.curUserRallyItemList().getList();
        if (tUserPropItemList != null)
        {
            loadShopPropList();
        }
        else
        {
            if (UIController)
            {
                UIController.showCheckingUI("", 1, 2, null, "");
            }
            // Activates the object before the request runs; the action is created around this
            // controller.
            gameObject.SetActive(true);
            AppServiceGetRallyItemListRequest request = new AppServiceGetRallyItemListRequest();
            new AppActions.GetRallyItemList(this)
            {
                request = request,
                successCallBackFunc = getRallyItemListActionSuccess,
                failCallBackFunc = getRallyItemListActionFail,
            }.run();
        }
    }

    private void getRallyItemListActionSuccess(MyControllerAction action)
    {
        Debug.Log("getRallyItemListActionSuccess");
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
        AppServiceGetRallyItemListRespone respone = action.resultObj as AppServiceGetRallyItemListRespone;
        ArrayList tlist = respone.list;

        if (tlist != null)
        {
            Debug.LogWarning("user has propItemList!!!");
        }
        else
        {
            Debug.LogWarning("load user propItemList is null!!!");
        }
        // The shop list load goes ahead even when the returned user list is null.
        loadShopPropList();
    }


    private void getRallyItemListActionFail(MyControllerAction action)
    {
        Debug.Log("getRallyItemListActionFail");
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
        AppServiceGetRallyItemListRespone respone = action.resultObj as AppServiceGetRallyItemListRespone;

        // The retry button only hides the checking UI; the request is not sent again.
        UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;

        if (UIController)
        {
            string tStr;
            // Uses the server's message when it is non-empty, and otherwise a localized text read
            // by key from XML.
            if (respone._msg != string.Empty && respone._msg != null)
            {
                tStr = respone._msg;
            }
            else
            {
                Debug.LogWarning("Load Rally Item List Fail msg!!!");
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

        isNeedAction = false;
    }


    private void onRetryActionWhenLoadRallyItemListError()
    {
        if (UIController)
        {
            UIController.hideCheckingUI();
        }

    }
    private void onExitActionWhenLoadRallyItemListError()
    {
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
    }


    /// <summary>
    /// Second step of the chain: it shows the checking UI and activates the object before
    /// requesting the shop list.
    /// </summary>
    private void loadShopPropList()
    {
        if (UIController)
        {
            UIController.showCheckingUI("", 1, 2, null, "");
        }
        gameObject.SetActive(true);
        new AppActions.GetShopPropList(this)
        {
            successCallBackFunc = loadShopPropListActionSuccess,
            failCallBackFunc = loadShopPropListActionFail,
        }.run();
    }


    private void loadShopPropListActionSuccess(MyControllerAction action)
    {
        Debug.Log("loadShopPropListActionSuccess");
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
       
        AppServiceGetShopPropListRespone respone = action.resultObj as AppServiceGetShopPropListRespone;
        
        if (respone.list != null)
        {
            // Type 3 is handed to every row; a null list leaves the rows as they were.
            initShopList(respone.list,3);
            
        }
        else
        {
            Debug.LogWarning("getshopPropList action list is null!!!");
        }
        // The finish event fires once per showing; isShopPanelOnShow blocks repeats until close or
        // hidePanelAnimaFinish clears it.
        if (!isShopPanelOnShow)
        {
            if (onLoadShopProductListFinish2DoEvent!=null )
            {
                onLoadShopProductListFinish2DoEvent();
            }
            isShopPanelOnShow = true;
        }
      
        isNeedAction = false;
    }


    private void loadShopPropListActionFail(MyControllerAction action)
    {
        Debug.Log("loadShopPropListActionFail");
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
        AppServiceGetShopPropListRespone respone = action.resultObj as AppServiceGetShopPropListRespone;

        UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadShopPropListActionError;

        if (UIController)
        {
            string tStr;
            if (respone._msg != string.Empty && respone._msg != null)
            {
                tStr = respone._msg;
            }
            else
            {
                Debug.LogWarning("Load shop prop List Fail msg!!!");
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

        // Ends the load chain on failure too, so hidePanelAnimaFinish can deactivate the panel
        // again.
        isNeedAction = false;
    }


    /// <summary>
    /// Only dismisses the checking UI; the list is not reloaded.
    /// </summary>
    private void onRetryActionWhenLoadShopPropListActionError()
    {
        if (UIController)
        {
            UIController.hideCheckingUI();
        }

    }
}
