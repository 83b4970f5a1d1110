/*
 * Is the top of a scene tree that builds level item data. On Start it collects every direct child
 * that carries MapBuilderOfItemGroupMaker and a non-empty key. Each such child's group config is
 * stored under its key, the map is wrapped as "dict", and the JSON is written to the log.
 */
using UnityEngine;
using LitJson;

public class MapBuilderOfItemBlockDataFileMaker : MonoBehaviour {
	// Use this for initialization
	void Start () {
        this.buildFile();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void buildFile(){
		JsonData mRootInfo = this.makeRootConfig ();

		Debug.Log ("===== buildFile =========");

		Debug.Log (mRootInfo.ToJson());
	}

	public JsonData makeRootConfig(){


		int c_size = transform.childCount;
		Debug.Log("===makeRootConfig c_size:" + c_size);
		Transform child;
		GameObject childObj;
		MapBuilderOfItemGroupMaker groupProvider;
		string childKey;
		JsonData childConfig;

        JsonData itemGroupConfig=new JsonData();
		
		for (int i = 0; i < c_size; i ++) 
		{
			child = transform.GetChild (i);
			childObj = child.gameObject;
			groupProvider=childObj.GetComponent<MapBuilderOfItemGroupMaker>();
			
			// Children without a group maker are skipped without a log.
			if(groupProvider==null){
				continue ;
			}
			
			childKey=groupProvider.key;
			if(string.IsNullOrEmpty(childKey)){
				Debug.Log("itemBlock.key is empty");
				continue;
			}
			
			childConfig=groupProvider.makeGroupConfig();
			
			// A later child with the same key replaces the earlier entry.
			itemGroupConfig[childKey]=childConfig;
		}
		
        JsonData itemGroupRoot = new JsonData();
		itemGroupRoot ["dict"] = itemGroupConfig;

		return itemGroupRoot;
	}
}
