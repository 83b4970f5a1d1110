/*
 * Is the middle level of the level data tree. It maps the key of each direct child that carries
 * MapBuilderOfItemBlockMaker to that block's config, and skips children with no maker or an empty
 * key.
 */
using UnityEngine;
using LitJson;

public class MapBuilderOfItemGroupMaker : MonoBehaviour {

	public string key;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public JsonData makeGroupConfig(){

		int c_size = transform.childCount;
		Debug.Log("===makeGroupConfig c_size:" + c_size);
		Transform child;
		GameObject childObj;
		MapBuilderOfItemBlockMaker blockProvider;
		string childKey;
		JsonData childConfig;

		JsonData itemBlockConfig=new JsonData();

		for (int i = 0; i < c_size; i ++) 
		{
			child = transform.GetChild (i);
			childObj = child.gameObject;
            blockProvider=childObj.GetComponent<MapBuilderOfItemBlockMaker>();

			if(blockProvider==null){
				continue ;
			}

			childKey=blockProvider.key;
			if(string.IsNullOrEmpty(childKey)){
				Debug.Log("itemBlock.key is empty");
				continue;
			}

			childConfig=blockProvider.makeBlockRootConfig();

			// A later child with the same key replaces the earlier entry.
			itemBlockConfig[childKey]=childConfig;
		}


		return itemBlockConfig;
	}
}
