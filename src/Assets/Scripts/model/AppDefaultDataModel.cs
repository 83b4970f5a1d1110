/*
 * Typed form of the app settings file: seven string fields, each read from the JSON key of the
 * same name after the base class fills its own fields. AppDefaultData serializes this object back
 * to the file.
 */
using LitJson;


public class AppDefaultDataModel:MyModel {
    public string udid;
    public string curCarId;
    public string userId;
    public string userToken;
    public string bgSoundState;
    public string actionSoundState;
    public string curCameraViewSet;

    public AppDefaultDataModel() {

    }

    public override void fillWithJsonData(JsonData jData) {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<string>("udid", jData);
        setFieldFromJsonData<string>("curCarId", jData);
        setFieldFromJsonData<string>("userId", jData);
        setFieldFromJsonData<string>("userToken", jData);
        setFieldFromJsonData<string>("bgSoundState", jData);
        setFieldFromJsonData<string>("actionSoundState", jData);
        setFieldFromJsonData<string>("curCameraViewSet", jData);
    }
 }
