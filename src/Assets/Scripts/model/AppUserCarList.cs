/*
 * Keeps one user's cars in a file named from userId, which must be set before reloadData.
 * reloadData leaves a model with a non-null list. Lookups go by index, id or pk, and updates copy
 * fields into the stored CarModel in place. updateMyCarListByList merges a batch, adding only cars
 * whose id is not yet held; addCarModel appends without a duplicate check. Nothing is written
 * until saveData serializes the whole model.
 */
#region

using System;
using System.Collections;
using LitJson;
using UnityEngine;

#endregion

public class AppUserCarList {
    public string userId;
    protected UserCarListModel listModel;

    public AppUserCarList() {}

    /// <summary>
    /// For userId 7 the file is user_7_carlist.txt; changing userId later changes which file
    /// saveData writes.
    /// </summary>
    protected string _getFilename() {
        string filename = "user_" + userId + "_carlist.txt";
        return filename;
    }

    /// <summary>
    /// When parsing gives null, an empty model with an empty list takes its place, so add and reset
    /// can use the list directly.
    /// </summary>
    public void reloadData() {
        string filename = _getFilename();
        string jsonContent = MyFileManager.readContentFromUserDataWithFilename(filename);

        listModel = MyModel.modelWithJsonString<UserCarListModel>(jsonContent);

        if (listModel == null) {
            listModel = new UserCarListModel();
        }

        if (listModel.list == null) {
            listModel.list = new ArrayList();
        }
    }

    #region interface   

    /// <summary>
    /// Replaces the list reference; passing null leaves the list null, which getList then reports
    /// as null.
    /// </summary>
    public void resetCarList(ArrayList list) {
        listModel.list = list;
    }

    public void saveData() {
        if (listModel == null) {
            Debug.Log("AppUserCarList saveData : this.listModel == null");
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

    public ArrayList getList() {
        if (listModel == null || listModel.list == null) {
            return null;
        }
        return listModel.list;
    }

    /// <summary>
    /// Bounds-checked access: with 3 cars the valid indexes are 0 to 2, and anything else returns
    /// null.
    /// </summary>
    public CarModel getCarModelByIndex(int index) {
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
        return (CarModel)listModel.list[index];
    }

    /// <summary>
    /// Linear search by id through getCarModelByIndex; the first match wins, and an empty id
    /// returns null.
    /// </summary>
    public CarModel getCarModelById(string id)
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
            CarModel car = getCarModelByIndex(i);
            if (car != null && id.Equals(car.id))
            {                
                return car;
            }
        }
        return null;
    }

    /// <summary>
    /// Appends without looking for an existing id, unlike updateMyCarListByList.
    /// </summary>
    public bool addCarModel(CarModel tModel)
    {
        if (tModel == null || tModel.pk == null)
        {
            return false;
        }

        Debug.Log("===listModel:" + listModel.list);
        listModel.list.Add(tModel);

        return true;
    }

    /// <summary>
    /// Finds the car by carId and copies the new model's fields into the stored object, so
    /// references held elsewhere see the change. Returns false if no car has that id.
    /// </summary>
    public bool updateCarModelById(CarModel tModel,string carId)
    {
        if (tModel == null || tModel.pk == null)
        {
            return false;
        }

        CarModel currentModel =getCarModelById(carId);
        if (currentModel == null)
        {
            return false;
        }
        currentModel.fillWithModel(tModel);

        return true;
    }

    /// <summary>
    /// String == compares values here; the first car with that pk is returned.
    /// </summary>
    public CarModel getCarModelByPk(string pk)
    {
        if (listModel == null || listModel.list == null)
        {
            return null;
        }

        if (string.IsNullOrEmpty(pk))
        {
            return null;
        }

        int nowNum = getListNum();

        if (nowNum <= 0)
        {
            return null;
        }

        for (int i = 0; i < nowNum; i++)
        {
            CarModel car = getCarModelByIndex(i);
            if (car != null && car.pk == pk)
            {                
                return car;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns true if any stored car has the given pk, and false otherwise or for empty input; it
    /// does the same scan as getCarModelByPk.
    /// </summary>
    public bool getMaxLevelCarByPk(string pk)
    {
        if (listModel == null || listModel.list == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(pk))
        {
            return false;
        }

        int nowNum = getListNum();

        if (nowNum <= 0)
        {
            return false;
        }

        for (int i = 0; i < nowNum; i++)
        {
            CarModel car = getCarModelByIndex(i);
            if (car != null && car.pk == pk)
            {
                return true;
            }
        }

        return false;
    }

    /*使用一个需要更新本地车辆Item列表，返回是否更新成功，如果是false则需要重新刷新网络车辆列表*/
    public bool updateMyCarListByList(ArrayList updateList)
    {
        // Returns true when a non-empty batch was merged, and false for a null or empty
        // updateList, leaving the list unchanged.
        bool returnVal = false;
        bool isExistCarModel = false;

        if (listModel.list == null)
        {
            Debug.LogWarning("MyCarList is null, so add a new list!!!");
        }

        if (listModel == null)
        {
            listModel = new UserCarListModel();
        }

        if (updateList != null && updateList.Count > 0)
        {
            if (listModel.list == null)
            {
                listModel.list = new ArrayList();
            }
            // Each incoming car is compared against every car currently held, including ones added
            // earlier in this batch, so a duplicate id within the batch is added only once.
            // Example: held ids {1,2} and batch {2,3,3} add a single car with id 3.
            foreach (CarModel newUserCarModel in updateList)
            {
                if (listModel.list.Count > 0)
                {
                    foreach (CarModel carModel in listModel.list)
                    {
                        if (carModel.id == newUserCarModel.id)
                        {
                            Debug.LogWarning("has one same id car in user car list!!!!");
                            isExistCarModel = true;
                        }
                    }

                    if (!isExistCarModel)
                    {
                        listModel.list.Add(newUserCarModel);
                    }

                    // Reset for each incoming car so that one match does not block the next.
                    isExistCarModel = false;
                }
                else
                {
                    listModel.list.Add(newUserCarModel);
                }
            }
            returnVal = true;
        }        
        else
        {
            returnVal = false;
        }
        return returnVal;
    }
    #endregion
}
