/*
 * Each frame, checks whether the object's Animation has stopped and, once it has, hands the object
 * back to the pool under type.
 */
using UnityEngine;

public class UnspawnAnimtionToObjPool : MonoBehaviour {
    public GameInfo.GoodsType type;
	private Animation ani;

	void Awake () {
		ani = gameObject.GetComponent<Animation>();
	}
	
	void Update () {
        if (!ani.isPlaying)
            MyReusableGObjManager.UnspawnObj(type,gameObject);
	}
}
