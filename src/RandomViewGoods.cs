/*
 * On each enable, hides every object in allGoods, then shows viewNumber of them. Each pick is made
 * at random from a copy and removed from it, so no object is picked twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomViewGoods : MonoBehaviour 
{
	public GameObject[] allGoods;
	public int viewNumber;
	
	void HideAllGoods()
	{
		foreach(GameObject go in allGoods)
			go.SetActive(false);
	}
	
	void OnEnable()
	{
		HideAllGoods();
		
		if(allGoods == null)
			return;
		
		int sum = allGoods.Length;

		// If viewNumber exceeds the array length, all objects stay hidden.
		if(sum == 0 || viewNumber > allGoods.Length)
			return;
		
		int n = 0;
		
		List<GameObject> goList = new List<GameObject>();
		
		foreach(GameObject go in allGoods)
		{
			goList.Add(go);
		}
		
		while(n < viewNumber)
		{
			int nRandom = Random.Range(0, goList.Count);
			
			goList[nRandom].SetActive(true);
			
			goList.RemoveAt(nRandom);
			
			n++;
		}
	}
}
