/*
 * Builds one block's config as a description plus a list. The list holds one entry for each
 * MapBuilderOfItemBlock and one for each MapBuilderOfCar found on the direct children of
 * itemBlockBody, in child order.
 */
using UnityEngine;
using LitJson;

public class MapBuilderOfItemBlockMaker : MonoBehaviour {

	public string key;
	public string des;
	public GameObject itemBlockBody;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public JsonData makeBlockRootConfig(){
		
		JsonData itemBlockConfig = new JsonData ();
        JsonData blockListConfig = this.makeBlockListConfig();

        itemBlockConfig["des"] = this.des;
		itemBlockConfig["list"] = blockListConfig;

		Debug.Log("makeBlockRootConfig :" + itemBlockConfig.ToJson());

		return itemBlockConfig;
	}

    JsonData makeBlockListConfig()
    {
		// With no body the list is null, and "list" is stored as null.
		if (this.itemBlockBody == null) {
			Debug.LogError(" no set this.itemBlockBody");
			return null;
				}

		int c_size = itemBlockBody.transform.childCount;
		Debug.Log("===makeBlockConfig c_size:" + c_size);
        Transform child;
        GameObject childObj;
        MapBuilderOfItemBlock blockInfo;
		MapBuilderOfCar carBlockInfo;
        JsonData blockItemJd;

		// Add turns this into a JSON array; each child can add two entries when it has both
		// components.
		JsonData levelItemConfig=new JsonData();

		for (int i = 0; i < c_size; i ++) 
		{
			child = itemBlockBody.transform.GetChild (i);
			childObj = child.gameObject;

			blockInfo=childObj.GetComponent<MapBuilderOfItemBlock>();
			carBlockInfo=childObj.GetComponent<MapBuilderOfCar>();

			if(blockInfo!=null){
                blockItemJd = blockInfo.getLevelItemJsonData();
				levelItemConfig.Add(blockItemJd);
			}

			if(carBlockInfo!=null){
                blockItemJd = carBlockInfo.getLevelItemJsonData();
				levelItemConfig.Add(blockItemJd);
			}

		}

		return levelItemConfig;
    }

}
