/*
 * Describes the game about to be played: the fuben, match or rally group, play key, intro note,
 * scene and victory configuration, boss and map. fillWithJsonData reads plain fields by name. It
 * builds the boss, scene and condition as nested models from their JSON objects.
 * AppGameDataManager keeps one instance and overwrites it for each mode.
 */
using LitJson;


public class AppGameDataModel : MyModel
{
    public string fubenPk;                                          //副本id
    public string playSkey;                                         //对战唯一标识
    public string note;                                             //副本简介 
    public AppGameFubenSceneModel scene;                            //场景描述配置
    public AppGameFubenConditionModel victoryCondition;             //胜利条件配置
    public int curCompititionModeMatchId;                           //当前竞赛模式选择的比赛id
    public string curRallyModeRallyGroupId;                         //当前集团模式选择的集团id
    public BossInfoModel bossInfo;                                  //当前副本boss
    public string mapGroup;                                         //地图组
    public string mapPk;                                            //地图pk

    public AppGameDataModel()
    {

    }

    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<string>("fubenPk", jData);                                             //副本id
        setFieldFromJsonData<string>("playSkey", jData);                                            //对战唯一标识
        setFieldFromJsonData<string>("mapGroup", jData);                                            //地图组
        setFieldFromJsonData<string>("mapPk", jData);                                               //地图ID
        setModelFieldFromJsonData<BossInfoModel>("bossInfo", jData);                                //boss信息
        // Read as an int, unlike the other ids here, which are strings.
        setFieldFromJsonData<int>("curCompititionModeMatchId", jData);                              //当前竞赛模式选择的比赛id
        setFieldFromJsonData<string>("curRallyModeRallyGroupId", jData);                            //当前集团模式选择的集团id
        setFieldFromJsonData<string>("note", jData);                                                //副本简介 
        setModelFieldFromJsonData<AppGameFubenSceneModel>("scene", jData);                          //场景描述配置         
        setModelFieldFromJsonData<AppGameFubenConditionModel>("victoryCondition", jData);           //胜利条件配置
    }
}
