/*
 * Caches the fuben list in a static model that comes either from a fixed user-data file or from
 * the server. It finds a fuben's position among the children of the list's first entry. The
 * lookups read only the cached model, so one of the load calls must run first. saveData writes
 * whatever is cached back to the same file. curUserPk is stored but plays no part in file naming
 * or lookups here.
 */
using LitJson;

using UnityEngine;

public static class AppFubenDataManager
{
    public static string curUserPk ;
    public static AppFubenDataModel fubenDataModel = null;

    public static void setCurUserPk(string userPk)
    {
        curUserPk = userPk;
    }

    public static string _getFilename()
    {
        string filename = "fubenData.txt";
        return filename;
    }

    /// <summary>
    /// Leaves the cached model unchanged when the file is missing or empty.
    /// </summary>
    public static void reloadFubenDataFromLocal()
    {

        string filename = _getFilename();
        string jsonContent = MyFileManager.readContentFromUserDataWithFilename(filename);

        if (!string.IsNullOrEmpty(jsonContent))
        {
            fubenDataModel = MyModel.modelWithJsonString<AppFubenDataModel>(jsonContent);

        }
    }

    /// <summary>
    /// Reads the file only when nothing is cached, so after a server load this returns the server
    /// data. It returns null when nothing is cached and the file holds nothing.
    /// </summary>
    public static AppFubenDataModel getFubenDataModelFromLocal()
    {
        if (fubenDataModel == null)
        {
            reloadFubenDataFromLocal();
        }
        return fubenDataModel;
    }

    /*如果返回null，说明失败 则使用本地数据*/
    public static AppFubenDataModel loadFubenDataModelFromServer()
    {
        // On success the response is copied into a new model that also replaces the cache. It is
        // not written to disk here; saveData does that. On failure the cache is left as it was.
        AppFubenDataModel fampFubenModel = null;

        AppServiceGetFubenListRespone res = AppService.defaultService().getFubenList();
        if (res.isSuccess())
        {
            fampFubenModel = new AppFubenDataModel();
            fampFubenModel.skey = res.skey;
            fampFubenModel.list = res.list;
            fubenDataModel = fampFubenModel;
            Debug.Log("loadFubenDataModelFromServer fubenDataModel.toJsonString():" + fubenDataModel.toJsonString());
        }

        return fampFubenModel;
    }

    /// <summary>
    /// Returns the 1-based position of the matching pk among the sons of the first list entry. It
    /// returns -1 for a missing cache, an empty list, a null model or no match. Example: if the
    /// match is the third son, id starts at 1 and is incremented past the first two, giving 3.
    /// </summary>
    public static int getFubenNoByFuBenMenuModel(FuBenMenuModel model)
    {
        int id = 1;
        if (fubenDataModel == null || fubenDataModel.list == null)
        {
            Debug.LogWarning("AppFubenDataManager fubenDataModel is null!!!");
            id = -1;
        }
        else if (fubenDataModel.list.Count == 0)
        {
            Debug.LogWarning("AppFubenDataManager fubenDataModel list count is 0");
            id = -1;
        }
        else if (model == null)
        {
            id = -1;
            Debug.LogWarning("AppFubenDataManager para model is null");
        }
        else
        {
            bool isGetId = false;
            foreach (FuBenMenuModel t in ((FuBenMenuModel)fubenDataModel.list[0]).sons)
            {
                if (t.pk == model.pk)
                {
                    isGetId = true;
                    break;
                }
                id++;
            }
            if (!isGetId)
            {
                Debug.LogWarning("AppFubenDataManager fubenDataModel list has no this model");
                id = -1;
            }
        }
        return id;
    }

    /// <summary>
    /// Same search as above, but 0-based and keyed by a pk string. A match in the third son yields
    /// 2, and an empty or null pk gives -1.
    /// </summary>
    public static int getFubenIndexByFuBenPk(string fubenPk)
    {
        int id = 0;
        if (fubenDataModel == null || fubenDataModel.list == null)
        {
            Debug.LogWarning("AppFubenDataManager fubenDataModel is null!!!");
            id = -1;
        }
        else if (fubenDataModel.list.Count == 0)
        {
            Debug.LogWarning("AppFubenDataManager fubenDataModel list count is 0");
            id = -1;
        }
        else if (fubenPk == null || fubenPk == string.Empty)
        {
            id = -1;
            Debug.LogWarning("AppFubenDataManager para model is null");
        }
        else
        {
            bool isGetId = false;
            foreach (FuBenMenuModel t in ((FuBenMenuModel)fubenDataModel.list[0]).sons)
            {
                if (t.pk == fubenPk)
                {
                    isGetId = true;
                    break;
                }
                id++;
            }
            if (!isGetId)
            {
                Debug.LogWarning("AppFubenDataManager fubenDataModel list has no this model");
                id = -1;
            }
        }
        return id;
    }

    /// <summary>
    /// Does nothing when no model is cached. It skips the write when serialization yields an empty
    /// string, so an existing file is not replaced with nothing.
    /// </summary>
    public static void saveData()
    {
        if (fubenDataModel == null) {
            return;        
        }

        string filename = _getFilename();
        string jsonContent = fubenDataModel.toJsonString();
        if (!string.IsNullOrEmpty(jsonContent))
        {
            MyFileManager.writeContentToUserDataWithFilename(jsonContent, filename);
        }

    }
}
