/*
 * Caches tutorial progress from one fixed file shared by all users, since curUserPk is not part of
 * the name. The getter loads the file on first use. When nothing is stored, it creates an empty
 * model and writes it at once, so the file exists after the first call.
 */
using LitJson;

using UnityEngine;

public static class AppTeachInfoManager {
    public static  string curUserPk ;
    public static AppTeachInfoModel teachInfoModel = null;

    public static void setCurUserPk(string userPk){ 
        curUserPk = userPk;  
    }

    public static string _getFilename(){
		string filename = "teachInfo.txt";
		return filename;
	}

    /*读取本地新手引导信息文件到Model对象*/
    public static void reloadAppTeachInfoFromLocal()
    {

        string filename = _getFilename();
        string jsonContent = MyFileManager.readContentFromUserDataWithFilename(filename);

        // An empty or missing file leaves the cache as it was, which lets the getter fall back to
        // creating a default.
        if (!string.IsNullOrEmpty(jsonContent))
        {
            teachInfoModel = MyModel.modelWithJsonString<AppTeachInfoModel>(jsonContent);
        }
    }

    public static AppTeachInfoModel getAppTeachInfoModelFromLocal()
    {
        if (teachInfoModel == null)
        {
            reloadAppTeachInfoFromLocal();
        }

        if (teachInfoModel == null)
        {
            teachInfoModel = new AppTeachInfoModel();
            saveData();
        }

        return teachInfoModel;
    }

    public static void saveData()
    {
        if (teachInfoModel == null)
        {
            return;
        }

        string filename = _getFilename();
        string jsonContent = teachInfoModel.toJsonString();
        // Skipping an empty serialization keeps the file from being overwritten with nothing.
        if (!string.IsNullOrEmpty(jsonContent))
        {
            MyFileManager.writeContentToUserDataWithFilename(jsonContent, filename);
        }

    }
}
