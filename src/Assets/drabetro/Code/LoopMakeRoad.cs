/*
 * Streams an endless track ahead of the player's car. Pooled road prefabs are placed one after
 * another along z, and items, obstacles and AI cars are laid out ahead by a separate cursor; both
 * are hidden or returned to the pool once the car has passed them. Road placement runs in
 * FixedUpdate through FuncMakeRoad and HideRoadByDis, which cycle through the roads of each
 * terrain and insert a link tunnel between terrains. Item placement runs in Update through
 * FuncPaveItem, which chooses between level-set layouts loaded from JSON text resources, single
 * tools, scrap cars and special modes. The road cursor m_vctCurRoad and the item cursor
 * m_vctCurItem advance as things are placed, and ReclaimItemsOverVisibleDistanceAndResetPavePos
 * can also pull the item cursor back to just ahead of the car. GetRoadPrefabINDir must run before
 * Start, because InitData reads the per-terrain tables it builds.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public class LoopMakeRoad : MonoBehaviour
{

    const int m_nICPaveMethod = 6;
    const float Const_AICar_speed = 3f;
    const float Const_HideItems_Distance = 5f;

    /// <summary>
    /// World position where the first road is placed; Awake copies it into the road cursor, so
    /// later changes do not move the road cursor.
    /// </summary>
    public Vector3 vctStartPos = Vector3.zero;
    /// <summary>
    /// Player car transform; every distance check compares against its z, and each road's
    /// RoadProperty receives it in Init.
    /// </summary>
    public Transform car;
    /// <summary>
    /// Resource folder names under Environment/Maps, with the link folder appended last by
    /// GetRoadPrefabINDir.
    /// </summary>
    private string[] arrRoadDirectoryPath;
    /// <summary>
    /// Pooled road instances of all terrains in one flat list; each terrain occupies a contiguous
    /// slice described by m_arrEveryTerrainStartIndex and m_arrEveryTerrainRoadNumber.
    /// </summary>
    private List<GameObject> m_arrRoadObject = new List<GameObject>();
    /// <summary>
    /// The single link-tunnel road placed between two terrains; it is kept out of m_arrRoadObject
    /// so terrain cycling never picks it.
    /// </summary>
    private GameObject m_roadLinkTunnelObj;
    const string aiCarDangeTipMaterialPath = "Environment/Items/AICarMaterial/CarDangeTip";
    string m_roadLinkTunnelPath = "link";
    /// <summary>
    /// Roads are placed only while the road cursor is at most this far ahead of the car.
    /// </summary>
    public float cameraFar = 60.0f;
    /// <summary>
    /// A road is hidden once the car is more than this far beyond the road's end.
    /// </summary>
    public float HideFar = 10.0f;

    /// <summary>
    /// Index in m_arrRoadObject of each terrain's first road; for example, terrains with 4 and 3
    /// roads give 0 and 4.
    /// </summary>
    int[] m_arrEveryTerrainStartIndex;
    int[] m_arrEveryTerrainRoadNumber;
    /// <summary>
    /// Number of terrain folders, not counting the link folder.
    /// </summary>
    int m_nTotallTerrainTypeNumber;

    /// <summary>
    /// Road cursor: the z where the next road starts; ViewRoadAndAddStep advances it by each road's
    /// laid length.
    /// </summary>
    Vector3 m_vctCurRoad = Vector3.zero;
    /// <summary>
    /// Name of the road placed last; ViewRoadAndAddStep refuses to place the same object twice in a
    /// row.
    /// </summary>
    string m_sLastPaveRoadName;
    /// <summary>
    /// Road named by the last road's linkRoadBehind. It is placed on the next FuncMakeRoad call
    /// before terrain cycling resumes, and it is empty when none is pending.
    /// </summary>
    string m_sLinkNextRoadName = string.Empty;
    int m_nTotalNum;

    /// <summary>
    /// Roads placed from the current terrain since the last tunnel; going one past the terrain's
    /// road count triggers the tunnel.
    /// </summary>
    int m_nCurTerrainHadPaveRoadNumber;
    /// <summary>
    /// Index into m_arrRoadObject of the next road to place, kept inside the current terrain's
    /// slice.
    /// </summary>
    int m_nCurPaveRoadIndex;
    int m_nCurPaveTerrainIndex;

    /// <summary>
    /// Number of pooled copies made for the "centre" piece of each terrain road, used instead of
    /// that piece's maxNum.
    /// </summary>
    int m_nViewMaxContainsCount = 4;

    /// <summary>
    /// Outside teach mode, no items are paved below this z; Update lifts the item cursor to it, and
    /// fill cars wait until the car passes it.
    /// </summary>
    public float startPaveStep = 70;
    public Transform itemParant;
    /// <summary>
    /// Item cursor: the z where the next item, car or level set is placed; each placement advances
    /// it.
    /// </summary>
    Vector3 m_vctCurItem = Vector3.zero;

    /// <summary>
    /// Item paving runs only while the item cursor is within this distance ahead of the car (82,
    /// set in InitData).
    /// </summary>
    float m_fItemPaveDensity;
    /// <summary>
    /// Gap ahead of the car (52, set in InitData) beyond which CheckActiveCarOnTrack inserts fill
    /// cars.
    /// </summary>
    float m_fMinFillAiCarStep;

    /// <summary>
    /// Race stage index into GameInfo.scenesLevelLength and the per-stage file tables; it stays at
    /// the last stage once reached.
    /// </summary>
    int m_nLSPIndex;
    /// <summary>
    /// z at which the item cursor moves on to the next race stage.
    /// </summary>
    float m_fNextLSPLen;
    int m_nMaxLevelNum;

    /// <summary>
    /// z the item cursor must reach before the next teach set is paved, taken from that set's
    /// levelStep.
    /// </summary>
    float m_fFubenTeachNextPaveLen;
    /// <summary>
    /// Index of the next teach set in arrFubenTeachLevelSet.
    /// </summary>
    int m_nCurFubenTeachPaveIndex;
    /// <summary>
    /// Teach sets the player has passed, counted by CheckIsTeachLevelOver.
    /// </summary>
    int m_nCurPassFubenTeachNumber;

    /// <summary>
    /// Every spawned item, obstacle and car this class tracks; HideRoadByDis and ReclaimObject
    /// return entries to the pool and drop them from here.
    /// </summary>
    List<GameObject> arrItemsList = new List<GameObject>();

    /// <summary>
    /// Obstacles and AI cars whose nearest z decides when fill cars are needed; inactive entries
    /// are pruned in CheckActiveCarOnTrack.
    /// </summary>
    List<GameObject> arrTraceItemCarActive = new List<GameObject>();

    /// <summary>
    /// Scrap cars still allowed this run. It starts from levelCanPaveScrapCarCount and is given
    /// back when a scrap car that was not yet reached is reclaimed.
    /// </summary>
    int m_nCurLevelLeavePaveScrapCarCount;
    /// <summary>
    /// Diamonds still allowed this run, counted the same way as scrap cars.
    /// </summary>
    int m_nCurLevelLeavePaveDiamondCount;

    /// <summary>
    /// Level-set layouts. In race modes all stages share one list, with each stage's slice given by
    /// arrLevelFileStart and arrLevelFileNum; in Fuben mode it is one shuffled list.
    /// </summary>
    List<LevelSituationProperty> arrLevelSet = new List<LevelSituationProperty>();
    /// <summary>
    /// Teach layouts, kept in file order.
    /// </summary>
    List<LevelSituationProperty> arrFubenTeachLevelSet = new List<LevelSituationProperty>();

    /// <summary>
    /// True while teach sets are still being paved; it blocks ordinary level sets, the
    /// startPaveStep wait and fill-car checks.
    /// </summary>
    bool m_isPaveFubenTeach;

    /// <summary>
    /// Danger-tip materials indexed by a car's danger level, in the order Resources.LoadAll returns
    /// them.
    /// </summary>
    List<Material> arrAICarDangeTipMaterial = new List<Material>();
    /// <summary>
    /// Body colours indexed by GetAICarBodyMatIndexByType, which can return up to 13, so trucks
    /// need at least 14 entries.
    /// </summary>
    public Color[] arrAiCaiBodyColor;

    public int nLevelCoinNum = 200;

    public float LevelLen = 3000;

    /// <summary>
    /// Number of level-set files in each race stage.
    /// </summary>
    int[] arrLevelFileNum;
    /// <summary>
    /// Offset of each race stage's first set in arrLevelSet.
    /// </summary>
    int[] arrLevelFileStart;
    /// <summary>
    /// Position of the current set within the current stage, or within arrLevelSet in Fuben mode;
    /// it is advanced cyclically before each set is paved.
    /// </summary>
    int m_nCurLevelFileIndex;

    public float paveOffsetY = -0.11f;
    /// <summary>
    /// Item-cursor z after which paveItemTool may place the next single tool; it grows by
    /// paveItemsDistance per tool.
    /// </summary>
    float m_curPaveItemLen;
    /// <summary>
    /// Item-cursor z after which the next scrap-car attempt is allowed.
    /// </summary>
    float m_curPaveScrapLen;
    /// <summary>
    /// Forces the next scrap attempt regardless of distance; it is set when a scrap car ahead was
    /// reclaimed.
    /// </summary>
    bool m_isNextTimesPaveScrap;

    float levelSpaceLen;
    /// <summary>
    /// Unbeatable mode: PaveWhenGetUnbeat paves dense lanes of static cars instead of level sets.
    /// </summary>
    private bool _isPaveGetUnbeatToolMethod = false;
    /// <summary>
    /// One-shot request for PavePassEnoughCheckPointTool, cleared by that method after it places
    /// its tool.
    /// </summary>
    bool _isPavePassEnoughCheckPointMethod = false;


    /// <summary>
    /// Difficulty passed to every AI car's SetAdditionProportion; in race modes it is recomputed
    /// from distance.
    /// </summary>
    public float levelDifficult;
    /// <summary>
    /// Per-run quotas that InitData copies into the remaining-count fields.
    /// </summary>
    public int levelCanPaveScrapCarCount;
    public int levelCanPavedDiamondCount;

    public bool isMakeItems;
    public bool isMakeItemCars;
    public bool isMakeLevelSituation;
    /// <summary>
    /// Scene road objects, all hidden in Awake.
    /// </summary>
    public GameObject[] arrRoad;

    /// <summary>
    /// The LoopMakeRoad that ran Awake last, for access from other scripts.
    /// </summary>
    public static LoopMakeRoad myLoopMakeRoad;


    /// <summary>
    /// Car pools for the placeholder pave types in level sets; GetPaveGoodsTypeByLevelModelSetType
    /// picks one entry at random.
    /// </summary>
    GameInfo.GoodsType[] _arrTurnTrackCarType = new GameInfo.GoodsType[]{
		GameInfo.GoodsType.TurnTrack_car,
		GameInfo.GoodsType.TurnTrack_van,
	};
    GameInfo.GoodsType[] _arrGreenLevelCarType = new GameInfo.GoodsType[]{
		GameInfo.GoodsType.AI_car,
		GameInfo.GoodsType.AI_van,
		GameInfo.GoodsType.AI_car_van,
		GameInfo.GoodsType.AI_taxi,
		GameInfo.GoodsType.AI_police
	};
    GameInfo.GoodsType[] _arrBigGreenLevelCarType = new GameInfo.GoodsType[]{
		GameInfo.GoodsType.AI_van,
		GameInfo.GoodsType.AI_car_van,
		GameInfo.GoodsType.AI_police
	};
    GameInfo.GoodsType[] _arrSmallGreenLevelCarType = new GameInfo.GoodsType[]{
		GameInfo.GoodsType.AI_car,
		GameInfo.GoodsType.AI_taxi
	};
    GameInfo.GoodsType[] _arrRedLevelCarType = new GameInfo.GoodsType[]{
		GameInfo.GoodsType.AI_bus,
		GameInfo.GoodsType.AI_truck,
		GameInfo.GoodsType.AI_trailer,
		GameInfo.GoodsType.AI_jeep
	};
    GameInfo.GoodsType[] _arrBigRedLevelCarType = new GameInfo.GoodsType[]{
		GameInfo.GoodsType.AI_bus,
		GameInfo.GoodsType.AI_truck,
		GameInfo.GoodsType.AI_trailer
	};
    GameInfo.GoodsType[] _arrSmallRedLevelCarType = new GameInfo.GoodsType[]{
		GameInfo.GoodsType.AI_jeep
	};

    /// <summary>
    /// Tools placed instead of a diamond once the diamond quota is spent.
    /// </summary>
    GameInfo.GoodsType[] _arrCanReplaceDiamondType = new GameInfo.GoodsType[]{
		GameInfo.GoodsType.healBox,
		GameInfo.GoodsType.Magnet,
		GameInfo.GoodsType.MyHighSpeedItem,
		GameInfo.GoodsType.ProtectShield
	};

    /// <summary>
    /// Cars used for fill cars, unbeatable lanes and scrap-free random picks.
    /// </summary>
    GameInfo.GoodsType[] arrPaveCar = new GameInfo.GoodsType[]{
        GameInfo.GoodsType.AI_car,
        GameInfo.GoodsType.AI_car_van,
        GameInfo.GoodsType.AI_van,
        GameInfo.GoodsType.AI_bus,
        GameInfo.GoodsType.AI_truck,
        GameInfo.GoodsType.AI_jeep,
        GameInfo.GoodsType.AI_police,
        GameInfo.GoodsType.AI_taxi,
        GameInfo.GoodsType.AI_trailer,
    };

    static Dictionary<string, int> cv;

    void Awake()
    {
        // Level sets and danger materials are loaded here so they exist before any Start; road
        // prefabs come from GetRoadPrefabINDir, which has to run before Start.
        myLoopMakeRoad = this;
        m_vctCurRoad = vctStartPos;
        m_vctCurItem = Vector3.zero;
        LoadLevelSet();
        LoadAiCaiMaterialList();
        foreach (GameObject g in arrRoad)
        {
            g.SetActive(false);
        }
    }
    void Start()
    {
        // InitData reads the terrain tables, so GetRoadPrefabINDir must already have run.
        InitData();
    }

    void Update()
    {
        // Outside teach mode, the first frame with the item cursor behind startPaveStep only lifts
        // it there, which leaves an empty stretch at the start; teach mode paves from its own
        // cursor at once.
        if (!m_isPaveFubenTeach)
        {
            if (m_vctCurItem.z < startPaveStep)
            {
                m_vctCurItem.z = startPaveStep;
                return;
            }
        }
        // Items are placed before the car checks, so cars spawned this frame are checked in the
        // same frame.
        FuncPaveItem();
        CheckCarRunStatus();
    }

    void FixedUpdate()
    {
        // Roads are placed and then hidden on each physics step.
        FuncMakeRoad();
        HideRoadByDis();
    }

    public void GetRoadPrefabINDir(string[] sceneMake)
    {
        // Builds the road pools from resource folders: each name in sceneMake is a terrain, and
        // the link folder is loaded last. Each prefab is instantiated once under this object, and
        // each contained piece gets copies named piece_0, piece_1 and so on, which
        // ViewRoadAndAddStep activates by name.
        m_arrRoadObject.Clear();
        arrRoadDirectoryPath = new string[sceneMake.Length + 1];
        for (int i = 0; i < sceneMake.Length; i++)
        {
            arrRoadDirectoryPath[i] = sceneMake[i];
        }
        arrRoadDirectoryPath[sceneMake.Length] = m_roadLinkTunnelPath;
        // The link folder is excluded from the terrain count.
        m_nTotallTerrainTypeNumber = arrRoadDirectoryPath.Length - 1;

        int nIndex = 0;
        int nStart = 0;
        m_arrEveryTerrainStartIndex = new int[m_nTotallTerrainTypeNumber];
        m_arrEveryTerrainRoadNumber = new int[m_nTotallTerrainTypeNumber];

        // Cleared so the first road placed is never rejected as a repeat.
        m_sLastPaveRoadName = string.Empty;
        foreach (string s in arrRoadDirectoryPath)
        {
            Object[] resourceRoad = Resources.LoadAll("Environment/Maps/" + s, typeof(GameObject));
            // Only terrain folders get a slice in the tables; the link folder's prefab is kept in
            // m_roadLinkTunnelObj.
            if (s != m_roadLinkTunnelPath)
            {
                m_arrEveryTerrainStartIndex[nIndex] = nStart;
                m_arrEveryTerrainRoadNumber[nIndex] = resourceRoad.Length;
                nStart += resourceRoad.Length;
                ++nIndex;
            }

            foreach (GameObject r in resourceRoad)
            {
                RoadProperty rpr = r.GetComponent<RoadProperty>();
                // A prefab without RoadProperty, or with fewer than three contained entries,
                // returns from the whole method, so no later prefab or folder is loaded.
                if (rpr == null)
                    return;
                if (rpr.rcModel.itemRoadContains.Length < 3)
                    return;
                GameObject go = Instantiate(r) as GameObject;
                // The instance keeps the prefab's name so linkRoadForward and linkRoadBehind can
                // find it by name.
                go.name = r.name;
                go.transform.parent = transform;
                RoadProperty rp = go.GetComponent<RoadProperty>();
                rp.Init(car);
                go.SetActive(false);
                foreach (RoadContainsModel rm in rp.rcModel.itemRoadContains)
                {
                    foreach (Transform t in go.transform)
                    {
                        if (rm.perfabName == t.name)
                        {
                            int num = rm.maxNum;
                            // Terrain roads get m_nViewMaxContainsCount centre copies, while the
                            // tunnel keeps maxNum.
                            if (t.name == "centre")
                            {
                                if (s != m_roadLinkTunnelPath)
                                    num = m_nViewMaxContainsCount;
                            }
                            for (int i = 0; i < num; ++i)
                            {
                                // The existing child is renamed to become copy 0, and the others
                                // are clones. For example, centre with 4 copies gives centre_0
                                // plus clones centre_1 to centre_3, all starting inactive.
                                if (i == 0)
                                {
                                    t.gameObject.name = t.gameObject.name + "_" + i.ToString();
                                    t.gameObject.SetActive(false);
                                }
                                else
                                {
                                    GameObject tg = Instantiate(t.gameObject) as GameObject;
                                    tg.name = rm.perfabName + "_" + i.ToString();
                                    tg.transform.parent = go.transform;
                                    tg.SetActive(false);
                                }
                            }
                            // Only the first child that matches the piece name is used.
                            break;
                        }
                    }
                }
                // If the link folder holds several prefabs, the last one becomes the tunnel.
                if (s == m_roadLinkTunnelPath)
                    m_roadLinkTunnelObj = go;
                else
                    m_arrRoadObject.Add(go);
            }
        }
    }

    void GetLevelSituationPropertyList()
    {
        // Race modes never run the teach level.
        GameInfo.IsTeachLevelCurFuben = false;
        int nLevelLen = GameInfo.scenesLevelLength.Length;

        arrLevelFileNum = new int[nLevelLen];
        arrLevelFileStart = new int[nLevelLen];
        int nStart = 0;
        for (int level = 0; level < nLevelLen; ++level)
        {
            // Race and competition load one JSON text file per layout for each stage, and each
            // file becomes a LevelSituationProperty component on itemParant.
            string[] txtContent = MyFileManager.ResourceLoadTxtDir("Environment/LevelSituationInfo/Level_" + (level + 1).ToString());
            int nFileLen = txtContent.Length;
            // Shuffling within a stage gives a different layout order each run without changing
            // the stage's slice bounds.
            MyFunc.RoandomSortArr(ref txtContent, 0, txtContent.Length - 1);
            foreach (string t in txtContent)
            {
                LevelSituationProperty lsp = itemParant.gameObject.AddComponent(
                    typeof(LevelSituationProperty)) as LevelSituationProperty;
                JsonData jd = JsonMapper.ToObject<JsonData>(t);
                lsp.lscModel = new LevelSCreateMdoel();
                lsp.lscModel.SetDataFromJsonString(jd);
                arrLevelSet.Add(lsp);
            }
            // For example, stages with 4 and 3 files give counts 4 and 3 and starts 0 and 4.
            arrLevelFileNum[level] = nFileLen;
            arrLevelFileStart[level] = nStart;
            nStart += nFileLen;
        }
    }

    void GetFuBenSetList()
    {
        // Fuben mode loads its layouts into arrLevelSet as a single shuffled list.
        string[] fubenContent = MyFileManager.ResourceLoadTxtDir(
            "Environment/LevelSituationInfo/FubenLevelSet/Level_" + GameInfo.curFubenLevel.ToString());

        int len = fubenContent.Length;
        MyFunc.RoandomSortArr(ref fubenContent, 0, fubenContent.Length - 1);

        foreach (string t in fubenContent)
        {
            LevelSituationProperty lsp = itemParant.gameObject.AddComponent(
                typeof(LevelSituationProperty)) as LevelSituationProperty;
            JsonData jd = JsonMapper.ToObject<JsonData>(t);
            lsp.lscModel = new LevelSCreateMdoel();
            lsp.lscModel.SetDataFromJsonString(jd);

            arrLevelSet.Add(lsp);
        }
        // Fuben level 1 is the teach level; for any other level the global flag is left as it was.
        if (GameInfo.curFubenLevel == 1)
        {
            GameInfo.IsTeachLevelCurFuben = true;
        }
        m_isPaveFubenTeach = GameInfo.IsTeachLevelCurFuben;
        if (m_isPaveFubenTeach)
        {
            // Teach layouts are loaded in file order, without shuffling.
            string[] fubenTeachContent = MyFileManager.ResourceLoadTxtDir(
                "Environment/LevelSituationInfo/FubenTeachLevelSet/Level_" + GameInfo.curFubenLevel.ToString());
            foreach (string t in fubenTeachContent)
            {
                LevelSituationProperty lsp = itemParant.gameObject.AddComponent(
                    typeof(LevelSituationProperty)) as LevelSituationProperty;
                JsonData jd = JsonMapper.ToObject<JsonData>(t);
                lsp.lscModel = new LevelSCreateMdoel();
                lsp.lscModel.SetDataFromJsonString(jd);

                arrFubenTeachLevelSet.Add(lsp);
            }
            if (arrFubenTeachLevelSet.Count > 0)
            {
                // levelStep is used as the absolute item-cursor z at which the set starts.
                m_fFubenTeachNextPaveLen = arrFubenTeachLevelSet[0].lscModel.levelStep;
                m_nCurFubenTeachPaveIndex = 0;
            }
            else
            {
                // With no teach files, teach paving and the global flag are both turned off.
                m_isPaveFubenTeach = false;
                GameInfo.IsTeachLevelCurFuben = false;
            }
            m_nCurPassFubenTeachNumber = 0;
        }

    }

    void LoadLevelSet()
    {
        // Other game modes load no level sets.
        switch (GameInfo.curGameModeType)
        {
            case GameInfo.GameModeType.Fuben:
                GetFuBenSetList();
                break;
            case GameInfo.GameModeType.Race:
            case GameInfo.GameModeType.Compitition:
                GetLevelSituationPropertyList();
                break;
        }
    }

    void LoadAiCaiMaterialList()
    {
        Object[] resultFile = Resources.LoadAll(aiCarDangeTipMaterialPath, typeof(Material));
        foreach (Material m in resultFile)
        {
            arrAICarDangeTipMaterial.Add(m);
        }
    }

    void InitData()
    {
        m_nTotalNum = m_arrRoadObject.Count;

        // Integer Random.Range excludes the upper bound, so any terrain index can be picked as the
        // start.
        m_nCurPaveTerrainIndex = Random.Range(0, m_nTotallTerrainTypeNumber);
        m_nCurPaveRoadIndex = m_arrEveryTerrainStartIndex[m_nCurPaveTerrainIndex];

        isMakeItemCars = true;
        isMakeItems = true;
        isMakeLevelSituation = true;

        m_fItemPaveDensity = 82;
        m_fMinFillAiCarStep = 52;

        switch (GameInfo.curGameModeType)
        {
            case GameInfo.GameModeType.Fuben:
                // SetFubenLevel increments the index before use, so the first set paved is the one
                // after this random pick.
                m_nCurLevelFileIndex = Random.Range(0, arrLevelSet.Count); ;
                break;
            case GameInfo.GameModeType.Race:
            case GameInfo.GameModeType.Compitition:
                // The race pick is made within stage 0's slice; the cyclic increment in
                // SetRaceLevel also applies here.
                m_nCurLevelFileIndex = Random.Range(0, arrLevelFileNum[m_nLSPIndex]);
                m_nLSPIndex = 0;
                // The first stage ends at its scenesLevelLength value.
                m_fNextLSPLen = GameInfo.scenesLevelLength[m_nLSPIndex];
                m_nMaxLevelNum = GameInfo.scenesLevelLength.Length;
                break;
        }

        // levelSpaceLen grows with top speed: below 20 it is 5, and it rises linearly to 25 at 30
        // and above. For example, a top speed of 25 gives 0.5 * 20 + 5 = 15.
        float spaceLen = MyGame.m_Game.mPlayer.getCarTopSpeed() - 20;
        if (spaceLen < 0)
        {
            levelSpaceLen = 5;
        }
        else
        {
            levelSpaceLen = Mathf.Clamp01(spaceLen / 10) * 20 + 5;
        }

        m_curPaveItemLen = GameInfo.paveItemsDistance;
        // The first scrap car comes after 1 to 1.5 times the configured distance; each later one
        // adds 1.5 to 2 times more.
        m_curPaveScrapLen = GameInfo.paveScrapCarDistance * Random.Range(1f, 1.5f);
        m_isNextTimesPaveScrap = false;
        m_nCurLevelLeavePaveScrapCarCount = levelCanPaveScrapCarCount;
        m_nCurLevelLeavePaveDiamondCount = levelCanPavedDiamondCount;
    }

    void SetLevel()
    {
        switch (GameInfo.curGameModeType)
        {
            case GameInfo.GameModeType.Fuben:
                SetFubenLevel();
                break;
            case GameInfo.GameModeType.Race:
            case GameInfo.GameModeType.Compitition:
                SetRaceLevel();
                break;
        }
    }

    void SetRaceLevel()
    {
        float nCurCheckPoint = m_vctCurItem.z;
        // Difficulty steps with distance: z divided by addRaceDifficultLen, rounded to an int,
        // times the proportion. For example, z 1400 with length 500 rounds 2.8 to 3.
        levelDifficult = Mathf.RoundToInt(nCurCheckPoint / GameInfo.addRaceDifficultLen)
                         * GameInfo.addRaceDifficultProportion;

        // On the last stage the index is clamped and the threshold stays the same, so later passes
        // leave the current set order alone.
        if (nCurCheckPoint > m_fNextLSPLen)
        {
            ++m_nLSPIndex;
            if (m_nLSPIndex >= m_nMaxLevelNum)
            {
                m_nLSPIndex = m_nMaxLevelNum - 1;
            }
            else
            {
                // A new stage starts at a random set within its slice.
                m_nCurLevelFileIndex = Random.Range(0, arrLevelFileNum[m_nLSPIndex]);
            }

            m_fNextLSPLen = GameInfo.scenesLevelLength[m_nLSPIndex];
        }

        // If paveItemTool placed a tool, no level set is paved this time; otherwise the stage's
        // next set follows cyclically. For example, with start 4, 3 files and index 2, the index
        // wraps to 0 and set 4 is paved.
        if (!paveItemTool())
        {
            m_nCurLevelFileIndex = (++m_nCurLevelFileIndex) % arrLevelFileNum[m_nLSPIndex];
            int setIndex = m_nCurLevelFileIndex + arrLevelFileStart[m_nLSPIndex];
            m_vctCurItem.z += MakeByLevelSituatinSet(m_vctCurItem, arrLevelSet, setIndex);
        }
    }

    void PaveWhenGetUnbeat()
    {
        // Waits until the car is within the special length of the cursor, so roughly one stretch
        // at a time is laid ahead.
        if (m_vctCurItem.z - car.position.z >= GameInfo.getUnbeatableEveyTimePaveSpecialSceneLen)
        {
            return;
        }
        float maxLen = 0f;
        // Each of the three lanes from startTranckIndex gets its own random walk from the cursor:
        // a gap of 0 to 5, a static car, then 7 to 10 more. The walk repeats until it passes the
        // cursor plus the special length.
        for (int i = 0; i < 3; i++)
        {
            Vector3 vctStart = m_vctCurItem;
            float curLen = 0f;
            float fStep = 0f;

            while (true)
            {
                if (vctStart.z >= m_vctCurItem.z + GameInfo.getUnbeatableEveyTimePaveSpecialSceneLen)
                {
                    if (curLen > maxLen)
                    {
                        maxLen = curLen;
                    }
                    break;
                }

                fStep = Random.Range(0, 5f);
                curLen += fStep;
                vctStart.z += fStep;
                // isStatic gives these cars speed 0.
                PaveCar(vctStart, i + GameInfo.startTranckIndex, arrPaveCar[Random.Range(0, arrPaveCar.Length)], false, true);

                fStep = Random.Range(7, 10f);
                curLen += fStep;
                vctStart.z += fStep;
            }
        }
        // The cursor moves past the longest lane so the next stretch does not overlap any of them.
        m_vctCurItem.z += maxLen;
    }
    public void PavePassEnoughCheckPointTool()
    {
        Vector3 vctPut = Vector3.zero;
        // Integer Random.Range excludes endTranckIndex itself.
        vctPut.x = GameInfo.getPosWithTrackIndex(Random.Range(GameInfo.startTranckIndex, GameInfo.endTranckIndex));
        vctPut.y = GetItemPaveHigh(GameInfo.GoodsType.Unbeatable);
        // The tool lands 57 to 62 ahead of the player's race z, and the flag is cleared so this
        // runs once per request.
        vctPut.z = MyGame.m_Game.mPlayer.getCarRealRacePosZ() + 52 + Random.Range(5f, 10f);
        PaveStaticItemTool(vctPut, GameInfo.GoodsType.Unbeatable);
        SetIsToPassEnoughCheckPointPaveMeth(false);
    }
    public void SetIsToGetUnbeatPaveMeth(bool status)
    {
        // Entering this mode discards everything paved beyond car+52 and restarts the cursor at
        // car+62, so the unbeatable lanes begin close to the car.
        _isPaveGetUnbeatToolMethod = status;
        if (status)
        {
            ReclaimItemsOverVisibleDistanceAndResetPavePos(10f);
        }
    }
    public void SetIsToPassEnoughCheckPointPaveMeth(bool status)
    {
        _isPavePassEnoughCheckPointMethod = status;
    }

    void ReclaimItemsOverVisibleDistanceAndResetPavePos(float addLen = 0f)
    {
        // Pulls the item cursor back to 52 ahead of the car and returns everything beyond it to
        // the pool, giving back any scrap and diamond quota those objects used; addLen is then
        // added to the cursor.
        m_vctCurItem.z = car.position.z + 52;
        // Entries are collected first because ReclaimObject removes from arrItemsList, which
        // cannot change while it is being enumerated.
        List<GameObject> reclimList = new List<GameObject>();
        foreach (GameObject go in arrItemsList)
        {
            if (go.transform.position.z > m_vctCurItem.z)
            {
                reclimList.Add(go);
            }
        }
        foreach (GameObject go in reclimList)
        {
            MyIteamCarAI mc = go.GetComponent<MyIteamCarAI>();
            if (mc)
            {
                if (mc.GetCarGoodsType() == GameInfo.GoodsType.AI_ScrapCar_Trailer)
                {
                    // A scrap car not yet reached is restored to the quota and forced to be paved
                    // again at the next chance.
                    m_nCurLevelLeavePaveScrapCarCount++;
                    m_isNextTimesPaveScrap = true;
                }

                mc.SetDataWhenHide();
            }

            MyGoodsProperty mgp = go.GetComponent<MyGoodsProperty>();
            if (mgp && mgp.goodsType == GameInfo.GoodsType.Tool_diamond)
            {
                m_nCurLevelLeavePaveDiamondCount++;
            }

            ReclaimObject(go);
        }
        m_vctCurItem.z += addLen;
    }

    void SetFubenLevel()
    {
        // Teach sets take precedence: while teach paving is on, nothing else is paved, even before
        // the next teach threshold is reached.
        if (!MakeTeachLevelSituatinSet())
        {
            if (!paveItemTool())
            {
                m_nCurLevelFileIndex = (++m_nCurLevelFileIndex) % arrLevelSet.Count;
                m_vctCurItem.z += MakeByLevelSituatinSet(m_vctCurItem, arrLevelSet, m_nCurLevelFileIndex);
            }
        }
    }

    bool MakeTeachLevelSituatinSet()
    {
        if (m_isPaveFubenTeach)
        {
            if (m_vctCurItem.z >= m_fFubenTeachNextPaveLen)
            {
                // Teach sets are paved without left-right mirroring and in file order; after the
                // last one, teach paving ends and ordinary sets follow.
                m_vctCurItem.z += MakeByLevelSituatinSet(m_vctCurItem, arrFubenTeachLevelSet, m_nCurFubenTeachPaveIndex, false);
                m_nCurFubenTeachPaveIndex++;
                if (m_nCurFubenTeachPaveIndex >= arrFubenTeachLevelSet.Count)
                {
                    m_isPaveFubenTeach = false;
                }
                else
                {
                    m_fFubenTeachNextPaveLen = arrFubenTeachLevelSet[m_nCurFubenTeachPaveIndex].lscModel.levelStep;
                }
            }
            return true;
        }
        return false;
    }

    public void CheckIsTeachLevelOver()
    {
        // Counts passed teach sets. Once all are counted, the global teach flag is cleared, which
        // stops the extra spacing in SetLevelSpace and lets CheckActiveCarOnTrack insert fill
        // cars.
        m_nCurPassFubenTeachNumber++;
        if (m_nCurPassFubenTeachNumber >= arrFubenTeachLevelSet.Count)
        {
            GameInfo.IsTeachLevelCurFuben = false;
        }
    }

    bool paveItemTool()
    {
        // Returns true only when a single tool was placed, which makes callers skip their level
        // set this time.
        if (m_nCurLevelLeavePaveScrapCarCount > 0
            && (m_vctCurItem.z > m_curPaveScrapLen || m_isNextTimesPaveScrap))
        {
            // A scrap car is paved on half of the chances, but the quota is spent either way.
            if (Random.Range(0, 100) < 50)
            {
                PaveScrap();
            }

            m_nCurLevelLeavePaveScrapCarCount--;

            // A forced retry keeps the distance threshold, while a regular attempt moves it 1.5 to
            // 2 scrap distances further.
            if (m_isNextTimesPaveScrap)
            {
                m_isNextTimesPaveScrap = false;
            }
            else
            {
                m_curPaveScrapLen += GameInfo.paveScrapCarDistance * Random.Range(1.5f, 2f);
            }
            // Returns false so a level set is still paved after the scrap attempt.
            return false;
        }

        if (m_vctCurItem.z < m_curPaveItemLen)
        {
            return false;
        }

        int nIndex = GameInfo.GetRandomNumByProportion(GameInfo.arrPaveItemList, GameInfo.paveItemProportion);
        // Lane -1, 0 or 1, turned into x by multiplying by trackWidth.
        int track = Random.Range(0, 3) - 1;
        GameInfo.GoodsType toolType = GameInfo.arrPaveItemList[nIndex];

        // Leaves a gap of 5 to 10 before the tool and 10 after it.
        m_vctCurItem.z += Random.Range(5f, 10f);
        Vector3 vct = m_vctCurItem;
        vct.x = track * GameInfo.trackWidth;
        vct.y = GetItemPaveHigh(toolType);

        GameObject go = MyReusableGObjManager.SpawnObj(toolType, vct, Quaternion.identity);

        // Any MoveFowardObj on the pooled tool is disabled here; PaveExplosionItem is the path
        // that enables it.
        MoveFowardObj mf = go.GetComponent<MoveFowardObj>();
        if (mf)
        {
            mf.enabled = false;
        }
        go.SetActive(true);
        arrItemsList.Add(go);
        m_vctCurItem.z += 10;
        m_curPaveItemLen += GameInfo.paveItemsDistance;
        return true;
    }

    void PaveScrap()
    {
        // Puts a scrap trailer 15 to 25 ahead of the item cursor on track index 0 at speed 3, then
        // moves the cursor 20 past it; PaveCar replaces x, and y stays 0.
        float step = 0f;
        Vector3 vctPut = Vector3.zero;
        step = Random.Range(15f, 25f);
        vctPut.z = m_vctCurItem.z + step;
        PaveCar(vctPut, 0, GameInfo.GoodsType.AI_ScrapCar_Trailer, false);
        m_vctCurItem.z += step + 20;
    }

    void PaveStaticItemTool(Vector3 vctPut, GameInfo.GoodsType toolType)
    {
        // Places a tool at an exact position with MoveFowardObj disabled and tracks it for
        // reclaiming.
        GameObject go = MyReusableGObjManager.SpawnObj(toolType, vctPut, Quaternion.identity);
        MoveFowardObj mf = go.GetComponent<MoveFowardObj>();
        if (mf)
        {
            mf.enabled = false;
        }
        go.SetActive(true);
        arrItemsList.Add(go);
    }

    GameInfo.GoodsType GetRandomGoodsTypeFromArray(GameInfo.GoodsType[] arrGoods)
    {
        // An empty array yields GoodsType.None.
        if (arrGoods.Length > 0)
        {
            return arrGoods[Random.Range(0, arrGoods.Length)];
        }
        return GameInfo.GoodsType.None;
    }

    GameInfo.GoodsType GetPaveGoodsTypeByLevelModelSetType(GameInfo.GoodsType initialType)
    {
        // Placeholder types from level sets become concrete pool types. Car placeholders pick
        // randomly from the matching array, gold placeholders all become MyGold, and any other
        // type passes through unchanged.
        switch (initialType)
        {
            case GameInfo.GoodsType.TypePave_AICar_green:
                return GetRandomGoodsTypeFromArray(_arrGreenLevelCarType);
            case GameInfo.GoodsType.TypePave_AICar_big_green:
                return GetRandomGoodsTypeFromArray(_arrBigGreenLevelCarType);
            case GameInfo.GoodsType.TypePave_AICar_small_green:
                return GetRandomGoodsTypeFromArray(_arrSmallGreenLevelCarType);
            case GameInfo.GoodsType.TypePave_AICar_red:
                return GetRandomGoodsTypeFromArray(_arrRedLevelCarType);
            case GameInfo.GoodsType.TypePave_AICar_big_red:
                return GetRandomGoodsTypeFromArray(_arrBigRedLevelCarType);
            case GameInfo.GoodsType.TypePave_AICar_small_red:
                return GetRandomGoodsTypeFromArray(_arrSmallRedLevelCarType);
            case GameInfo.GoodsType.TypePave_AICar_turnTrack:
                return GetRandomGoodsTypeFromArray(_arrTurnTrackCarType);
            case GameInfo.GoodsType.TypePave_AICar_turnTrackNear:
                return GameInfo.GoodsType.TurnTrackNear_car;
            case GameInfo.GoodsType.TypePave_AICar_throwGoods:
                return GameInfo.GoodsType.Throw_van;
            case GameInfo.GoodsType.TypePave_AICar_jump:
                return GameInfo.GoodsType.AI_car_jumptrack;
            case GameInfo.GoodsType.TypePave_Tool_more_gold:
                return GameInfo.GoodsType.MyGold;
            case GameInfo.GoodsType.TypePave_Tool_little_gold:
                return GameInfo.GoodsType.MyGold;
            case GameInfo.GoodsType.TypePave_Tool_more_onAir_gold:
                return GameInfo.GoodsType.MyGold;
            case GameInfo.GoodsType.TypePave_Tool_little_onAir_gold:
                return GameInfo.GoodsType.MyGold;
            case GameInfo.GoodsType.Tool_diamond:
            case GameInfo.GoodsType.Tool_onAir_diamond:
            case GameInfo.GoodsType.Tool_onTrackCentrl_diamond:
                // All three diamond kinds become a plain Tool_diamond while the quota lasts, and
                // their height and x adjustments still follow the original entry type. After the
                // quota is spent, a random tool from _arrCanReplaceDiamondType is used instead.
                if (m_nCurLevelLeavePaveDiamondCount > 0)
                {
                    m_nCurLevelLeavePaveDiamondCount--;
                    return GameInfo.GoodsType.Tool_diamond;
                }
                return GetRandomGoodsTypeFromArray(_arrCanReplaceDiamondType);
            default:
                return initialType;
        }
    }

    int GetPaveGoodsNumberByLevelModelSet(int initialNumber, GameInfo.GoodsType type)
    {
        // More-gold placeholders always place 5 coins and little-gold placeholders 3, whatever
        // byNumber says.
        if (type == GameInfo.GoodsType.TypePave_Tool_more_gold ||
            type == GameInfo.GoodsType.TypePave_Tool_more_onAir_gold)
        {
            return 5;
        }
        if (type == GameInfo.GoodsType.TypePave_Tool_little_gold
            || type == GameInfo.GoodsType.TypePave_Tool_little_onAir_gold)
        {
            return 3;
        }
        return initialNumber;
    }
    Vector3 GetPaveGooodsStepByLevelModelSet(Vector3 initialStep, GameInfo.GoodsType type)
    {
        // Gold rows are spaced 2 apart along z; for example, 5 coins sit at offsets 0, 2, 4, 6 and
        // 8.
        switch (type)
        {
            case GameInfo.GoodsType.TypePave_Tool_more_gold:
            case GameInfo.GoodsType.TypePave_Tool_little_gold:
            case GameInfo.GoodsType.TypePave_Tool_more_onAir_gold:
            case GameInfo.GoodsType.TypePave_Tool_little_onAir_gold:
                return new Vector3(0, 0, 2);
        }
        return initialStep;
    }
    float GetPaveGooodsHighByLevelModelSet(float putHight, GameInfo.GoodsType type)
    {
        // On-air gold sits 2 above the flight height offset and on-air diamonds 1.5 above it;
        // other entries keep the layout height.
        if (type == GameInfo.GoodsType.TypePave_Tool_more_onAir_gold ||
            type == GameInfo.GoodsType.TypePave_Tool_little_onAir_gold)
        {
            return 2f + GameInfo.addHighWhenStartFly;
        }
        if (type == GameInfo.GoodsType.Tool_onAir_diamond)
        {
            return 1.5f + GameInfo.addHighWhenStartFly;
        }
        return putHight;
    }
    float GetPaveGooodsCentrlByLevelModelSet(float putCentrl, GameInfo.GoodsType type)
    {
        // Centre diamonds halve x after any mirroring; for example, 3 becomes 1.5.
        if (type == GameInfo.GoodsType.Tool_onTrackCentrl_diamond)
        {
            return putCentrl / 2f;
        }
        return putCentrl;
    }

    float MakeByLevelSituatinSet(Vector3 vctPos, List<LevelSituationProperty> allLevelSituationModel, int levelIndex, bool isRoadomLR = true)
    {
        // Spawns every entry of one layout relative to vctPos and returns the layout's levelLen,
        // which callers add to the item cursor.
        float levelLen = allLevelSituationModel[levelIndex].lscModel.levelLen;
        // The mirror decision is made once per set, so the whole layout flips together, and only
        // when isRoadomLR is true.
        bool isRoadom = (Random.Range(0, 100) < 50) ? true : false;
        foreach (LevelSituationModel m in allLevelSituationModel[levelIndex].lscModel.levelSituationModel)
        {
            Vector3 vctPut = AnalyzeModelInfo.StrToVector(m.sPutPos);
            Vector3 vctRoate = AnalyzeModelInfo.StrToVector(m.sPutRoate);
            Vector3 vctStep = AnalyzeModelInfo.StrToVector(m.sPutStep);

            if (isRoadomLR)
            {
                if (isRoadom)
                {
                    vctPut.x *= -1;
                }
            }

            // Type, count, step, height and x are all resolved from the original entry type
            // m.type.
            GameInfo.GoodsType goodsType = GetPaveGoodsTypeByLevelModelSetType(m.type);
            int num = GetPaveGoodsNumberByLevelModelSet(m.byNumber, m.type);
            vctStep = GetPaveGooodsStepByLevelModelSet(vctStep, m.type);
            vctPut.y = GetPaveGooodsHighByLevelModelSet(vctPut.y, m.type);
            vctPut.x = GetPaveGooodsCentrlByLevelModelSet(vctPut.x, m.type);

            // Each copy is placed at the running position, then the step is added; for example, a
            // step of (0,0,2) starting from z 10 gives 10, 12 and 14.
            for (int i = 0; i < num; ++i)
            {
                GameObject putObject = MyReusableGObjManager.SpawnObj(goodsType, vctPut + vctPos, Quaternion.Euler(vctRoate));
                // The object is kept inactive while its position and components are set, and
                // activated afterwards.
                putObject.SetActive(false);
                switch (putObject.tag)
                {
                    case "MyItems":
                        // Items get their pave height added on top of the layout height and start
                        // out Invisible.
                        putObject.transform.localPosition = vctPut + vctPos + Vector3.up * GetItemPaveHigh(goodsType);
                        MyItemProperty mic = putObject.GetComponent<MyItemProperty>();
                        mic.status = (int)MyItemProperty.MyItemsStatus.Invisible;
                        MoveFowardObj mf = putObject.GetComponent<MoveFowardObj>();
                        if (mf)
                        {
                            mf.enabled = false;
                        }
                        arrItemsList.Add(putObject);
                        break;
                    case "Obstacle":
                        float tHigh = GetItemPaveHigh(goodsType);
                        if (goodsType == GameInfo.GoodsType.JumpBorad)
                        {
                            // Jump boards get their scale reset to one.
                            putObject.transform.localScale = Vector3.one;
                        }
                        putObject.transform.localPosition = vctPut + vctPos + new Vector3(0, tHigh, 0);
                        arrItemsList.Add(putObject);

                        // Obstacles are tracked both for reclaiming and for the nearest-object
                        // check that drives fill cars.
                        arrTraceItemCarActive.Add(putObject);
                        break;
                    case "AICar":
                        putObject.transform.localPosition = vctPut + vctPos;
                        MyIteamCarAI aic = putObject.GetComponent<MyIteamCarAI>();
                        // trackPoxX records the spawned world x as the car's lane.
                        aic.trackPoxX = putObject.transform.position.x;

                        aic.Speed = 3;
                        putObject.transform.localRotation = Quaternion.Euler(vctRoate);

                        aic.InitData();
                        aic.SetAdditionProportion(levelDifficult);

                        // The body colour comes from the type's slice of arrAiCaiBodyColor, and
                        // the tip material from the car's danger level.
                        int colorIndex = GetAICarBodyMatIndexByType(aic.GetCarGoodsType());
                        aic.SetCarMaterial(arrAiCaiBodyColor[colorIndex],
                            arrAICarDangeTipMaterial[(int)aic.GetDangeLevel()]);

                        arrTraceItemCarActive.Add(putObject);
                        arrItemsList.Add(putObject);
                        break;
                }
                // Objects with any other tag are still activated but are not added to any list, so
                // this class never reclaims them.
                putObject.SetActive(true);
                vctPut += vctStep;
            }
        }
        return levelLen;
    }

    void FuncPaveItem()
    {
        // The checkpoint tool request is handled first, then unbeatable mode, and only then the
        // normal paving.
        if (_isPavePassEnoughCheckPointMethod)
        {
            PavePassEnoughCheckPointTool();
            return;
        }
        if (_isPaveGetUnbeatToolMethod)
        {
            PaveWhenGetUnbeat();
            return;
        }
        // Paves only while the item cursor is within m_fItemPaveDensity of the car; for example,
        // with the car at 100 and the cursor at 190, paving waits until the car passes 108.
        if (m_vctCurItem.z - car.position.z > m_fItemPaveDensity)
        {
            return;
        }

        SetLevel();
        SetLevelSpace();

    }

    void SetLevelSpace()
    {
        // During the teach level, each set is followed by an extra gap of 3.
        if (GameInfo.IsTeachLevelCurFuben)
        {
            m_vctCurItem.z += 3f;
        }
    }

    public float GetItemPaveHigh(GameInfo.GoodsType toolType)
    {
        // Vertical offset for each tool or car type; types not listed sit at 0.
        switch (toolType)
        {
            case GameInfo.GoodsType.goldBar:
                return 0.17f;
            case GameInfo.GoodsType.bulletBox:
                return 0f;
            case GameInfo.GoodsType.giftBox:
                return 0.6f;
            case GameInfo.GoodsType.healBox:
                return 0.6f;
            case GameInfo.GoodsType.Magnet:
                return 0.5f;
            case GameInfo.GoodsType.MyHighSpeedItem:
                return 0.3f;
            case GameInfo.GoodsType.Unbeatable:
                return 0.56f;
            case GameInfo.GoodsType.Tool_diamond:
                return 0.55f;
            case GameInfo.GoodsType.car:
                return 0.33f;
            case GameInfo.GoodsType.bus:
                return 0.5f;
            case GameInfo.GoodsType.truck:
                return 0.53f;
            case GameInfo.GoodsType.van:
                return 0.34f;
            case GameInfo.GoodsType.box_Equipment:
                return 0.5f;
            case GameInfo.GoodsType.giftbox_Equipment:
                return 0.6f;
            case GameInfo.GoodsType.pumpkin_Errand:
                return 0.5f;
            case GameInfo.GoodsType.watermelon_Errand:
                return 0.5f;
            case GameInfo.GoodsType.MyGold:
                return 0.25f;
            case GameInfo.GoodsType.Speed_line:
                return 0.25f;
        }
        return 0f;
    }

    void ViewRoadAndAddStep(GameObject obj, ref Vector3 vctPos)
    {
        // Places one road at vctPos and advances vctPos by its laid length. Asking for the road
        // that was just placed places nothing and leaves vctPos unchanged.
        if (obj.name == m_sLastPaveRoadName)
            return;

        if (!obj.GetComponent(typeof(RoadProperty)))
            return;

        RoadProperty rp = obj.GetComponent(
            typeof(RoadProperty)) as RoadProperty;
        float tLen = 0;
        // A road with linkRoadForward is preceded by that road, looked up by name among terrain
        // roads and placed first by recursion, unless it was the road placed last.
        if (rp.linkRoadForward.Length > 0 && rp.linkRoadForward != m_sLastPaveRoadName)
        {
            foreach (GameObject go in m_arrRoadObject)
            {
                if (go.name == rp.linkRoadForward)
                {
                    ViewRoadAndAddStep(go, ref vctPos);
                    break;
                }
            }
        }
        foreach (RoadContainsModel rm in rp.rcModel.itemRoadContains)
        {
            // Picks a count between minNum and maxNum inclusive, since integer Random.Range
            // excludes its upper bound.
            int num = Random.Range(rm.minNum, rm.maxNum + 1);
            for (int i = 0; i < num; ++i)
            {
                foreach (Transform t in obj.transform)
                {
                    // Copy i is activated at the running offset, and each copy adds stepLen; for
                    // example, stepLen 10 with 3 copies gives offsets 0, 10 and 20 and a length of
                    // 30.
                    if (t.name == rm.perfabName + "_" + i.ToString())
                    {
                        t.localPosition = new Vector3(0, 0, tLen);
                        t.gameObject.SetActive(true);
                    }
                }

                tLen += MyFunc.StrToFloat(rm.stepLen);
            }
        }
        // rp.len is what HideRoadByDis uses to find the road's end.
        rp.len = tLen;
        obj.transform.position = vctPos;
        obj.SetActive(true);
        rp.OpenController();
        m_sLastPaveRoadName = obj.name;
        vctPos.z += tLen;

        // Queues the road named by linkRoadBehind so FuncMakeRoad places it next.
        m_sLinkNextRoadName = rp.linkRoadBehind;
    }

    void HideRoadByDis()
    {
        float carZ = car.position.z;

        foreach (GameObject go in m_arrRoadObject)
        {
            if (!go.activeSelf)
                continue;
            RoadProperty rp = go.GetComponent(
                typeof(RoadProperty)) as RoadProperty;
            // For example, a road at z 200 with length 60 is hidden once the car passes 270 when
            // HideFar is 10. Its children are deactivated too, so the next placement activates
            // only the copies it picks.
            if (carZ - go.transform.position.z - rp.len > HideFar)
            {
                rp.CloseController();
                go.SetActive(false);
                foreach (Transform t in go.transform)
                {
                    t.gameObject.SetActive(false);
                }
            }
        }
        // The tunnel is hidden by the same rule but without CloseController; it must have been
        // loaded by GetRoadPrefabINDir.
        if (m_roadLinkTunnelObj.activeSelf)
        {
            RoadProperty rp = m_roadLinkTunnelObj.GetComponent(
                typeof(RoadProperty)) as RoadProperty;
            if (carZ - m_roadLinkTunnelObj.transform.position.z - rp.len > HideFar)
            {
                m_roadLinkTunnelObj.SetActive(false);
                foreach (Transform t in m_roadLinkTunnelObj.transform)
                {
                    t.gameObject.SetActive(false);
                }
            }
        }

        List<GameObject> hideList = new List<GameObject>();
        foreach (GameObject go in arrItemsList)
        {
            // Inactive entries are reclaimed straight away.
            if (!go.activeSelf)
                hideList.Add(go);
            else
            {
                MyGoodsProperty mgp = go.GetComponent<MyGoodsProperty>();
                // Active items are reclaimed once the car is more than 5 plus half their collider
                // depth past them, so each tracked item needs MyGoodsProperty.
                if (carZ - go.transform.position.z > 5 + mgp.GetColliderSize().z / 2)
                {
                    MyIteamCarAI mif = go.GetComponent<MyIteamCarAI>();
                    if (mif)
                    {
                        mif.SetDataWhenHide();
                    }
                    hideList.Add(go);
                }
            }
        }
        // Reclaiming happens after the scan because ReclaimObject removes entries from
        // arrItemsList.
        foreach (GameObject go in hideList)
        {
            ReclaimObject(go);
        }
    }

    void FuncMakeRoad()
    {
        if (m_nTotalNum <= 0)
        {
            return;
        }

        // Places one road per call (plus any forward-linked road), and only while the road cursor
        // is within cameraFar of the car.
        if (m_vctCurRoad.z - car.position.z > cameraFar)
        {
            return;
        }

        // A queued behind-link road is placed before terrain cycling continues.
        if (m_sLinkNextRoadName.Length > 0)
        {
            foreach (GameObject go in m_arrRoadObject)
            {
                if (go.name == m_sLinkNextRoadName)
                {
                    m_sLinkNextRoadName = string.Empty;
                    ViewRoadAndAddStep(go, ref m_vctCurRoad);
                    break;
                }
            }
        }
        else
        {
            // The counter counts calls: with 3 roads in the terrain, the calls counted 1 to 3
            // place roads, and the 4th places the tunnel and resets the counter to 0.
            m_nCurTerrainHadPaveRoadNumber++;
            if (m_nCurTerrainHadPaveRoadNumber > m_arrEveryTerrainRoadNumber[m_nCurPaveTerrainIndex])
            {
                PaveLinkTerrainRoad();
            }
            else
            {
                ViewRoadAndAddStep(m_arrRoadObject[m_nCurPaveRoadIndex], ref m_vctCurRoad);
                RandomSetCurrentTerrainPaveRoadIndex();
            }
        }


    }

    void RandomSetCurrentTerrainStartPaveRoadIndex()
    {
        // Moves to the next terrain in order and wraps; for example, with 3 terrains, index 2
        // becomes 0.
        m_nCurPaveTerrainIndex = (++m_nCurPaveTerrainIndex) % m_nTotallTerrainTypeNumber;
        m_nCurPaveRoadIndex = m_arrEveryTerrainStartIndex[m_nCurPaveTerrainIndex];
    }

    void RandomSetCurrentTerrainPaveRoadIndex()
    {
        // Moves to the next road within the terrain's slice and wraps; for example, with start 4
        // and 3 roads, index 6 becomes 4.
        int curTerrainLen = m_nCurPaveRoadIndex + 1 - m_arrEveryTerrainStartIndex[m_nCurPaveTerrainIndex];
        m_nCurPaveRoadIndex = curTerrainLen % m_arrEveryTerrainRoadNumber[m_nCurPaveTerrainIndex]
                              + m_arrEveryTerrainStartIndex[m_nCurPaveTerrainIndex];
    }

    void PaveLinkTerrainRoad()
    {
        // Resets the per-terrain counter, places the tunnel, then switches the terrain.
        m_nCurTerrainHadPaveRoadNumber = 0;
        ViewRoadAndAddStep(m_roadLinkTunnelObj, ref m_vctCurRoad);
        RandomSetCurrentTerrainStartPaveRoadIndex();
    }

    bool IsLinkRoad(string name)
    {
        // True when the name contains "_tunnel".
        if (name.Contains("_tunnel"))
        {
            return true;
        }
        return false;
    }

    public void PaveExplosionItem(Vector3 vct, GameInfo.GoodsType goodsType)
    {
        Vector3 vctStart = vct;
        // x is snapped to the centre of the lane that contains vct.x.
        vctStart.x = GameInfo.getPosWithTrackIndex(GameInfo.getTrackIndexFromPos(vct.x));
        vctStart.y += GetItemPaveHigh(goodsType);
        GameObject go = MyReusableGObjManager.SpawnObj(goodsType, vctStart, Quaternion.identity);
        GoodsMove gm = go.GetComponent<GoodsMove>();
        if (gm)
        {
            gm.duration = 1.0f;
            // Launch speed is the player's current speed plus 10, with a minimum of 20; for
            // example, 5 gives 20 and 30 gives 40.
            float curSpeed = MyGame.m_Game.mPlayer.getCarCurSpeed() + 10;
            if (curSpeed < 20)
            {
                curSpeed = 20;
            }
            gm.speed = curSpeed;
            gm.high = 2.0f;
            gm.minHigh = GetItemPaveHigh(goodsType);
            gm.vctStart = vctStart;
            gm.InitValue();
            gm.enabled = true;
        }
        MyItemProperty mp = go.GetComponent<MyItemProperty>();
        mp.status = (int)MyItemProperty.MyItemsStatus.Invisible;
        go.SetActive(true);

        MoveFowardObj mf = go.GetComponent<MoveFowardObj>();
        // The item is then pulled toward the player at 1.5 times the top speed; the component is
        // added if the pooled object lacks one.
        if (!mf)
        {
            mf = go.AddComponent<MoveFowardObj>();
        }
        float gSpeed = MyGame.m_Game.mPlayer.getCarTopSpeed() * 1.5f;
        mf.towardObj = MyGame.m_Game.mPlayer.gameObject.transform;
        mf.enabled = true;
        mf.speed = gSpeed;

        arrItemsList.Add(go);
    }

    void CheckCarRunStatus()
    {
        // While teach sets are being paved, car activation and fill cars are skipped, but the UI
        // map still updates every frame.
        if (!m_isPaveFubenTeach)
        {
            CheckCarActiveStatus();
            CheckActiveCarOnTrack();
        }
        MyGame.m_Game.mScene.UpdateCarRunStatusWithUIMap();
    }

    void CheckCarActiveStatus()
    {
        foreach (GameObject go in arrItemsList)
        {
            if (go.tag == "AICar")
            {
                MyIteamCarAI aic = go.GetComponent<MyIteamCarAI>();
                // Every tracked AI car that is within its type's activation distance ahead, or
                // anywhere behind, gets SetCarActive each frame.
                if (go.transform.position.z < car.position.z + GetCarSetActiveLength(aic.m_carAitype))
                {
                    aic.SetCarActive();
                }
            }
        }
    }

    float GetCarSetActiveLength(MyIteamCarAI.CarAIType type)
    {
        // Activation distance ahead of the car: 60 for normal cars and by default, 25 for goods
        // throwers, 40 for both turn types.
        switch (type)
        {
            case MyIteamCarAI.CarAIType.Normal:
                return 60;
            case MyIteamCarAI.CarAIType.TrowGoods:
                return 25;
            case MyIteamCarAI.CarAIType.TurnTrace:
                return 40;
            case MyIteamCarAI.CarAIType.TurnTrace_near:
                return 40;
            default:
                return 60;
        }
    }

    void CheckActiveCarOnTrack()
    {
        // No fill cars in the first race stage, before startPaveStep, while the teach level runs,
        // or in unbeatable mode.
        if (m_nLSPIndex < 1 && GameInfo.curGameModeType != GameInfo.GameModeType.Fuben)
        {
            return;
        }
        if (car.position.z < startPaveStep)
        {
            return;
        }
        if (GameInfo.IsTeachLevelCurFuben)
        {
            return;
        }
        if (_isPaveGetUnbeatToolMethod)
        {
            return;
        }

        List<GameObject> activeList = new List<GameObject>();
        float nMinOnTrackCarDis = float.PositiveInfinity;
        foreach (GameObject go in arrTraceItemCarActive)
        {
            if (!go.activeSelf)
            {
                activeList.Add(go);
                continue;
            }
            // The nearest value is the smallest z of any active traced object, including ones
            // still behind the car; if none is active it stays infinite and a fill always follows.
            float curCarDis = go.transform.position.z;
            if (curCarDis < nMinOnTrackCarDis)
            {
                nMinOnTrackCarDis = curCarDis;
            }
        }
        foreach (GameObject go in activeList)
        {
            arrTraceItemCarActive.Remove(go);
        }
        // If the nearest traced object is more than 52 ahead, everything beyond car+52 is
        // reclaimed, the cursor is set to car+57, and one or two cars are placed 42 to 52 ahead.
        if (nMinOnTrackCarDis - car.position.z > m_fMinFillAiCarStep)
        {
            ReclaimItemsOverVisibleDistanceAndResetPavePos(5);
            int trackNum = 3;
            int track = Random.Range(0, trackNum);
            int carTypeIndex = Random.Range(0, arrPaveCar.Length);

            // Random.Range(0, 2) + 1 gives 1 or 2 cars.
            int randomNum = Random.Range(0, trackNum - 1) + 1;
            for (int i = 0; i < randomNum; ++i)
            {
                Vector3 vctStart = car.position;
                vctStart.y = 0;
                vctStart.z += (52 - 10 + Random.Range(0f, 10f));
                // track - 1 turns the lane into -1, 0 or 1; isFill allows a reversed car.
                PaveCar(vctStart, track - 1, arrPaveCar[carTypeIndex], true);
                // Adding 1 to length-1 before the modulo guarantees each next car differs from the
                // previous one in both type and lane.
                carTypeIndex = (carTypeIndex + Random.Range(1, arrPaveCar.Length)) % arrPaveCar.Length;
                track = (track + Random.Range(1, trackNum)) % trackNum;
            }

        }
    }

    public void PaveCar(Vector3 vctStart, int trackIndex, GameInfo.GoodsType carType, bool isFill, bool isStatic = false)
    {

        Vector3 vct = vctStart;
        vct.x = GameInfo.getPosWithTrackIndex(trackIndex);

        Quaternion qua = Quaternion.identity;
        if (isFill)
        {
            // Fill cars face backwards when the roll is 91 to 99, which is 9 rolls out of 100.
            if (Random.Range(0, 100) > 90)
            {
                qua = Quaternion.Euler(new Vector3(0, 180, 0));
            }
        }

        GameObject go = MyReusableGObjManager.SpawnObj(carType, vct, qua);

        MyIteamCarAI aic = go.GetComponent<MyIteamCarAI>();
        if (isStatic)
        {
            // Static cars stand at speed 0; all others move at 3.
            aic.Speed = 0;
        }
        else
        {
            aic.Speed = 3;
        }
        aic.InitData();
        aic.SetAdditionProportion(levelDifficult);
        int colorIndex = GetAICarBodyMatIndexByType(aic.GetCarGoodsType());
        aic.SetCarMaterial(arrAiCaiBodyColor[colorIndex],
            arrAICarDangeTipMaterial[(int)aic.GetDangeLevel()]);

        // The car is tracked both for fill checks and for reclaiming.
        arrTraceItemCarActive.Add(go);
        arrItemsList.Add(go);
    }

    //用来配置AI 车的颜色 
    int GetAICarBodyMatIndexByType(GameInfo.GoodsType type)
    {
        // Each car type draws from its own slice of arrAiCaiBodyColor: vans 0 to 2, cars 3 to 7,
        // buses 8 to 10, trucks 11 to 13. Turn-track variants share the van and car slices, and
        // every other type uses 0.
        switch (type)
        {
            case GameInfo.GoodsType.AI_van:
                return Random.Range(0, 3);
            case GameInfo.GoodsType.AI_car:
                return 3 + Random.Range(0, 5);
            case GameInfo.GoodsType.AI_bus:
                return 8 + Random.Range(0, 3);
            case GameInfo.GoodsType.AI_truck:
                return 11 + Random.Range(0, 3);
            case GameInfo.GoodsType.TurnTrack_van:
                return Random.Range(0, 3);
            case GameInfo.GoodsType.TurnTrack_car:
                return 3 + Random.Range(0, 5);
        }
        return 0;
    }

    public void ReclaimObject(GameObject target)
    {
        // Every object passed in needs MyGoodsProperty, whose goodsType selects the pool. The
        // object is dropped from arrItemsList but not from arrTraceItemCarActive.
        MyGoodsProperty mg = target.GetComponent<MyGoodsProperty>();
        MyReusableGObjManager.UnspawnObj(mg.goodsType, target);
        arrItemsList.Remove(target);
    }
}
