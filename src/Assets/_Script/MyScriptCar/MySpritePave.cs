/*
 * Builds the road ahead of the player car as it drives. Each frame, once the next paving position
 * comes within 52 units in front of the player, a new group is laid there: either one item tool,
 * or AI cars with optional coins, all spawned through MyReusableGObjManager. Cars are spawned
 * ahead but only woken through SetCarActive when they come within 52 units, and each of the three
 * tracks holds one pending car for this. As groups are laid, the paving step shrinks, difficulty
 * rises and the car-type weights shift toward later entries. Every spawned object goes into one
 * list and is handed back to the pool once it falls 5 units behind the player.
 */
using UnityEngine;
using System.Collections.Generic;


using GoodsType = GameInfo.GoodsType;

public class MySpritePave : MonoBehaviour
{

    /// <summary>
    /// Resources folder loaded in Awake; every Material found there becomes one entry of
    /// arrAICarDangeTipMaterial, and each entry is picked by a car's danger level.
    /// </summary>
    private const string aiCarDangeTipMaterialPath = "Environment/Items/AICarMaterial/CarDangeTip";

    public Transform playerCar;         //玩家（主角）。

    /// <summary>
    /// Body colours are chosen per AI car through GetAICarBodyMatIndexByType, which returns indexes
    /// up to 13, so this array needs at least 14 entries.
    /// </summary>
    public Color[] arrAiCaiBodyColor;

    /// <summary>
    /// Kept in spawn order; ReclaimUnvisibleGameObject only inspects the head, so how fast objects
    /// are recycled depends on earlier entries passing the player first.
    /// </summary>
    private List<Transform> allSpriteInRoad = new List<Transform>();            //保存全部物体，用于回收。
    private Transform[] eachOfTrackUnvisibleItem = new Transform[3];            //保存当前路线的（上方）前面，刚创建出来的车子，还没有被显示的物体。一旦距离玩家车子距离小于定值便可激活。
    private Transform[] eachOfTrackFrontItem = new Transform[3];                //保存当前路线的（上方）前面的最先显示出来的物体，用于决定生成多少障碍物。

    /// <summary>
    /// Rises by 0.01 per car group and is clamped to 0..1, so it reaches 1 after 100 car groups;
    /// each new car receives it through SetAdditionProportion.
    /// </summary>
    private float _curRaceDifficult;                    //当前难度

    /// <summary>
    /// Index of the entry that currently gives up weight in _curCarPaveProportionList; it only
    /// moves forward, one step each time an entry is brought down to _minCarPaveProportion.
    /// </summary>
    private int _curChangeCarPaveProportionIndex;       //当前更换成铺出的汽车类型比例的增加数值的数组中的位置。
    private float[] _curCarPaveProportionList;          //铺出的汽车类型的比例。

    private float _curPaveItemToolPosition;          //当前距离生成的道具的距离。

    /// <summary>
    /// Starts 67 units out; each group moves it forward by _curPaveFactor, plus any extra gap that
    /// the group's cars or item add.
    /// </summary>
    private float _curPavePosition = 67f;                     //当前铺地面的位置。
    /// <summary>
    /// Shrinks by 0.1 per group down to 15, so from about the 200th group on, groups are laid at
    /// the tightest spacing.
    /// </summary>
    private float _curPaveFactor = 35f;                          //当前铺地面距离的倍数（汽车间距倍数）。
    /// <summary>
    /// Used as the player speed when the gaps around AI cars are worked out; same-direction car
    /// speeds must stay below it for the gap to come out positive.
    /// </summary>
    private float _curCarTopSpeed = 20f;                //当前玩家最大速度。

    private float _minCarPaveProportion = 15f;                //铺出的汽车比例的最小值。
    private float _reduceCarPaveProportion = 5f;           //每次更改汽车比例值的赋值。

    private List<Material> arrAICarDangeTipMaterial = new List<Material>();            //前后标识材质。 0-5。


    //初始化看到的所有物体。
    void Awake()
    {
        // Loaded in Awake so the materials are in place before Start and before the first Update
        // spawns cars that index them.
        LoadAiCaiMaterialList();
    }

    // Use this for initialization
    void Start()
    {
        // Resets the paving distances and copies the proportion table before the first Update
        // paves anything.
        InitPaveDate();
    }

    // Update is called once per frame
    void Update()
    {
        // Paving runs before recycling in each frame; newly spawned objects sit far ahead, so the
        // recycling scan leaves them in place.
        PaveSpriteGameObject();   //铺地面元素， 汽车、道具。
        ReclaimUnvisibleGameObject();
    }





    //初始化数据
    private void InitPaveDate()
    {
        _curPavePosition = 67f;
        _curPaveFactor = 35f;
        _curCarTopSpeed = 20f;   //统一用速度。
        // A separate array is filled so that UpdatePaveCarProportion can shift weights without
        // touching the GameInfo table.
        _curCarPaveProportionList = new float[GameInfo.paveAICarProportion.Length];

        // The first item tool is due one paveItemsDistance out; each item laid pushes the next one
        // on by the same step.
        _curPaveItemToolPosition = GameInfo.paveItemsDistance;

        for (int i = 0; i < GameInfo.paveAICarProportion.Length; i++)
        {
            _curCarPaveProportionList[i] = GameInfo.paveAICarProportion[i];
        }
    }

    /// <summary>
    /// 载入 AiCai 的材质。
    /// </summary>
    private void LoadAiCaiMaterialList()
    {
        // Loads every Material under the folder; the order of the returned list decides which
        // material each danger level gets.
        Object[] arrObj = Resources.LoadAll(aiCarDangeTipMaterialPath, typeof(Material));
        foreach (Material obj in arrObj)
        {
            arrAICarDangeTipMaterial.Add(obj);
        }
    }

    //铺地面的物体，完成场景搭建。
    private void PaveSpriteGameObject()
    {
        CheckIfSpriteOnVisible();

        // 52 is the look-ahead: a new group is laid once its position is no more than 52 units in
        // front of the player car. At most one group is laid per frame.
        if (_curPavePosition - 52f <= playerCar.position.z)
        {
            PaveNextGroupSprite();
        }
    }

    //检查 当前生成的物体是否激活显示，当前物体的位置小于一定范围则激活。
    private void CheckIfSpriteOnVisible()
    {
        // Tracks are indexed 0 to 2 here, before GameInfo.startTranckIndex is added.
        for (int i = 0; i < 3; i++)
        {
            if (eachOfTrackUnvisibleItem[i] != null)
            {
                // A pending car is woken once it is within the same 52-unit range used for paving;
                // it then becomes the track's front item and the slot is freed for the next car on
                // that track.
                if (eachOfTrackUnvisibleItem[i].position.z <= playerCar.position.z + 52f)
                {
                    SetSpriteActive(eachOfTrackUnvisibleItem[i]);
                    eachOfTrackFrontItem[i] = eachOfTrackUnvisibleItem[i];
                    eachOfTrackUnvisibleItem[i] = null;
                }
            }
        }
    }


    /// <summary>
    /// 设置被进入场景的物体为激活状态。
    /// </summary>
    /// <param name="target"></param>
    private void SetSpriteActive(Transform target)
    {
        // Objects without MyIteamCarAI are left as they are.
        MyIteamCarAI iteamScript = target.GetComponent<MyIteamCarAI>();
        if (iteamScript)
        {
            iteamScript.SetCarActive();
        }
    }




    //铺下一组物体（汽车、道具等）。
    private void PaveNextGroupSprite()
    {
        // Example: from the initial 35 the step goes 34.9, 34.8 and so on, and it stays at 15 once
        // that floor is reached.
        _curPaveFactor -= .1f;
        if (_curPaveFactor < 15f)
        {
            _curPaveFactor = 15f;
        }
        _curPavePosition += _curPaveFactor;


        // A group holds either an item tool or cars, never both: cars are laid only when no item
        // was due.
        if (!PaveStaticSprite())
        {
            PaveActiveSprite();
        }

        // The weight shift runs once per group, whichever kind of group was laid.
        UpdatePaveCarProportion();
    }


    /// <summary>
    /// 更新铺出汽车的比例。
    /// </summary>
    private void UpdatePaveCarProportion()
    {
        //如果会循环到刚开始的数组中 即所有的数组值都会被修改。
        if (_curChangeCarPaveProportionIndex >= GameInfo.paveAICarProportion.Length - 1)
            return;

        // Moves _reduceCarPaveProportion of weight from the current entry to the next, so the
        // total stays the same. Example with 5 and a minimum of 15: an entry at 40 goes 35, 30 and
        // so on down to 15, and the next entry gains 5 each time. From 18 the entry drops to 15,
        // only 3 is passed on, and the index advances. The last entry only receives weight,
        // because the early return stops the index at Length - 1.
        float curProportion = _curCarPaveProportionList[_curChangeCarPaveProportionIndex] - _reduceCarPaveProportion;
        float overNum = _reduceCarPaveProportion;
        if (curProportion < _minCarPaveProportion)  //不能小于 15。
        {
            overNum = _curCarPaveProportionList[_curChangeCarPaveProportionIndex] - _minCarPaveProportion;
            curProportion = _minCarPaveProportion;
            _curCarPaveProportionList[_curChangeCarPaveProportionIndex] = curProportion;   //修改下一个数值。

            _curCarPaveProportionList[_curChangeCarPaveProportionIndex + 1] += overNum;
            _curChangeCarPaveProportionIndex++;
        }
        else
        {
            _curCarPaveProportionList[_curChangeCarPaveProportionIndex] = curProportion;   //修改下一个数值。
            _curCarPaveProportionList[_curChangeCarPaveProportionIndex + 1] += overNum;
        }
    }



    /// <summary>
    /// 摆上静态的物体。（比如：金币，道具）。
    /// </summary>
    private bool PaveStaticSprite()
    {
        //检查是否摆放道具。
        if (IsPaveItemTool())
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// 摆上会动的物体。（比如：各种车辆）。
    /// 会随机 或者 按照比例 摆放各种车辆。
    /// </summary>
    private void PaveActiveSprite()
    {

        // Difficulty is raised only for car groups, not for item groups.
        _curRaceDifficult = Mathf.Clamp01(_curRaceDifficult + 0.01f);

        //随机一条跑道摆放。
        int noPaveTrackIndex = Random.Range(0, 3);


        // Half the time one car goes into the chosen track; otherwise two cars fill the other two
        // tracks and the chosen track stays free.
        if (Random.Range(0, 100) < 50)
        {
            //整体加速度
            float generalAddSpeed = Random.Range(GameInfo.carFacadeMoveAddSpeedLow, GameInfo.carFacadeMoveAddSpeedHeigh);

            //摆放一辆车在画面中。
            PaveOneNormalCarInTrack(noPaveTrackIndex, _curPavePosition, generalAddSpeed, false);
        }
        else
        {
            //摆放两辆同方向行驶的车。
            PaveTwoCarSameDirectionMove(noPaveTrackIndex, _curPavePosition, false);    //摆放到非铺汽车的一条跑道上。
        }


        // Random.Range(0, 2) returns 0 or 1, so half the groups also get five coins, on a track
        // other than the chosen one. The coins start at _curPavePosition, which the two-car
        // placement has already moved forward.
        if (Random.Range(0, 2) > 0)
        {
            //摆放金币。
            PaveCoinInTrack(GameInfo.RandomGetOtherTrack(noPaveTrackIndex), 5, _curPavePosition);
        }
    }


    //道具。
    private bool IsPaveItemTool()
    {
        // The item uses the same 52-unit look-ahead as the groups, but it is tested against its
        // own position, which advances by paveItemsDistance per item.
        if (_curPaveItemToolPosition - 52f <= playerCar.position.z)
        {
            PaveItemToolOnTrack();
            return true;
        }
        return false;
    }











    //铺设道具。
    private void PaveItemToolOnTrack()
    {
        // The item type is picked by weight from GameInfo.paveItemProportion.
        int number = GameInfo.GetRandomNumByProportion(GameInfo.arrPaveItemList, GameInfo.paveItemProportion);
        // Here the track index already includes startTranckIndex and x is trackIndex * trackWidth,
        // whereas cars and coins take their x from getPosWithTrackIndex.
        int trackIndex = Random.Range(0, 3) + GameInfo.startTranckIndex;
        GoodsType toolType = GameInfo.arrPaveItemList[number];

        Vector3 posVCT = new Vector3(trackIndex * GameInfo.trackWidth, GetItemPaveHigh(toolType), _curPavePosition);

        GameObject toolObj = MyReusableGObjManager.SpawnObj(toolType, posVCT, Quaternion.identity);

        MoveFowardObj moveScript = toolObj.GetComponent<MoveFowardObj>();
        if (moveScript)
        {
            moveScript.enabled = false;
        }

        allSpriteInRoad.Add(toolObj.transform);

        // The next item is due paveItemsDistance further on, and the next group is pushed 10 units
        // beyond this item.
        _curPaveItemToolPosition += GameInfo.paveItemsDistance;
        _curPavePosition += 10;
    }




    /// <summary>
    /// 按当前玩家比例 和 汽车比例 随机生成汽车类型。
    /// 生成汽车类型。
    /// </summary>
    private GoodsType GetPaveCarTypeByCurCarPaveProportion()
    {
        // Weights come from the copy that UpdatePaveCarProportion keeps shifting, so later groups
        // lean toward later entries of arrPaveAICarList.
        int number = GameInfo.GetRandomNumByProportion(GameInfo.arrPaveAICarList, _curCarPaveProportionList);
        return GameInfo.arrPaveAICarList[number];
    }

    /// <summary>
    /// 按方向得到车子的速度。
    /// </summary>
    /// <param name="opposite"></param>
    /// <returns></returns>
    private float GetCarSpeedByMoveDirection(bool opposite)
    {
        float speed;
        // A random speed is drawn from the range for the direction and then limited: oncoming
        // speeds are capped, and same-direction speeds have a floor.
        if (opposite)
        {
            speed = Random.Range(GameInfo.carOppositeMoveAddSpeedLow, GameInfo.carOppositeMoveAddSpeedHeigh);
            speed = speed > GameInfo.carFacadeMoveSpeedMax ? GameInfo.carFacadeMoveSpeedMax : speed;
        }
        else
        {
            speed = Random.Range(GameInfo.carFacadeMoveAddSpeedLow, GameInfo.carFacadeMoveAddSpeedHeigh);
            speed = speed < GameInfo.carOppositeMoveSpeedMin ? GameInfo.carOppositeMoveSpeedMin : speed;
        }

        return speed;
    }


    /// <summary>
    /// 摆放一个带有积分的汽车。
    /// </summary>
    /// <param name="opposite"></param>
    /// <param name="trackIndex"></param>
    /// <param name="place"></param>
    /// <param name="speed"></param>
    private void PaveOneCarWithGoldInTrack(int trackIndex, float place, float speed, bool opposite)
    {
        float ratio = 0;
        float distance = 0;

        if (opposite)
        {
            ratio = 52f / (_curCarTopSpeed + speed);
            distance = ratio * speed;
            PaveOneNormalCarInTrack(trackIndex, place + distance, speed, true);
        }
        else
        {
            ratio = 52f / (_curCarTopSpeed - speed);
            distance = ratio * speed;
            PaveOneNormalCarInTrack(trackIndex, place, speed, false);
        }

        PaveCoinInTrack(trackIndex, 5, _curPavePosition);
        _curPavePosition += distance;
    }




    /// <summary>
    /// 顺方向摆放。
    /// 摆放两辆同方向行驶的车。
    /// </summary>
    /// <param name="trackIndex"></param>
    /// <param name="place"></param>
    private void PaveTwoCarSameDirectionMove(int trackIndex, float place, bool opposite)
    {
        // The two cars take the tracks other than trackIndex; for trackIndex 2 these are tracks 0
        // and 1.
        int otherIndex1 = (trackIndex + 1) % 3;
        int otherIndex2 = (trackIndex + 2) % 3;

        float speed1 = GetCarSpeedByMoveDirection(opposite);
        float speed2 = GetCarSpeedByMoveDirection(opposite);

        //取总速度比速度大的那个值作为距离基数
        float maxSpeed = speed1 > speed2 ? speed1 : speed2;

        //调整下一组生成物体的位置。
        float ratio, distance;

        //方向不同 距离也不同。
        if (opposite)   //偏向于反方向的车辆。
        {
            // An oncoming car closes in at top + speed, so it is laid further out by the distance
            // it covers meanwhile. Example with top 20 and maxSpeed 5: ratio = 52 / 25 = 2.08,
            // distance = 10.4.
            ratio = 52f / (_curCarTopSpeed + maxSpeed);
            distance = ratio * maxSpeed;
            PaveOneNormalCarInTrack(otherIndex1, place + distance, speed1, true);
            PaveOneNormalCarInTrack(otherIndex2, place + distance, speed2, true);
        }
        else
        {
            // A same-direction car only closes in at top - speed. With top 20 and maxSpeed 5 the
            // ratio is 52 / 15 ≈ 3.47 and the distance is ≈ 17.3, and the next group is pushed
            // back by that amount.
            ratio = 52f / (_curCarTopSpeed - maxSpeed);
            distance = ratio * maxSpeed;
            PaveOneNormalCarInTrack(otherIndex1, place, speed1, false);
            PaveOneNormalCarInTrack(otherIndex2, place, speed2, false);
        }

        // The faster car's gap is used, which covers the slower car as well.
        _curPavePosition += distance;
    }


    /// <summary>
    /// 摆放两辆相反方向行驶的车。
    /// 方向可以固定了。
    /// </summary>
    /// <param name="trackIndex"></param>
    /// <param name="place"></param>
    private void PaveTwoCarOpposeMoveInTrack(int trackIndex, float place)
    {
        float speed1 = Random.Range(GameInfo.carFacadeMoveAddSpeedLow, GameInfo.carFacadeMoveAddSpeedHeigh);
        speed1 = speed1 > GameInfo.carFacadeMoveSpeedMax ? GameInfo.carFacadeMoveSpeedMax : speed1;

        PaveOneNormalCarInTrack(trackIndex, place, speed1, false);

        float speed2 = Random.Range(GameInfo.carOppositeMoveAddSpeedLow, GameInfo.carOppositeMoveAddSpeedHeigh);
        speed2 = speed2 < GameInfo.carOppositeMoveSpeedMin ? GameInfo.carOppositeMoveSpeedMin : speed2;

        //调整下一组生成物体的位置。
        float ratio = 52f / (_curCarTopSpeed - speed1);
        float distance1 = ratio * speed1;

        float ratio2 = 52f / (_curCarTopSpeed + speed2);
        float distance2 = ratio2 * speed2;

        _curPavePosition += distance1 + distance2;

        //开始生成反方向车辆。
        PaveOneNormalCarInTrack(GameInfo.RandomGetOtherTrack(trackIndex), place + distance1 + distance2, speed2, true);

    }


    /// <summary>
    /// 摆放一辆（在跑道中的）车辆。
    /// </summary>
    /// <param name="place"></param>
    private void PaveOneNormalCarInTrack(int trackIndex, float place, float speed, bool opposite)
    {

        // trackIndex is 0..2 here; startTranckIndex maps it onto the road's track numbering before
        // the x position is looked up.
        Vector3 carVct = new Vector3(GameInfo.getPosWithTrackIndex(trackIndex + GameInfo.startTranckIndex), 0, place);

        //朝向玩家行驶的车子 方向会反向。
        Quaternion carQuatern;
        // Oncoming cars are turned 180 degrees about y.
        if (opposite)
        {
            carQuatern = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        else
        {
            carQuatern = Quaternion.identity;
        }

        GameObject newObj = MyReusableGObjManager.SpawnObj(GetPaveCarTypeByCurCarPaveProportion(), carVct, carQuatern);

        MyIteamCarAI carIteamAi = (MyIteamCarAI)newObj.GetComponent<MyIteamCarAI>();

        carIteamAi.InitData();
        carIteamAi.Speed = speed;
        carIteamAi.SetAdditionProportion(_curRaceDifficult);

        //变化AI车子的颜色。
        int index = GetAICarBodyMatIndexByType(carIteamAi.GetCarGoodsType());
        // The body colour comes from the type's block in arrAiCaiBodyColor. The tip material is
        // indexed by the car's danger level, so arrAICarDangeTipMaterial needs an entry for every
        // level GetDangeLevel returns.
        carIteamAi.SetCarMaterial(arrAiCaiBodyColor[index], arrAICarDangeTipMaterial[carIteamAi.GetDangeLevel()]);


        Transform newTransform = newObj.transform;
        // Becomes the track's pending car until CheckIfSpriteOnVisible wakes it; a later car on
        // the same track replaces this entry.
        eachOfTrackUnvisibleItem[trackIndex] = newTransform;
        allSpriteInRoad.Add(newObj.transform);              //保存所有被铺的物体，用于回收。
    }


    /// <summary>
    /// 按照汽车类型得到其的Material序数。
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private int GetAICarBodyMatIndexByType(GameInfo.GoodsType type)
    {
        //车较多，面包车0-2 轿车3-7，大巴车8-10，卡车11-13。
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
            // TurnTrack_van and TurnTrack_car reuse the van and car blocks, and every type not
            // listed gets colour 0.
            case GameInfo.GoodsType.TurnTrack_van:
                return Random.Range(0, 3);
            case GameInfo.GoodsType.TurnTrack_car:
                return 3 + Random.Range(0, 5);

            default:
                return 0;
        }
    }





    /// <summary>
    /// 摆放金币。
    /// </summary>
    /// <param name="trackIndex"></param>
    /// <param name="count"></param>
    /// <param name="place"></param>
    private void PaveCoinInTrack(int trackIndex, int count, float place)
    {
        // Coins are laid 3 units apart, so five coins span 12 units from place.
        float placeTemp = place;
        for (int i = 0; i < count; i++)
        {
            Vector3 posVCT = new Vector3(GameInfo.getPosWithTrackIndex(trackIndex + GameInfo.startTranckIndex), GetItemPaveHigh(GoodsType.MyGold), placeTemp);

            GameObject toolObj = MyReusableGObjManager.SpawnObj(GoodsType.MyGold, posVCT, Quaternion.identity);
            MoveFowardObj moveScript =  toolObj.GetComponent<MoveFowardObj>();
            if (moveScript)
            {
                moveScript.enabled = false;
            }

            allSpriteInRoad.Add(toolObj.transform);

            placeTemp += 3f;
        }
    }



    /// <summary>
    /// 按照车辆行驶速度决定生成的汽车类型。
    /// </summary>
    /// <param name="speed"></param>
    /// <returns></returns>
    private GameInfo.GoodsType GenerateCarTypeBySpeed(float speed)
    {
        if (speed < 4)
        {
            return GoodsType.AI_truck;
        }
        if (speed < 6)
        {
            return GoodsType.AI_bus;
        }
        if (speed < 8)
        {
            return GoodsType.AI_van;
        }
        return GoodsType.AI_car;
    }

    /// <summary>
    /// 随机生成4种车辆类型的物体。
    /// </summary>
    /// <returns></returns>
    private GameInfo.GoodsType RandomSpawnCarType()
    {
        int typeIndex = Random.Range(0, 4);
        switch (typeIndex)
        {
            case 0:
                return GoodsType.AI_car;
            case 1:
                return GoodsType.AI_van;
            case 2:
                return GoodsType.AI_bus;
            case 3:
                return GoodsType.AI_truck;

            default:
                return GoodsType.AI_car;
        }
    }




    //得到当前生存区域，从右往左数，值越大越安全。
    private float GetCurLiveArea(int trackIndex)
    {
        return 0;
    }


    private float GetLeftSpriteLiveArea(int trackIndex)
    {
        return 0f;
    }




    //回收不可见物体。
    private void ReclaimUnvisibleGameObject()
    {
        // The scan starts at the oldest entry and stops at the first one that is not yet 5 units
        // behind the player. A later entry that is already behind waits until every entry before
        // it has passed.
        while (allSpriteInRoad.Count > 0)
        {
            Transform once = allSpriteInRoad[0];
            if (once.position.z - playerCar.position.z < -5f)
            {
                ReclaimSprite(once);
            }
            else
                break;
        }
    }

    //回收物体
    public void ReclaimSprite(Transform target)
    {
        //回收。 
        MyGoodsProperty goodsProperty = target.GetComponent<MyGoodsProperty>();
        // Only objects with MyGoodsProperty go back to the pool; others are just dropped from the
        // list.
        if (goodsProperty)
        {
            MyReusableGObjManager.UnspawnObj(goodsProperty.goodsType, target.gameObject);
        }

        // List.Remove searches for the entry, so an outside caller can remove any entry, not only
        // the head.
        allSpriteInRoad.Remove(target);
    }







    /// <summary>
    /// Returns the height at which each goods type sits above the road; any type not listed sits at
    /// 0.
    /// </summary>
    private float GetItemPaveHigh(GoodsType toolType)
    {
        switch (toolType)
        {
            case GoodsType.goldBar:
                return 0.17f;
            case GoodsType.bulletBox:
                return 0.0f;
            case GoodsType.giftBox:
                return 0.6f;
            case GoodsType.healBox:
                return 0.6f;
            case GoodsType.Magnet:
                return 0.5f;
            case GoodsType.MyHighSpeedItem:
                return 0.3f;
            case GoodsType.Unbeatable:
                return 0.56f;
            case GoodsType.car:
                return 0.33f;
            case GoodsType.bus:
                return 0.5f;
            case GoodsType.truck:
                return 0.53f;
            case GoodsType.van:
                return 0.34f;
                
            case GoodsType.box_Equipment:
                return 0.5f;
            case GoodsType.giftbox_Equipment:
                return 0.6f;

            case GoodsType.pumpkin_Errand:
                return 0.5f;

            case GoodsType.watermelon_Errand:
                return 0.5f;

            case GoodsType.MyGold:
                return 0.3f;


            default:
                return 0f;


        }
    }

}
