/*
 * Keeps one user's car parts in a file named from userId; reloadData loads them into a model whose
 * list is then non-null. Parts are found by id or by carPk, and counts or fields are updated in
 * place on the stored objects. updateMyCarPartsListByList merges a batch by matching both id and
 * carPk. It overwrites num on matches and appends the rest, and saveData writes the whole list.
 */
using System.Collections;
using UnityEngine;

public class AppUserCarPartsList {
    public string userId;
    private UserCarPartsListModel listModel;

    public AppUserCarPartsList(){}

    private string _getFilename() {
        string filename = "user_" + userId + "_carPartsList.txt";
        return filename;
    }

    /// <summary>
    /// A null parse result is replaced by an empty model with an empty list.
    /// </summary>
    public void reloadData() {
        string filename = _getFilename();
        string jsonContent = MyFileManager.readContentFromUserDataWithFilename(filename);

        listModel = MyModel.modelWithJsonString<UserCarPartsListModel>(jsonContent);

        if (listModel == null) {
            listModel = new UserCarPartsListModel();
        }

        if (listModel.list == null) {
            listModel.list = new ArrayList();
        }

    }

    /// <summary>
    /// The caller's list becomes the stored one, so later changes to it show up here and are saved.
    /// </summary>
    public void setList(ArrayList list) {
        listModel.list = list;
    }

    public void saveData() {
        if (listModel == null) {
            Debug.LogWarning("AppUserCarPartsList saveData : this.listModel == null");
            return;
        }

        string filename = _getFilename();
        string jsonContent = listModel.toJsonString();
        MyFileManager.writeContentToUserDataWithFilename(jsonContent, filename);
    }

    public ArrayList getList() {
        if (listModel == null || listModel.list == null) {
            Debug.LogWarning("AppUserCarPartsList listModel or list is null!!!");
            return null;
        }

        return listModel.list;
    }

    /// <summary>
    /// Returns the first part whose id matches; the foreach cast assumes every entry is a
    /// MyCarPartModel.
    /// </summary>
    public MyCarPartModel getCarPartModelById(string id)
    {
        if (listModel == null || listModel.list == null)
        {
            return null;
        }

        if (string.IsNullOrEmpty(id))
        {
            return null;
        }

        foreach (MyCarPartModel CarPartModel in listModel.list)
        {
            if (CarPartModel.id == id)
            {
                return CarPartModel;
            }
        }
        return null;
    }

    /// <summary>
    /// Several parts may share a carPk; only the first one in list order is returned.
    /// </summary>
    public MyCarPartModel getCarPartModelByCarPk(string carPk)
    {
        if (listModel == null || listModel.list == null)
        {
            return null;
        }

        if (string.IsNullOrEmpty(carPk))
        {
            return null;
        }

        foreach(MyCarPartModel CarPartModel in listModel.list)
        {
            if (CarPartModel.carPk == carPk)
            {
                return CarPartModel;
            }
        }
        return null;
    }

    /*道具id不能相同*/
    public bool addCarPartModel(MyCarPartModel tModel)
    {
        // Uniqueness is by id alone, so a part whose id is already present is refused even when
        // its carPk differs.
        if (tModel == null || tModel.carPk == null)
        {
            return false;
        }

        MyCarPartModel currentModel = getCarPartModelById(tModel.id);
        if (currentModel != null)
        {
            Debug.LogWarning("addCarPartModel fail, the model is already existence!!!");
            return false;
        }

        Debug.LogWarning("===listModel:" + listModel.list);
        listModel.list.Add(tModel);

        return true;
    }

    public bool updateCarPartModelById(MyCarPartModel tModel,string id)
    {
        if (tModel == null || tModel.carPk == null)
        {
            return false;
        }

        MyCarPartModel currentModel = getCarPartModelById(id);
        if (currentModel == null)
        {
            Debug.LogWarning("AppUserCarPartsList has no model by this id!!!");
            return false;
        }
        currentModel.fillWithModel(tModel);

        return true;
    }

    /// <summary>
    /// Zero is accepted; only negative counts are rejected. The count is replaced, not added to:
    /// newNum 5 on a part holding 3 leaves 5.
    /// </summary>
    public bool updateCarPartNumById(int newNum, string carPartId)
    {
        if (newNum < 0)
        {
            Debug.LogWarning("AppUserCarPartsList updateCarPartNumById para null or 0!!!");
            return false;
        }

        MyCarPartModel currentModel = getCarPartModelById(carPartId);
        if (currentModel == null)
        {
            Debug.LogWarning("AppUserCarPartsList has no model by this id!!!");
            return false;
        }
        currentModel.num = newNum;
        return true;
    }

    /// <summary>
    /// Returns true after merging a non-empty batch, and false for null or empty input.
    /// </summary>
    public bool updateMyCarPartsListByList(ArrayList updateList)
    {
        bool returnVal = false;
        bool isExistCarModel = false;

        if (listModel.list == null)
        {
            Debug.LogWarning("MyCarPartsList is null, so add a new list!!!");
        }

        if (listModel == null)
        {
            listModel = new UserCarPartsListModel();
        }

        if (updateList != null && updateList.Count > 0)
        {
            if (listModel.list == null)
            {
                listModel.list = new ArrayList();
            }
            // A match needs both id and carPk equal, and every matching held part gets the
            // incoming num. Example: held (id A, carPk 1, num 2) and incoming (A, 1, 5) set num to
            // 5. Incoming (A, 2, 1) is appended as a new entry.
            foreach (MyCarPartModel newUserCarPartModel in updateList)
            {
                if (listModel.list.Count > 0)
                {
                    foreach (MyCarPartModel carPartModel in listModel.list)
                    {
                        if (carPartModel.id == newUserCarPartModel.id && carPartModel.carPk == newUserCarPartModel.carPk)
                        {
                            carPartModel.num = newUserCarPartModel.num;
                            isExistCarModel = true;
                        }
                    }
                    if (!isExistCarModel)
                    {
                        listModel.list.Add(newUserCarPartModel);
                    }
                    // Cleared for each incoming part so the next one is checked from scratch.
                    isExistCarModel = false;
                }
                else
                {
                    listModel.list.Add(newUserCarPartModel);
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
}
