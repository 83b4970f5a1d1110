/*
 * Each frame, checks whether the particle system is still alive and, once it is not, hands the
 * object back to the pool under type.
 */
using UnityEngine;

public class UnspawnParticleToObjPool : MonoBehaviour {
	public GameInfo.GoodsType type;
	private ParticleSystem particleSystem;
	
	void Awake () {
		particleSystem = gameObject.GetComponent<ParticleSystem>();
	}
	
	void Update () {
		if (!particleSystem.IsAlive ())
			MyReusableGObjManager.UnspawnObj(type,gameObject);
	}
}
