/*
 * Keeps the shop's car list in a fixed user-data file; reloadData loads it into a model whose list
 * is then non-null. Lookups walk the list by index or by id. addCarModel refuses items whose id is
 * already present, and saveData writes the whole model back. reloadData must run before
 * resetCarList or addCarModel, which use the model without a null check.
 */
using LitJson;

using System;
using System.Collections;
using UnityEngine;

public class AppShopCarList {

    protected ShopCarListModel listModel ;
    
	public AppShopCarList() {
	}

    protected string _getFilename() {
        string filename = "shop_carlist.txt";
        return filename;
    }

    /// <summary>
    /// When parsing yields null, a fresh model takes its place, and a missing list becomes an empty
    /// ArrayList, so later adds can append directly.
    /// </summary>
    public void reloadData()
    {

        string filename = _getFilename();
        string jsonContent = MyFileManager.readContentFromUserDataWithFilename(filename);
      
        listModel = MyModel.modelWithJsonString<ShopCarListModel>(jsonContent);

        if (listModel == null) {
            listModel = new ShopCarListModel();
        }

        if (listModel.list == null) {
            listModel.list = new ArrayList();
        }

    }

    public void resetCarList(ArrayList list)
    {
        listModel.list = list;
    }

    public void saveData() {

        if (listModel == null) {
            return;
        }

        string filename = _getFilename();
        string jsonContent = listModel.toJsonString();
        MyFileManager.writeContentToUserDataWithFilename(jsonContent, filename);
    }

    public int getListNum() {
        if (listModel == null || listModel.list == null) {
            return 0;
        }
        return listModel.list.Count;
    }

    /// <summary>
    /// Returns null for an out-of-range index instead of throwing; with 3 items, index 3 or -1
    /// gives null. The cast assumes every entry is a ShopCarItemListModel.
    /// </summary>
    public ShopCarItemListModel getCarModelByIndex(int index) {
        if (listModel == null || listModel.list == null) {
            return null;
        }
        int num = getListNum();
        if (num <= 0) {
            return null;
        }
        if (index < 0 || index > num - 1) {
            return null;
        }
        return (ShopCarItemListModel)listModel.list[index];
    }

    /// <summary>
    /// Linear search comparing ids with Equals. It returns the first match, or null for an empty id
    /// or no match.
    /// </summary>
    public ShopCarItemListModel getCarModelById(string id)
    {
        if (listModel == null || listModel.list == null)
        {
            return null;
        }
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }
        int num = getListNum();
        if (num <= 0)
        {
            return null;
        }

        for (int i = 0; i < num; i++)
        {
            ShopCarItemListModel car = getCarModelByIndex(i);
            if (car != null && id.Equals(car.id))
            {                
                return car;
            }
        }
        return null;
    }

    /*道具id不能相同*/
    public bool addCarModel(ShopCarItemListModel tModel)
    {
        // Rejects a null item or one without a pk; the duplicate check that follows uses id.
        if (tModel == null || tModel.pk == null)
        {
            return false;
        }

        ShopCarItemListModel currentModel =  getCarModelById(tModel.id);
        if (currentModel != null)
        {
            return false;
        }

        Debug.Log("===listModel:" + listModel.list);
        listModel.list.Add(tModel);

        return true;
    }

    /// <summary>
    /// Returns the live list, so a caller's changes alter the cached data and are written by the
    /// next saveData.
    /// </summary>
    public ArrayList getList() {
        if (listModel == null || listModel.list == null) {
            return null;
        }
        return listModel.list;
    }


}
