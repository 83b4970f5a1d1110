/*
 * Holds one car entry filled from JSON: a prefab index, a path mode, start position and rotation
 * as "x,y,z" strings, and move and turn speeds kept as strings. fillWithJsonData calls the base
 * version and then reads each field by its own name.
 */
using System;
using LitJson;

[Serializable]
public class ItemCarModel:MyModel
{
    public int typeIndex;///路上赛车在预设体索引中的索引，根据索引获取对应预设体
    public int paveType = 1;///1:给定路径  2:不给定路径，智能寻路
    public string startPosition = "0,0,0";
    
    public string startRotation = "0,0,0";//初始角度
    public string moveSpeed = "0";

    //当为0时,该车不转向
    public string turnSpeed = "0";

    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<int>("paveType", jData);
        setFieldFromJsonData<int>("typeIndex", jData);
        setFieldFromJsonData<string>("startPosition", jData);
        
        setFieldFromJsonData<string>("startRotation", jData);
        setFieldFromJsonData<string>("moveSpeed", jData);

        setFieldFromJsonData<string>("turnSpeed", jData);
    }

    
}
