/*
 * Shared base for two-level management panels. It moves a highlight marker under whichever tab
 * GameObject is chosen and remembers that tab's name. It also starts a car-part list download
 * through HttpService_GetCarPartList. HttpGetCarPartList points the service back at this panel's
 * GameObject with a method name, so the service's SendMessage reaches a method on a component of
 * this object. IsMemoryGetCarPartList lets a caller check the user data manager first and skip the
 * request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using AppServices;

/********************************************************************************
* Data:03.09.2015                                                               *
* Description:每个个人中心的二级双层分支节点的继承父节点               	              *
/*******************************************************************************/
public class BaseManagementPanel : MonoBehaviour
{
    public UIController _Controller;
    public List<GameObject> TabListObject = new List<GameObject>();
    public Transform ChooseItemTransform;
    [HideInInspector]
    public string CurrentTabName;
    public Vector3 ChooseItemObjectInButtonPos;
    [HideInInspector]
    private ArrayList AryList = new ArrayList();
    public HttpService_GetCarPartList HttpService_GetCarPartList;
    public void SetChooseItemPos(GameObject vObject)
    {
        this._baseCheckTabObject(ref vObject);
        this.CurrentTabName = vObject.name;
        // Reparenting makes the marker follow the tab, and the local position is then the same
        // offset inside every tab. For example, an offset of (0, -20, 0) places it 20 units below
        // each tab's origin.
        ChooseItemTransform.parent = vObject.transform;
        ChooseItemTransform.localPosition = ChooseItemObjectInButtonPos;
    }
    private void _baseCheckTabObject(ref GameObject vTabObject)
    {
        if (vTabObject == null)
        {
            Debug.LogError("[BaseManagementPanel][_baseCheckTabObject][vTabObject] is Null !!");
            return;
        }
    }
    public bool IsMemoryGetCarPartList()
    {
        ArrayList result = AppUserDataManager.curUserCarPartsList().getList();
        // Only a null list counts as missing; an empty list still returns true.
        return result == null ? false : true;
    }
    public void HttpGetCarPartList(string strCallBackFunctionName)
    {
        if (this.HttpService_GetCarPartList == null)
        {
            Debug.LogError("[BaseManagementPanel][HttpGetCarPartList] HttpService_GetCarPartList is Null");
            return;
        }
        // A null or empty name is rejected because SendMessage needs a method name to call.
        if (strCallBackFunctionName == null || strCallBackFunctionName.Equals(string.Empty))
        {
            Debug.LogError("[BaseManagementPanel][HttpGetCarPartList] strCallBackFunctionName is Null");
            return;
        }
        // Both fields must be set before loadCarPartItemList runs. The service reads them when it
        // posts its result, and it only posts when its IsNeedCallBack is true.
        this.HttpService_GetCarPartList.SendMessageObject = gameObject;
        this.HttpService_GetCarPartList.SendMessageFunction = strCallBackFunctionName;
        this.HttpService_GetCarPartList.loadCarPartItemList();
    }
    private void _baseInitList()
    {
        AryList.Clear();
        AryList = null;
    }
}
