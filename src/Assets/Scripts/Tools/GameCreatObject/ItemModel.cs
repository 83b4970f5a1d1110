/*
 * Describes one group of items to place: a prefab name, startPosition and stepLen as "x,y,z"
 * strings, an amount and a placement mode. fillWithJsonData reads each one by its field name.
 */
using System;
using LitJson;

[Serializable]
public class ItemModel:MyModel
{
    public string perfabName = "MyGold";
    public string startPosition = "0,0,0";//可以采用约定的字符串格式解析,Vector3
    public string stepLen = "0,0,0";
    public int amount;
    public string placeMethod = "line";//放置Item的办法，line：为线性放置物品，circle：为摆放图形
    
	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("perfabName", jData);
		setFieldFromJsonData<string>("startPosition", jData);
        setFieldFromJsonData<string>("stepLen", jData);
		setFieldFromJsonData<int>("amount", jData);
        setFieldFromJsonData<string>("placeMethod", jData);
	}
}
