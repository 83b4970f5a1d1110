/*
 * Keeps a list of transforms of colliders now inside this trigger that pass a filter chosen by
 * nCheckType. Type 0 filters by layer mask, 1 by tag equal to sCheckName, and 2 by name equal to
 * sCheckName. Any other value adds nothing. With bCheckRoot set, the root object is tested, but
 * the collider's own transform is what gets stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetAreaGoods : MonoBehaviour {
	
	public int nCheckType;
	
	public bool bCheckRoot; //是否检测根结点信息
	public string sCheckName = string.Empty;
	public LayerMask dealLayer = 0;
	
	public List<Transform> arrGoodsInCheckArea =new List<Transform>();
	
	void OnTriggerEnter(Collider other){
		GameObject checkObj;
		if(bCheckRoot){
			checkObj = other.transform.root.gameObject;
		}else{
			checkObj = other.gameObject;
		}
		switch(nCheckType){
			case 0:
				// Layer bit test: an object on layer 8 gives 1<<8 = 256, which passes only if that
				// bit is set in dealLayer.
				if(((1 << checkObj.layer) & dealLayer.value) != 0){
					arrGoodsInCheckArea.Add(other.transform);
				}
				break;
			case 1:
				if(checkObj.tag == sCheckName){
					arrGoodsInCheckArea.Add(other.transform);
				}
				break;
			case 2:
				if(checkObj.name == sCheckName){
					arrGoodsInCheckArea.Add(other.transform);
				}
				break;
		}
	}
	
	void OnTriggerExit(Collider other){
		GameObject checkObj;
		if(bCheckRoot){
			checkObj = other.transform.root.gameObject;
		}else{
			checkObj = other.gameObject;
		}
		switch(nCheckType){
			case 0:
				if(((1 << checkObj.layer) & dealLayer.value) != 0){
					// Add never checks for duplicates, and Remove deletes only one matching entry.
					arrGoodsInCheckArea.Remove(other.transform);
				}
				break;
			case 1:
				if(checkObj.tag == sCheckName){
					arrGoodsInCheckArea.Remove(other.transform);
				}
				break;
			case 2:
				if(checkObj.name == sCheckName){
					arrGoodsInCheckArea.Remove(other.transform);
				}
				break;
		}
	}
}
