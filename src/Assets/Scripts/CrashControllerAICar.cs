/*
 * Reacts to an AI car's collisions. Against another AI car whose cpModel defense is at least its
 * own, it calls HitDeal(false). Against an obstacle whose name lacks "_throwGoods", it stops
 * moving.
 */
using UnityEngine;

public class CrashControllerAICar : MonoBehaviour {
	
	private MyIteamCarAI myIteamCarAI;
	
	private void Awake(){
		myIteamCarAI = gameObject.GetComponent<MyIteamCarAI>();
	}
	
	public void OnCollisionEnter(Collision other){
		GameObject hitTag = other.gameObject;
		if(hitTag.tag == "AICar"){
			float hitDefense = hitTag.GetComponent<MyIteamCarAI>().cpModel.defense;
			// With equal defense values, both cars run this check and each takes HitDeal.
			if(myIteamCarAI.cpModel.defense <= hitDefense){
				myIteamCarAI.HitDeal(false);
			}
		}else if(hitTag.tag == "Obstacle"){
			if(hitTag.name.Contains("_throwGoods")){
				return;
			}
			myIteamCarAI.StopMove();
		}
	}
}
