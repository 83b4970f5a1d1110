/*
 * LevelSCreateMdoel holds levelLen, levelStep and an array of LevelSituationModel entries. Each
 * entry gives a type, a team index, a count, position, rotation and step strings, and a speed
 * string. The container can be filled through fillWithJsonData or through SetDataFromJsonString.
 */
using System;
using LitJson;

[Serializable]
public class LevelSCreateMdoel : MyModel 
{
    public byte levelLen;   //单位长度
    public byte levelStep;  //步进

    public LevelSituationModel[] levelSituationModel;

    public override void fillWithJsonData(LitJson.JsonData jData)
    {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<byte>("levelLen", jData);
        setFieldFromJsonData<byte>("levelStep", jData);
        setArrayModelFromJsonData<LevelSituationModel>("levelSituationModel", jData);
    }


    /// <summary>
    /// The JSON must hold the levelLen, levelStep and levelSituationModel keys. The entry array is
    /// replaced by a new one sized from the JSON count, and each element is built with
    /// modelWithJsonData.
    /// </summary>
    public void SetDataFromJsonString(JsonData jData)
    {
        levelLen = fixJsonDataToByte(jData["levelLen"]);
        levelStep = fixJsonDataToByte(jData["levelStep"]);
        int modelLen = jData["levelSituationModel"].Count;
        levelSituationModel = new LevelSituationModel[modelLen];

        for (int i = 0; i < modelLen; i++)
        {
            levelSituationModel[i] = modelWithJsonData<LevelSituationModel>(jData["levelSituationModel"][i]);
        }
    }

}

[Serializable]
public class LevelSituationModel:MyModel
{
    public GameInfo.GoodsType type;//阻碍物类型
    public byte byTeamIndex; //生成阻碍物的编队索引
    public byte byNumber = 1;//生成阻碍物数量
    public string sPutPos = "0,0,0";///出生点
    public string sPutRoate = "0,0,0";///出生角度
    public string sPutStep = "0,0,0";///步进
    public string speed = "0";
    public override void fillWithJsonData(LitJson.JsonData jData)
    {
        base.fillWithJsonData(jData);
        // type is requested as int although the field is the GoodsType enum, so the JSON holds the
        // enum's numeric value.
        setFieldFromJsonData<int>("type", jData);
        setFieldFromJsonData<byte>("byNumber", jData);
        setFieldFromJsonData<string>("sPutPos", jData);
        setFieldFromJsonData<string>("sPutRoate", jData);
        setFieldFromJsonData<string>("sPutStep", jData);
        setFieldFromJsonData<string>("speed", jData);
        setFieldFromJsonData<byte>("byTeamIndex", jData);
    }

   
}
