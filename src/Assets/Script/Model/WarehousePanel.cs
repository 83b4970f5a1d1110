/*
 * Fills a warehouse panel with one of two tabs: the puzzle list (OnLoadMyWareHouse, fed a
 * CCarPartShopList) or the prop list (OnPropButtonClick_SendMessage, read from the current user's
 * rally item list). Each tab handler first marks its tab with SetChooseItemPos, blanks the
 * empty-list label and swaps which grid is active. When its list turns out empty, it writes the
 * localized text read from its XML path into NoThingLable instead of building items. The puzzle
 * tab also drops entries whose part count is zero before building, so a list that arrived with
 * entries can still end in the empty view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ASGameCore.Language;
using AssemblyCSharp;

public class WarehousePanel : BaseManagementPanel
{

    /// <summary>
    /// MyWareHouse中拼图列表的控制类
    /// </summary>
    public MyWarehouseListController MyWarehouseListController;

    /// <summary>
    /// 任务列表的控制类
    /// </summary>
    public UserTaskListController UserTaskListController;

    /// <summary>
    /// MyWareHouse中道具列表的控制类
    /// </summary>
    public MyMenuMyPropPanelController MyMenuMyPropPanelController;


    /// <summary>
    /// MyWarehouse List lenth为0时显示的文字.
    /// </summary>
    public UILabel NoThingLable;

    public string XMLPath_Prop;

    public string XMLPath_MyWareHouse;


    
    //加载用户拼图列表
    public void OnLoadMyWareHouse(object objectValue)
    {
		// Blank the empty-list text up front; it is written again only on the empty paths below.
		SetChooseItemPos(TabListObject[0]);
        LoadXMLDataWhenListCountIsZero(ref NoThingLable, XMLPath_MyWareHouse, true);

		// The checking UI opened here is hidden again on the two empty-list returns below.
		_Controller.showCheckingUI();

		MyWarehouseListController.MainGrid.SetActive(true);
		MyMenuMyPropPanelController.close();
		MyMenuMyPropPanelController.MainGrid.SetActive(false);


	
		// objectValue must be a CCarPartShopList; any other type makes this cast throw.
		CCarPartShopList vTaskLite = (CCarPartShopList)objectValue;
		if (vTaskLite.ListCount == 0)
		{
            LoadXMLDataWhenListCountIsZero(ref NoThingLable, XMLPath_MyWareHouse, false);
			MyWarehouseListController.removeItems();
			
			_Controller.hideCheckingUI();
			return;
		}
		// Filtering can empty a non-empty list, so the count is checked a second time. For
		// example, 2 entries that both have zero parts leave ListCount at 0.
		CheckListAndReSetList(ref vTaskLite);

		//添加判断，如果listCount==0，执行显示NoThing
		if (vTaskLite.ListCount == 0)
		{
            LoadXMLDataWhenListCountIsZero(ref NoThingLable, XMLPath_MyWareHouse, false);
			MyWarehouseListController.removeItems();
			
			_Controller.hideCheckingUI();
			return;
		}
        ArrayList vmlist = vTaskLite.ListMyCarPartShopModel;
        this.MyWarehouseListController.WareHouseMessageCenter = (WareHouseMessageCenter)vTaskLite.MessageCenter;
		this.MyWarehouseListController.initMyWareHouseList(vmlist);   
    }


    //MyProp
    public void OnPropButtonClick_SendMessage()
    {
        if (this.MyMenuMyPropPanelController == null)
        {
            return;
        }

        // Mark the prop tab and blank the label before the props are checked.
        SetChooseItemPos(TabListObject[1]);
        LoadXMLDataWhenListCountIsZero(ref NoThingLable, XMLPath_Prop, true);
		this.MyWarehouseListController.removeItems();
		this.MyWarehouseListController.MainGrid.SetActive(false);
		this.MyMenuMyPropPanelController.MainGrid.SetActive(true);
        
        ArrayList vmlist = AppUserDataManager.curUserRallyItemList().getList();
		// A null or empty item list shows the empty-list text and skips loading the prop list.
		if((vmlist==null) || vmlist.Count ==0)
		{
			LoadXMLDataWhenListCountIsZero(ref NoThingLable, XMLPath_Prop, false);
			return;
		}

		this.MyMenuMyPropPanelController.loadUserPropItemList();
    }



    #region 私有变量
	
	/// <summary>
	/// 
	/// 解决：当用户拥有NostHingList的大小为0，但是已经有数据时
	/// 调用拼图使用方法，合成一个模型，然后打开panel时导致该panel
	/// 无法打开
	/// 改变方式：遍历所有的MyWareHouse列表，封装出新的列表，将Count为
	/// 0的数据排除
	/// 
	/// </summary>
	/// <param name="vTaskLite"></param>
	private void CheckListAndReSetList(ref CCarPartShopList vTaskLite)
	{
		if (vTaskLite == null) 
		{
			Debug.LogError("[WarehousePanel][CheckListAndReSetList] vTaskLite is Null!!!");
			return;
		}
		BaseItem_WareHouse vBase = new BaseItem_WareHouse();

        ArrayList vUserCarPartsList = vTaskLite.ListMyCarPartShopModel;

        int vnCount = vTaskLite.ListCount;
        int vnListCount = vUserCarPartsList.Count;

        ArrayList vhandleArrayList = new ArrayList();

		// Keep, in their order, only entries whose carPk does not report a zero part count. For
		// example, 5 entries with 2 at zero leave 3.
		for (int i = 0; i < vnListCount; i++)
		{
            MyCarPartShopModel vmodel = (MyCarPartShopModel)vUserCarPartsList[i];

			if (!vBase.IsUserCarPartNumberEqualZero(vmodel.carPk))
			{
                vhandleArrayList.Add(vUserCarPartsList[i]);
			}
		}


        // Replace the list and set ListCount to the filtered size, because OnLoadMyWareHouse tests
        // ListCount rather than the list's Count.
        vTaskLite.ListMyCarPartShopModel = vhandleArrayList;
        vTaskLite.ListCount=vhandleArrayList.Count;

	}



    /// <summary>
    /// 当用户列表为空，IsSetDataNull 为false,
    /// 当用户列表不为空,IsSetDataNull 为true
    /// </summary>
    /// <param name="vmLabel"></param>
    /// <param name="XMLPath"></param>
    /// <param name="IsSetDataNull"></param>
    private void LoadXMLDataWhenListCountIsZero(ref UILabel vmLabel, string XMLPath, bool IsSetDataNull=false)
    {
        // On false, the label shows the text XMLTools.ReadItemText returns for XMLPath.
        if (IsSetDataNull)
        {
            vmLabel.text = string.Empty;
        }
        else
        {
            if (vmLabel != null)
            {
                vmLabel.text = XMLTools.ReadItemText(XMLPath);
            }
        }
    }

    #endregion
}
