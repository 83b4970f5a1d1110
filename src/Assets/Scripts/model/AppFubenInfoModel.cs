/*
 * Holds a user's last passed and currently open fuben pks, read from JSON keys of the same names
 * after the base fields.
 */
using LitJson;


public class AppFubenInfoModel : MyModel
{
    public string curPassedFubenPk;//最后一次通关的
    public string curOpenFubenPk;//当前打开的

    public AppFubenInfoModel()
    {

    }

    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<string>("curPassedFubenPk", jData);
        setFieldFromJsonData<string>("curOpenFubenPk", jData);
    }
}
