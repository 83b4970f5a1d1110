/*
 * Keeps a pool of reusable GameObjects for each goods type and finds pools by type. Awake
 * registers this instance as the static m_ReusableMana and builds and pre-fills pools for the
 * inspector items. It then does the same for every prefab carrying MyGoodsProperty under the item
 * resource folders, and for two scrap cars picked from GameInfo.allScrapCarList. Each pool gets
 * its own container object, named after its prefab, under this transform. The static spawn and
 * unspawn helpers look up the pool for a type and pass the call on, so they rely on Awake having
 * run first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable so the inspector can fill poolItems; objPool is replaced in Awake, so only prefab,
/// objType and count matter as inspector data.
/// </summary>
[System.Serializable]
public class MyObjectPoolItem 
{
	public GameObjectPool objPool;
	public GameObject prefab;
	public GameInfo.GoodsType objType;
	public int count;
}

public class MyReusableGObjManager : MonoBehaviour 
{
	public static MyReusableGObjManager m_ReusableMana;
	/// <summary>
	/// Lookup scans this list in order: inspector items come first, then folder prefabs, then scrap
	/// cars.
	/// </summary>
	public List<MyObjectPoolItem> poolItems = new List<MyObjectPoolItem> ();
	private Transform _curContainer;
	/// <summary>
	/// Every GameObject in these folders is loaded, but only those with MyGoodsProperty get a pool.
	/// </summary>
	private string[] arrItemPrfabDir = { //注意"Resources/"这个目录是可以省略的
		"Environment/Items/car", 
		"Environment/Items/obstacle",
		"Environment/Items/tool",
		"Environment/Items/Equipment",
		"Environment/Items/Errand",
		"Environment/Items/TeachMode",
	};
	private string arrScrapCarPrfabDir = "Environment/Items/ScrapCar/"; //注意最后一个"/"要加上
	void Awake() 
	{		
		// This must be set before the pool-building calls below, since CreatObjectPool adds to the
		// list through this static reference.
		m_ReusableMana = this;
		// We will want the Pool Manager items to be children of this container
		for(int i = 0;i<poolItems.Count;++i)
		{
			GameObject goContainer = new GameObject(string.Format("{0}_parent", poolItems[i].prefab.name));
			Transform containerTransform = goContainer.transform;
			containerTransform.parent = transform;
			
			// Initialize the GO Pool for this item
			poolItems[i].objPool = new GameObjectPool(poolItems[i].prefab, containerTransform,poolItems[i].count);
			// Pre-populate the pool
			poolItems[i].objPool.PrePopulate(poolItems[i].count);
		}
		// Runs after the inspector pools, so for a type with more than one pool, lookup returns
		// the inspector one.
		CreateSceneObject ();
		CreateScrapCarObject ();
	}
	void CreateSceneObject()
	{
		//创建场景中的道具
		for(int i=0; i<arrItemPrfabDir.Length; i++)
		{
			Object[] obstacles = Resources.LoadAll(arrItemPrfabDir[i], typeof(GameObject)); //加载目录下的所有类型为"GameObject"的资源
			foreach (GameObject obj in obstacles) 
			{
				MyGoodsProperty myGProperty = obj.GetComponent<MyGoodsProperty>();
				if(myGProperty != null)
				{
					// For example, MyGold gets 80 instances, while a type missing from the switch
					// gets 1.
					int makePrefabNum = GetMakePrefabNumberByType(myGProperty.goodsType); //根据场景中i个类型的物体获得预制件个数
					CreatObjectPool(obj,  myGProperty.goodsType, makePrefabNum); 
				}
			}
		}
	}
	void CreateScrapCarObject()
	{
		// Two scrap car names are picked per load and stored in
		// GameInfo.arrCurLevelCanPaveScrapCar. Each path is the folder plus a name, which is why
		// the folder string ends with a slash.
		GameInfo.arrCurLevelCanPaveScrapCar = MyFunc.GetSomeStringFromArray (GameInfo.allScrapCarList, 2);
		for(int i=0; i<GameInfo.arrCurLevelCanPaveScrapCar.Length; i++)
		{
			GameObject scrapCarObj = Resources.Load(arrScrapCarPrfabDir + GameInfo.arrCurLevelCanPaveScrapCar[i], typeof(GameObject)) as GameObject;

			MyGoodsProperty myGProperty = scrapCarObj.GetComponent<MyGoodsProperty>();
			if(myGProperty != null)
			{
				int makePrefabNum = GetMakePrefabNumberByType(myGProperty.goodsType); //根据场景中i个类型的物体获得预制件个数
				CreatObjectPool(scrapCarObj,  myGProperty.goodsType, makePrefabNum); 
			}
		}
	}
	/// <summary>
	/// Number of instances pre-made per goods type. Coins get 80, gold bars 20, traffic AI types
	/// mostly 10, most others 5, and any type not listed gets 1.
	/// </summary>
	int GetMakePrefabNumberByType(GameInfo.GoodsType type)
	{
		switch(type)
		{
		case GameInfo.GoodsType.MyGold: return 80;
		case GameInfo.GoodsType.MyHighSpeedItem: return 5;

		case GameInfo.GoodsType.oil: return 5;

		case GameInfo.GoodsType.AI_bus: return 10;
		case GameInfo.GoodsType.AI_car: return 10;
		case GameInfo.GoodsType.AI_truck: return 10;
		case GameInfo.GoodsType.AI_van: return 10;

		case GameInfo.GoodsType.WoodBox: return 5;
		case GameInfo.GoodsType.car: return 5;
		case GameInfo.GoodsType.bus: return 5;
		case GameInfo.GoodsType.truck: return 5;
		case GameInfo.GoodsType.van: return 5;
		case GameInfo.GoodsType.roadblock: return 5;
		case GameInfo.GoodsType.roadStone: return 5;

		case GameInfo.GoodsType.TurnTrack_car: return 5;
		case GameInfo.GoodsType.TurnTrack_van: return 5;
		
		case GameInfo.GoodsType.Magnet: return 5;
		case GameInfo.GoodsType.Unbeatable: return 5;
		case GameInfo.GoodsType.JumpBorad: return 5;

		case GameInfo.GoodsType.goldBar: return 20;

		case GameInfo.GoodsType.bulletBox: return 5;
		case GameInfo.GoodsType.healBox: return 5;

		case GameInfo.GoodsType.giftBox: return 5;
		case GameInfo.GoodsType.Throw_van: return 5;
		case GameInfo.GoodsType.AI_car_van: return 10;
		
		case GameInfo.GoodsType.ProtectShield: return 5;
		case GameInfo.GoodsType.box_Equipment: return 5;
		case GameInfo.GoodsType.giftbox_Equipment: return 5;

		case GameInfo.GoodsType.pumpkin_Errand: return 5;
		case GameInfo.GoodsType.watermelon_Errand: return 5;


		case GameInfo.GoodsType.TurnTrackNear_car: return 5;

		case GameInfo.GoodsType.AI_car_jumptrack: return 5;
		case GameInfo.GoodsType.AI_jeep: return 10;
		case GameInfo.GoodsType.AI_police: return 10;
		case GameInfo.GoodsType.AI_taxi: return 10;
		case GameInfo.GoodsType.AI_trailer: return 10;
		case GameInfo.GoodsType.Speed_line: return 9;

		case GameInfo.GoodsType.Static_AICar_big_green: return 7;
		case GameInfo.GoodsType.Static_AICar_big_red: return 7;
		case GameInfo.GoodsType.Static_AICar_jump: return 9;
		case GameInfo.GoodsType.Static_AICar_small_green: return 7;
		case GameInfo.GoodsType.Static_AICar_small_red: return 7;

		case GameInfo.GoodsType.Tool_diamond: return 5;

		case GameInfo.GoodsType.ScrapCar_AE86: return 5;
		case GameInfo.GoodsType.ScrapCar_GOL: return 5;
		case GameInfo.GoodsType.ScrapCar_infiniti: return 5;
		case GameInfo.GoodsType.ScrapCar_maserati: return 5;
		case GameInfo.GoodsType.ScrapCar_minicooper: return 5;
		case GameInfo.GoodsType.ScrapCar_pickup: return 5;
		case GameInfo.GoodsType.ScrapCar_porsche: return 5;
		case GameInfo.GoodsType.ScrapCar_smart: return 5;
		case GameInfo.GoodsType.ScrapCar_SUV: return 5;
		case GameInfo.GoodsType.ScrapCar_VW_VAN: return 5;

		case GameInfo.GoodsType.AI_ScrapCar_Trailer: return 5;
		default:
			return 1;
		}
	}
	/// <summary>
	/// Uses the static m_ReusableMana, so it works only after Awake has set it. Each call adds a
	/// new pool even if one already exists for the type, and lookups keep returning the earlier
	/// pool.
	/// </summary>
	public static void CreatObjectPool(GameObject prefab, GameInfo.GoodsType oType,  int count)
	{
		GameObject item = new GameObject(string.Format("{0}_parent", prefab.name));
		Transform tr = item.transform;
		tr.parent = m_ReusableMana.transform;

		MyObjectPoolItem poolItem = new MyObjectPoolItem();
		poolItem.prefab = prefab;
		poolItem.count = count;
		poolItem.objType = oType;
		// Passes 0 here and fills the pool through PrePopulate, whereas the inspector pools in
		// Awake pass count to both.
		poolItem.objPool = new GameObjectPool(poolItem.prefab, tr,0);
		poolItem.objPool.PrePopulate(poolItem.count);

		m_ReusableMana.poolItems.Add(poolItem);
	}
	/// <summary>
	/// Returns null when no pool exists for the type; otherwise it returns the pool's Spawn result.
	/// </summary>
	public static GameObject SpawnObj(GameInfo.GoodsType objType, Vector3 position, Quaternion rotation)
	{
		MyObjectPoolItem poolItem = m_ReusableMana.GetGameObjectPoolItemWithType (objType);
		if (poolItem == null) 
		{
			return null;
		}
		GameObject obj = poolItem.objPool.Spawn(position, rotation);
		return obj;
	}
	/// <summary>
	/// Returns false when no pool exists for the type; otherwise it returns whatever the pool's
	/// Unspawn reports.
	/// </summary>
	public static bool UnspawnObj(GameInfo.GoodsType objType, GameObject obj)
	{
		MyObjectPoolItem poolItem = m_ReusableMana.GetGameObjectPoolItemWithType (objType);
		if (poolItem == null) 
		{
			return false;
		}
		return poolItem.objPool.Unspawn(obj);
	}
	public static void UnspawnAllObj(GameInfo.GoodsType objType)
	{
		MyObjectPoolItem poolItem = m_ReusableMana.GetGameObjectPoolItemWithType (objType);
		if (poolItem == null) 
		{
			return;
		}
		poolItem.objPool.UnspawnAll ();
	}
	/// <summary>
	/// Linear search that returns the first pool whose objType matches, or null if none does.
	/// </summary>
	public MyObjectPoolItem GetGameObjectPoolItemWithType(GameInfo.GoodsType objType)
	{
		for(int i=0;i<poolItems.Count;i++)
		{
			if(poolItems[i].objType == objType)
			{
				return poolItems[i];
			}
		}
		return null;
	}
}
