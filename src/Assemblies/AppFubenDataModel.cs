/*
 * Holds a key string and a list of FuBenMenuModel entries read from JSON. The base class fills its
 * own fields first, then these two are read.
 */
using LitJson;

using System.Collections;

public class AppFubenDataModel : MyModel
{
    public string skey;
    public  System.Collections.ArrayList list = null;

    public AppFubenDataModel()
    {

    }

    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<string>("skey", jData);
        setArrayModelFromJsonData<FuBenMenuModel>("list", jData);
    }
}
