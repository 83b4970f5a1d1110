/// <summary>
/// Holds the in-memory data for the game about to be played; it is created on demand and dropped by
/// cleanData. The three set*Detail methods overwrite the same fields for one mode each: fuben, PK
/// match or rally. Each resets the other modes' ids, so only the chosen mode's id is set.
/// setMapInfo also copies the map into the current user's data.
/// </summary>
static class AppGameDataManager
{
    public static AppGameDataModel _gameDataModel = null; //当前副本数据

    public static void cleanData()
    {
        _gameDataModel = null;
    }

    public static AppGameDataModel getGameDataModel()
    {
        if (_gameDataModel == null)
        {
            _gameDataModel = new AppGameDataModel();
        }

        return _gameDataModel;
    }

    /// <summary>
    /// Creates an empty scene on demand, so callers never get null even if a detail setter stored a
    /// null scene.
    /// </summary>
    public static AppGameFubenSceneModel getGameDataSceneModel()
    {
        AppGameDataModel thisModel = getGameDataModel();
        if (thisModel.scene == null) {
            getGameDataModel().scene = new AppGameFubenSceneModel();
        }
        return getGameDataModel().scene;
    }

    /// <summary>
    /// Same on-demand pattern for the victory condition, which the PK and rally setters set to
    /// null.
    /// </summary>
    public static AppGameFubenConditionModel getGameDataConditionModel()
    {
        AppGameDataModel thisModel = getGameDataModel();
        if (thisModel.victoryCondition == null) {
            getGameDataModel().victoryCondition = new AppGameFubenConditionModel();
        }
        return getGameDataModel().victoryCondition;
    }

    public static void setMapInfo(string mGroup, string mPk)
    { 
        AppGameDataModel gameData = getGameDataModel();
        gameData.mapGroup = mGroup;
        gameData.mapPk = mPk;

        // Mirrors the selection into the current user's record as the last map.
        AppUserDataManager.curUserDataInfo().lastMapGroup = mGroup;
        AppUserDataManager.curUserDataInfo().lastMapPk = mPk;
    }

    public static void setFubenDetail(FubenDetailModel dModel)
    {
        AppGameDataModel gameData = getGameDataModel();
        gameData.fubenPk = dModel.fubenPk;
        gameData.bossInfo = dModel.bossInfo;
        gameData.playSkey = dModel.playSkey;
        // A match id of 0 and a rally group of "0" are the values each setter uses for the modes
        // other than its own.
        gameData.curCompititionModeMatchId = 0;
        gameData.curRallyModeRallyGroupId = "0";
        gameData.note = dModel.note;
        gameData.scene = dModel.scene;
        gameData.victoryCondition = dModel.victoryCondition;
    }

    public static void setPKMatchDetail(PKMatchDetailModel dModel)
    {
        AppGameDataModel gameData = getGameDataModel();
        // An empty fubenPk and a null boss clear any earlier fuben selection.
        gameData.fubenPk = string.Empty;
        gameData.bossInfo = null;
        gameData.curCompititionModeMatchId = dModel.matchId;
        gameData.curRallyModeRallyGroupId = "0";
        gameData.playSkey = dModel.playSkey;
        gameData.note = dModel.note;
        gameData.scene = dModel.scene;
        gameData.victoryCondition = null;
    }

    public static void setRallyDetail(RallyDetailModel dModel)
    {
        AppGameDataModel gameData = getGameDataModel();
        gameData.fubenPk = string.Empty;
        gameData.bossInfo = null;
        gameData.curCompititionModeMatchId = 0;
        gameData.curRallyModeRallyGroupId = dModel.groupId;
        gameData.playSkey = dModel.playSkey;
        gameData.note = dModel.note;
        gameData.scene = dModel.scene;
        gameData.victoryCondition = null;
    }
}
