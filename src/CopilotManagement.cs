/*
 * Drives the copilot screen, which has a buy tab and an owned-copilot tab. A tab click is ignored
 * if it names the current tab; otherwise it clears the empty-list label and requests data from the
 * matching HTTP service. The load callbacks show the matching grid, move the selection marker
 * under the tab button, record that tab as current, show localized "nothing here" text for an
 * empty list, and pass the list to the matching item list controller.
 * onLoadUseCopilotListCallFunction reloads the owned list with true passed to the service.
 */
using UnityEngine;
using System.Collections;

public class CopilotManagement : MonoBehaviour {
    public UIController _Controller = null;
    public BuyShopCopilotItemListController BuyShopCopilotItemListController = null;
    public MyCopilotItemListController MyCopilotItemListController = null;
    public HttpService_GetMyCopilotListItem HttpService_GetMyCopilotListItem;
    public HttpService_GetShopCopilotList HttpService_GetShopCopilotList;

    public Transform ChooseItemTransform;

    /// <summary>
    /// Set only by SetChooseItemPos inside the load callbacks, so this holds the tab whose data
    /// last arrived rather than the tab last clicked.
    /// </summary>
    string CurrentTabName;


    public GameObject TabBuyCopilot;
    public GameObject TabMyCopilot;
    public Vector3 ChooseItemObjectInButtonPos;

    public UILabel NoThingLable;
    public string XMLPath_BuyShopCopilot;
    public string XMLPath_MyCopilot;

	void Start () {
	}

    private void Update()
    {
    }

    void OnTabButtonClick(GameObject vobejct)
    {
        string vName = vobejct.name;
        if (vName.Equals(CurrentTabName))
        {
            return;
        }
        // Clears the label before the request; the load callbacks set it again once data arrives.
        LoadXMLDataWhenListCountIsZero(ref NoThingLable, XMLPath_BuyShopCopilot, true);


        switch (vName)
        {
            // The tab GameObjects must be named exactly "BuyCopilot" or "MyCopilot"; any other
            // name only clears the label.
            case "BuyCopilot":
                HttpService_GetShopCopilotList.loadMyCopilotItemList();
                break;
            case "MyCopilot":
                HttpService_GetMyCopilotListItem.loadMyCopilotItemList(false);
                break;

        }
    }

    public void onLoadMyCopilotListCallFunction(object vlist)
    {
        SetChooseItemPos(TabMyCopilot);
        LoadXMLDataWhenListCountIsZero(ref NoThingLable, XMLPath_MyCopilot, true);

        MyCopilotItemListController.MainGrid.SetActive(true);
        BuyShopCopilotItemListController.MainGrid.SetActive(false);
        // The owned-copilot service delivers a CPackingArraryList wrapper rather than a bare
        // ArrayList.
        CPackingArraryList vtemp = (CPackingArraryList)vlist;
        if (vtemp.ListsCount == 0)
        {
            LoadXMLDataWhenListCountIsZero(ref NoThingLable, XMLPath_MyCopilot, false);
        }
        else
        {
            LoadXMLDataWhenListCountIsZero(ref NoThingLable, XMLPath_MyCopilot, true);
        }
        ArrayList tList = vtemp.AryList;
        MyCopilotItemListController.initMyCopilot(tList);
        
    }

    void onLoadBuyShopCopilotListCallFunction(object vlist)
    {
        SetChooseItemPos(TabBuyCopilot);

        MyCopilotItemListController.MainGrid.SetActive(false);
        BuyShopCopilotItemListController.MainGrid.SetActive(true);

        // Casting null gives a null ArrayList, so the null check on the next line runs before
        // Count is read.
        ArrayList tList = (ArrayList)vlist;

        if (vlist == null || tList.Count == 0)
        {
            LoadXMLDataWhenListCountIsZero(ref NoThingLable, XMLPath_BuyShopCopilot, false);
            return;
        }
        LoadXMLDataWhenListCountIsZero(ref NoThingLable, XMLPath_BuyShopCopilot, true);
        BuyShopCopilotItemListController.initBuyShopCopilot(tList);
        
    }

    /// <summary>
    /// If either tab reference is missing, this logs an error and returns before CurrentTabName or
    /// the marker changes.
    /// </summary>
    void SetChooseItemPos(GameObject vObject)
    {
        if (TabBuyCopilot == null)
        {
            UnityEngine.Debug.LogError("[CopilotManagement][SetChooseItemPos][TabBuyCopilot] is Null !!");
            return;
        }
        if (TabMyCopilot == null)
        {
            UnityEngine.Debug.LogError("[CopilotManagement][SetChooseItemPos][TabMyCopilot] is Null !!");
            return;
        }
        CurrentTabName = vObject.name;
        ChooseItemTransform.parent = vObject.transform;
        // Places the marker at a fixed local offset inside the chosen button.
        ChooseItemTransform.localPosition = ChooseItemObjectInButtonPos;
    }

    void onLoadUseCopilotListCallFunction(object vData)
    {
        HttpService_GetMyCopilotListItem.loadMyCopilotItemList(true);
    }

    /// <summary>
    /// When IsSetDataNull is true, the label is cleared; otherwise it shows the localized text at
    /// XMLPath.
    /// </summary>
    void LoadXMLDataWhenListCountIsZero(ref UILabel vmLabel,string XMLPath,bool IsSetDataNull = false)
    {
        if (IsSetDataNull)
        {
            vmLabel.text = string.Empty;
            return;
        }
        if (vmLabel == null)
        {
            return;
        }
        vmLabel.text = XMLTools.ReadItemText(XMLPath);
    }
}
