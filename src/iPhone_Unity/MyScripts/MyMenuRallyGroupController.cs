/*
 * Loads the rally group list, keeps the groups the current user may see, and shows them as a
 * column of pooled rows that slide in from the side. loadRallyGroupList shows a loading panel and
 * runs a GetRallyGroupList action. Its success callback filters the response by user level and
 * owned cars, then initRallyGroupList binds up to 20 pooled rows, parks them at x mItemsXPos and
 * tweens the visible ones to x 0 with staggered delays. Each finished tween calls finish2Do, which
 * acts only for the last tweened row: it unlocks dragging and clicks on arrival, or rebuilds and
 * slides in again after a slide-out. Row clicks return through SendMessage to ItemClickAction,
 * which stores the model and raises onRallyGroupListItemOnClickEvent.
 */
using UnityEngine;
using System.Collections;

public class MyMenuRallyGroupController : MonoBehaviour {

    public UIController UIController = null;
    public MainController mainController = null;
    public MyPanelAnimaController myAnimaCtrl;
 
        //ui 参数
    public float mItemsXPos = 580;
    /// <summary>
    /// Height of one row: the vertical step used by positItems and the unit that turns the clip
    /// height into mDisplayItemsCount.
    /// </summary>
    public float mItemHeight = 137;
    public float mItemGap = 30;
    public float mItemMoveSpeed = 0.22F;
    public GameObject MainGrid;
    public GameObject MainPanel;
    public GameObject bottomGap;
    
   
    /// <summary>
    /// Pool of row objects filled once by spwan and reused by every load; rows not on display sit
    /// inactive under this object.
    /// </summary>
    private ArrayList spwanItemsList = new ArrayList();
    private ArrayList displayItemsList = null;
    private ArrayList dataList = null;

    private int _pTopDisplayItemIndex;
    private int _endDisplayItemIndex;
    /// <summary>
    /// Number of rows bound by the last addShopListItems, the smaller of the data count and the
    /// pool size; removeItems, setItemsClick and positItems loop over this count.
    /// </summary>
    private int itemsCount;
    private bool _isSpwaned = false;
    /// <summary>
    /// Clip range and panel position captured at init before any dragging; resetPosition writes
    /// both back to undo scrolling.
    /// </summary>
    private Vector4 _mClipRange;
    private Vector3 _mLocalPos;
    private int mDisplayItemsCount = 0;

   public MyTools.MyDelegateVoidVoid onLoadRallyGroupListFinish2DoEvent = null;
   public MyTools.MyDelegateVoidVoid onRallyGroupListItemOnClickEvent = null;
   /// <summary>
   /// True from loadRallyGroupList until its success or fail callback; while set,
   /// hidePanelAnimaFinish does not deactivate this object.
   /// </summary>
   private bool isNeedAction = false;
    /// <summary>
    /// 记录当前选中的model
    /// </summary>
   public RallyGroupItemListModel curRallyGroupItemModel = null;
     
     /// <summary>
     /// Hooked as myAnimaCtrl.hideFinish2Do; switches the panel off after its hide animation only
     /// when no load is pending, so the panel stays active while a request is out.
     /// </summary>
     private void hidePanelAnimaFinish()
     {       
           
        if(!isNeedAction)
        {
                Debug.LogWarning("[Unity bug warning :] begin rally group panel SetActive false!!!");
                this.gameObject.SetActive(false);
        }
     }
    /// <summary>
    /// 加载rally group内容
    /// </summary>
    public void loadRallyGroupList()
    {
        isNeedAction = true;
        if(myAnimaCtrl)
        {
             myAnimaCtrl.hideFinish2Do = hidePanelAnimaFinish;
        }

        if (UIController)
        {
            UIController.showCheckingUI(string.Empty, CheckingPanelTips.UIType.LOADING, 2, null, string.Empty);
        }
        this.gameObject.SetActive(true);
        AppActions.GetRallyGroupList change = new AppActions.GetRallyGroupList(this);
        change.successCallBackFunc = loadRallyGroupListSuccess;
        change.failCallBackFunc = loadRallyGroupListFail;
        change.run();
    }

    /// <summary>
    /// 对group list 进行过滤。
    /// </summary>
    private ArrayList loadRallyGroupListFinishToFilterData(ArrayList list)
    {
        // Keeps groups whose level bounds admit the user's level and whose car list the user
        // meets; a null or empty input returns null, not an empty list.
        if (list == null)
        {
            return null;
        }
        if (list.Count == 0)
        {
            return null;
        }
        ArrayList resultList = new ArrayList();
        int level = AppUserDataManager.curUserDataInfo().userModel.level;
        foreach (RallyGroupItemListModel group in list)
        {
            bool flag = true ;
            // A bound of 0 or less means no limit on that side: with min 5 and max 0, a level 3
            // user loses the group and a level 12 user keeps it.
            if (group.showUserLevelMin > 0 && level < group.showUserLevelMin)
            {
                flag = false;
            }
            if (group.showUserLevelMax > 0 && level > group.showUserLevelMax)
            {
                flag = false;
            }
            if (flag && loadRallyGroupListFinishToCheckIsInNeedCarList(group.showNeedCarPkList))
            {
                resultList.Add(group);
            }
        }
        Debug.LogWarning(resultList.Count);
        return resultList;
    }
    /// <summary>
    /// 对数据进行车辆匹配
    /// </summary>
    private bool loadRallyGroupListFinishToCheckIsInNeedCarList(ArrayList needCarList)
    {
        // Returns true when the group lists no cars; otherwise true only if some owned car's pk
        // equals an entry, stopping at the first match. With no owned cars the result stays false.
        bool flag = false;
        if (needCarList == null || needCarList.Count == 0)
        {
            flag = true;
            Debug.LogWarning("needCarList is null in this group, the group all car can in...");
            return flag;
        } 
        ArrayList userCarList = AppUserDataManager.curUserCarList().getList();
        foreach (CarModel uCar in userCarList)
        {
            flag = false;
            foreach (string targetCarPk in needCarList)
            {
                if (uCar.pk == targetCarPk)
                {
                    flag = true;
                    break;
                }
            }
            if (flag)
            {
                break;
            }
        }
        return flag;
    }

    private void loadRallyGroupListSuccess(MyControllerAction action)
    {
        Debug.Log("loadRallyGroupListSuccess");
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
        AppServiceGetRallyGroupListRespone respone = action.resultObj as AppServiceGetRallyGroupListRespone;
        if (respone.list != null)
        {
            // The filter can return null for an empty list; initRallyGroupList then spawns the
            // pool and returns without touching the current rows, and the finish event is still
            // raised.
            ArrayList list = loadRallyGroupListFinishToFilterData(respone.list);
            initRallyGroupList(list);
            if (onLoadRallyGroupListFinish2DoEvent != null)
            {
                onLoadRallyGroupListFinish2DoEvent();
            }
        }
        else
        {
            Debug.LogWarning("loadRallyGroupList is null!!!");
        }
        isNeedAction = false;
    }
    private void loadRallyGroupListFail(MyControllerAction action)
    {
        Debug.Log("loadRallyGroupListFail");
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
        AppServiceGetRallyGroupListRespone respone = action.resultObj as AppServiceGetRallyGroupListRespone;
        // The retry handler set here only hides the checking panel; it does not rerun the request.
        UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyGroupListError;
        if (UIController)
        {
            string msg = "";
            if (respone._msg != string.Empty && respone._msg != null)
            {
                msg = respone._msg;
            }
            else
            {
                Debug.LogWarning("Load Rally Group List Fail msg!!!");
                msg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
            }
            UIController.showCheckingUI(msg, CheckingPanelTips.UIType.ERROR, 1, new string[] {"Ok"}, string.Empty);
        }
        isNeedAction = false;
    }
    private void onRetryActionWhenLoadRallyGroupListError()
    {
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
    }
    private void onExitActionWhenLoadRallyGroupListError()
    {
        if (UIController)
        {
            UIController.hideCheckingUI();
        }
    }

 
    /// <summary>
    /// Rebuilds the rows from list and starts their slide-in. The drag panel and clip are reset
    /// before the clip range and position are captured, so resetPosition later restores the
    /// unscrolled view. Dragging and clicks stay off until finish2Do sees the slide-in end.
    /// </summary>
    public void initRallyGroupList(ArrayList list)
    {
       
         
        MainPanel.GetComponent<UIDraggablePanel>().ResetPosition();
        this.gameObject.GetComponent<MyPanelController>().initClipPanel();
        _mClipRange = MainPanel.GetComponent<UIPanel>().clipRange;
        _mLocalPos = MainPanel.transform.localPosition;
        float dH = _mClipRange.w;

        // Rounded, so a row counts when at least half of it fits: 600 / 137 = 4.38 gives 4, 620 /
        // 137 = 4.53 gives 5.
        mDisplayItemsCount = Mathf.RoundToInt(dH / mItemHeight);
        this.dataList = list;
        spwan(20, "UI/UI_Menu_RallyGroupItem");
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
        // Matches the last index moveItems(0, …) tweens, so finish2Do acts when that row lands;
        // finish2Do clamps it when fewer rows exist.
        _endDisplayItemIndex = 0 + mDisplayItemsCount;
        moveItems(0, 0.5F ,0, "finish2Do");
        
         
        

    }

    /// <summary>
    /// Stores list as dataList and slides the rows in view out to x = 2 * mItemsXPos; finish2Do
    /// then sees the last row away from 0, rebuilds from dataList and slides the new rows in from
    /// index 0. A null list does nothing.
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


    /// <summary>
    /// 添加到 list grid
    /// </summary>
    private void addShopListItems(ArrayList content)
    {
        // Binds content[i] to pool row i for the first itemsCount entries, moving each row under
        // MainGrid and activating it, so a 25-group list with a 20-row pool shows 20 rows. A null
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
            pushListContent(content[i] as RallyGroupItemListModel, (spwanItemsList[index] as GameObject).GetComponent<MyMenuRallyGroupItem>());
            displayItemsListArray.Add((spwanItemsList[index] as GameObject));
            index++;
        }
        displayItemsList = displayItemsListArray;
        Debug.Log("display last item index : " + displayItemsList.Count);
    }

    /// <summary>
    /// 推送model数据
    /// </summary>
    private void pushListContent(RallyGroupItemListModel model, MyMenuRallyGroupItem itemC)
    {
        // Row clicks send "ItemClickAction" to this object; fixItemView then draws the model.
        itemC.target = this.gameObject;
        itemC.functionName = "ItemClickAction";
        itemC.vModel = model;
        itemC.fixItemView();
    }

    /// <summary>
    /// Runs for every finished row tween but works only for the row at _endDisplayItemIndex, found
    /// by its unique spwanItem_ name. Rows start 0.05 s apart with equal durations, so that row
    /// finishes last; with 3 rows an end index of 4 is clamped to 2.
    /// </summary>
    private void finish2Do(UITweener obj)
    {
        GameObject callbackObj = obj.gameObject;
        if (_endDisplayItemIndex >= displayItemsList.Count)
        {
            _endDisplayItemIndex = displayItemsList.Count - 1;
        }
        if (callbackObj.name == (displayItemsList[_endDisplayItemIndex] as GameObject).name)
        {
            // Slide-in done: snap every row to x 0, including rows beyond the tweened window,
            // reset scrolling and the captured clip, enable dragging only when the rows fill the
            // window, then allow clicks.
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
                // Slide-out done: rebuild from dataList at the side position and slide the first
                // window in with no extra delay.
                updateContent(dataList);
                resetPosition();
                _endDisplayItemIndex = 0 + mDisplayItemsCount;
                moveItems(0, 0, 0, "finish2Do");
            }
        }
    
        
    }
    /// <summary>
    /// Runs once per component; later calls return at once whatever count or prefab they pass. Each
    /// clone is named spwanItem_i, which finish2Do uses to tell rows apart, and gets this object's
    /// layer along with its direct children.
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



    private void resetPosition()
    {
        UIPanel panel = MainPanel.GetComponent<UIPanel>();
        panel.clipRange = _mClipRange;
        MainPanel.transform.localPosition = _mLocalPos;
    }

    /// <summary>
    /// Turns the scrolled distance into a row index: panel moved up 300 gives floor(300 / 137) = 2;
    /// positions above the start clamp to 0.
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
    /// Returns the bound rows to this object, inactive, so the pool is free for the next
    /// addShopListItems; relies on itemsCount from that earlier call.
    /// </summary>
    private void removeItems()
    {
        if (displayItemsList != null)
        {
            for (int i = 0; i < itemsCount; i++)
            {
                (displayItemsList[i] as GameObject).transform.parent = this.gameObject.transform;
                (displayItemsList[i] as GameObject).SetActive(false);
            }
            displayItemsList = null;
        }
    }
    private void setItemsClick(bool active)
    {
        for (int i = 0; i < itemsCount; i++)
        {
            (displayItemsList[i] as GameObject).collider.enabled = active;
        }
    }
    

    /// <summary>
    /// Stacks rows downward from y = -mItemGap in steps of mItemHeight at x tPosX: with the
    /// defaults rows sit at -30, -167, -304, and so on.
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
            // One row height plus a gap below the last row: a last row at -304 puts bottomGap at
            // -304 - 137 - 30 = -471.
            bottomGap.transform.localPosition = new Vector3(0, (displayItemsList[displayItemsList.Count - 1] as GameObject).transform.localPosition.y - mItemHeight - mItemGap, 0);
        }
    }
    /// <summary>
    /// Tweens rows beginIndex through beginIndex + mDisplayItemsCount inclusive, one more than fit
    /// and clamped to the last row, to x tarPos with y and z kept. Delays grow 0.05 s per row:
    /// delay 0.5 over 5 rows gives 0.5, 0.55, 0.6, 0.65, 0.7.
    /// </summary>
    private void moveItems(int beginIndex, float delay, float tarPos, string finishMethod)
    {
        int dItemsCount = beginIndex + mDisplayItemsCount ;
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
        removeItems();
        addShopListItems(content);
        positItems(mItemsXPos);
        
    }

    /// <summary>
    /// Reached by SendMessage from a row's itemOnClick with that row's object; the model is stored
    /// before the event is raised so handlers can read curRallyGroupItemModel.
    /// </summary>
    void ItemClickAction(GameObject obj)
    {
        Debug.Log("click rally group item action");
        curRallyGroupItemModel = obj.GetComponent<MyMenuRallyGroupItem>().vModel;
        if (onRallyGroupListItemOnClickEvent != null)
        {
            onRallyGroupListItemOnClickEvent();
        }
    }
}
