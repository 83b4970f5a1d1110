/*
 * Keeps app-wide settings in a user-data file named from a key, behind a shared instance created
 * on first use with the key "default". Loading fills both a raw JsonData and a typed
 * AppDefaultDataModel from the same file content. The static setters each change one model field
 * and write the whole model back at once. The getters read the model, and some of them substitute
 * defaults for empty values. saveData writes only the model, so values stored through setValue
 * stay in memory.
 */
using LitJson;

using System;
using System.Collections;
using UnityEngine;

public class AppDefaultData {
    protected string key;
    protected JsonData _app_data;

    public AppDefaultDataModel dataModel;

    protected static AppDefaultData defaultSingle;


    //系统允许的最多的在线人数
    public readonly int CopilotLimitCount = 20;

    /// <summary>
    /// Loading runs in the constructor, so dataModel is non-null as soon as an instance exists,
    /// even when the file is missing.
    /// </summary>
    public AppDefaultData(string k) {
        key = k;
        reloadData();
    }

    /// <summary>
    /// Every static accessor below goes through here, so whichever one runs first triggers the file
    /// read.
    /// </summary>
    public static AppDefaultData single() {
        if (defaultSingle == null) {
            defaultSingle = new AppDefaultData("default");
        }

        return defaultSingle;
    }

    /// <summary>
    /// For the key "default" this yields app_data_default.txt.
    /// </summary>
    protected string _getFilename() {
        string filename = "app_data_" + key + ".txt";
        return filename;
    }

    protected void reloadData() {

        string filename = _getFilename();
        string jsonContent = MyFileManager.readContentFromUserDataWithFilename(filename);
        
        Debug.Log("AppDefaultData jsonContent length:" + (jsonContent == null ? 0 : jsonContent.Length));

		// Both members are reset before the empty check, so a missing or empty file leaves empty,
		// non-null objects rather than stale data.
		_app_data  = new JsonData();

        dataModel = new AppDefaultDataModel();

        if (string.IsNullOrEmpty(jsonContent)) {
            return;
        }
        _app_data = JsonMapper.ToObject<JsonData>(jsonContent);
        
        //using new model as one member,
        //because save file filed will need dataModel's member
        dataModel = MyModel.modelWithJsonString<AppDefaultDataModel>(jsonContent);

        Debug.Log("app_data loaded");
    }

    /// <summary>
    /// getValue and setValue both read through here, so they never see a null raw object.
    /// </summary>
    protected JsonData getAppData() {
        if (_app_data == null) {
            _app_data = new JsonData();
        }

        return _app_data;
    }

    /// <summary>
    /// The file is overwritten whole with the model's JSON; a null model means nothing is written.
    /// </summary>
    public void saveData() {

        string filename = _getFilename();

        if (dataModel != null) {
            string jsonContent = dataModel.toJsonString();
            MyFileManager.writeContentToUserDataWithFilename(jsonContent, filename);
        }
    }

    /// <summary>
    /// Returns null when the key is absent. Otherwise the stored JsonData value goes through
    /// LitJson's explicit string conversion.
    /// </summary>
    public string getValue(string k) {
        JsonData data = getAppData();
        if (data == null) {

            return null;
        }
        IDictionary idata = data;
        if (!idata.Contains(k)) {

            return null;
        }

        return (string)data[k];
    }

    /// <summary>
    /// Changes only the raw JsonData; saveData serializes dataModel, so this value is not written
    /// to the file.
    /// </summary>
    public void setValue(string k, string v) {
        JsonData data = getAppData();

        data[k] = v;

    }

    /// <summary>
    /// On first run it builds a udid from ten random characters plus a timestamp down to
    /// ten-thousandths of a second. It then saves the udid so later launches reuse it.
    /// </summary>
    public static void initData() {
        string udid = single().dataModel.udid;
        Debug.Log("getUdid:" + udid);

        if (udid == null) {
            udid = MyUnit.makeRandString(10) + MyUnit.makeTimeString("yyyyMMddHHmmssffff");
            Debug.Log("new udid:" + udid);
            single().dataModel.udid = udid;
            single().saveData();
        }

    }

    public static string getUdid() {
        string udid = single().dataModel.udid;

        return udid;

    }

    /// <summary>
    /// Every setter writes the full model to disk immediately, so setting several values in a row
    /// rewrites the file each time.
    /// </summary>
    public static void setCurCarId(string curCarId) {

        single().dataModel.curCarId = curCarId;

        single().saveData();
    }

    public static string getCurCarId() {
        string curCarId = single().dataModel.curCarId;

        return curCarId;
    }

    public static void setUserToken(string curUserToken) {      
        single().dataModel.userToken = curUserToken;
        single().saveData();
    }

    public static string getUserToken() {
        string  curUserToken= single().dataModel.userToken;
        
        return curUserToken;
    }

    public static void setUserId(string curUserId) {
        single().dataModel.userId = curUserId;
        single().saveData();
    }

    public static string getUserId() {
        string curUserId = single().dataModel.userId;
        
        return curUserId;
    }  

    public static void setBgSoundState(string state) {
       single().dataModel.bgSoundState = state;
       single().saveData();
    }

    /// <summary>
    /// A null or empty stored state reads as "Y".
    /// </summary>
    public static string getBgSoundState() {

        string bgSoundState = single().dataModel.bgSoundState;

        if (bgSoundState == null || bgSoundState == string.Empty) {
            bgSoundState = "Y";
        }

        return bgSoundState;

    }

    public static void setActionSoundState(string state) {
        single().dataModel.actionSoundState = state;
        single().saveData();
    }

    /// <summary>
    /// A null or empty stored state reads as "Y", the same default as the background sound.
    /// </summary>
    public static string getActionSoundState() {
        string actionSoundState = single().dataModel.actionSoundState;

        if (actionSoundState == null || actionSoundState == string.Empty) {
            actionSoundState = "Y";
        }

        return actionSoundState;

    }

    public static void setCurCameraViewSet(string state) {
        single().dataModel.curCameraViewSet = state;
        single().saveData();
    }

    /// <summary>
    /// A null or empty stored view setting reads as "0".
    /// </summary>
    public static string getCurCameraViewSet() {
        string state =  single().dataModel.curCameraViewSet;
        if (state == null || state == string.Empty) {
            state = "0";
        }

        return state;
    }

    /// <summary>
    /// Returns false only when both token and id are null or empty; either one alone counts as an
    /// existing user.
    /// </summary>
    public static bool IsCurrentUserExist()
    {
        if (string.IsNullOrEmpty(getUserToken()) && string.IsNullOrEmpty(getUserId()))
        {
            return false;
        }
        return true;
    }
}
