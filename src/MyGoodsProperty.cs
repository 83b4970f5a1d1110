/*
 * Marks a collectable item and links it to MyReusableGObjManager, which hands out and takes back
 * objects by GameInfo.GoodsType. Awake caches the transform and object for other scripts.
 */
using UnityEngine;

public class MyGoodsProperty : MonoBehaviour {

	public GameInfo.GoodsType goodsType;
	[HideInInspector]
	public Transform tr = null;
	public Object controller = null;

	public Collider goodsCollider = null;
	[HideInInspector]
	public GameObject thisObj = null;

	//instance goods obj
	public static MyGoodsProperty SpawnWithType(GameInfo.GoodsType type,Vector3 position,Quaternion rotation)
	{
		//spawn goods
		GameObject obj = MyReusableGObjManager.SpawnObj (type, position, rotation);

		//get goods property controller
		MyGoodsProperty property = obj.GetComponent<MyGoodsProperty>();

		// GetComponent gives null if the spawned object has no MyGoodsProperty.
		return property;
	}
	
	void Awake() {
		tr = gameObject.transform;
		thisObj = gameObject;
	}

	//reclaim goods
	public  void Reclaim() {
		// goodsType decides which pool the object returns to, so it must match the type it was
		// spawned with.
		MyReusableGObjManager.UnspawnObj (goodsType, gameObject);
	}

	public Vector3 GetColliderSize() 
	{
		if (goodsCollider != null) {
			// Collider.bounds is a world-space box, so the size includes scale and rotation; with
			// no collider assigned the result is zero.
			return goodsCollider.bounds.size;
		}
		else{
			return Vector3.zero;
		}
	}
}
