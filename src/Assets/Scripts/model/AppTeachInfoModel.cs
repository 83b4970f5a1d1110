/*
 * Tutorial progress: a list of finished tutorial item strings read from the JSON key
 * finishedTeachItemList.
 */
using LitJson;

using System.Collections;

public class AppTeachInfoModel : MyModel {
    public ArrayList finishedTeachItemList;    

	public AppTeachInfoModel(){}    

    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        setStringArrayFromJsonData("finishedTeachItemList", jData);
    }

 }
