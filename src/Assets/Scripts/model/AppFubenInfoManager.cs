/*
 * Keeps one user's fuben progress in a per-user file, cached in a static model. Setting a
 * different user id drops the cache, so the next get reads that user's file. The get never returns
 * null; it creates an empty model when the file has nothing.
 */
using LitJson;
using UnityEngine;

public static class AppFubenInfoManager
{
    public static string userId;
    public static AppFubenInfoModel fubenInfoModel = null;

    public static void setCurUserId(string id)
    {
        // Clearing only on change keeps unsaved edits when the same id is set again.
        if (userId != id)
        {
            fubenInfoModel = null;
        }
        userId = id;
    }

    public static string _getFilename()
    {
        // The id is inserted as-is; for example, id 42 gives user_42_fubenInfo.txt.
        string filename = "user_" + userId + "_fubenInfo.txt";
        return filename;
    }

    public static void reloadAppFubenInfoFromLocal()
    {

        string filename = _getFilename();
        string jsonContent = MyFileManager.readContentFromUserDataWithFilename(filename);

        if (!string.IsNullOrEmpty(jsonContent))
        {
            fubenInfoModel = MyModel.modelWithJsonString<AppFubenInfoModel>(jsonContent);
        }

    }

    public static AppFubenInfoModel getAppFubenInfoModelFromLocal()
    {
        if (fubenInfoModel == null)
        {
            reloadAppFubenInfoFromLocal();
        }

        if (fubenInfoModel == null)
        {
            // A newly created model is not saved here; it reaches disk only through saveData.
            fubenInfoModel = new AppFubenInfoModel();
        }

        return fubenInfoModel;
    }

    public static void saveData()
    {
        if (fubenInfoModel == null) {
            return;        
        }

        string filename = _getFilename();
        string jsonContent = fubenInfoModel.toJsonString();
        if (!string.IsNullOrEmpty(jsonContent))
        {
            MyFileManager.writeContentToUserDataWithFilename(jsonContent, filename);
        }

    }
}
