/*
 * Marks an item block placed in a level layout. It converts its local position into grid indices
 * and packages them with ipk, len and type as a LevelItemModel or JsonData.
 */
using UnityEngine;
using LitJson;

public class MapBuilderOfItemBlock : MonoBehaviour {

    public string ipk;
    public string len;//总长度
    public string type;//类型

	void Start () {
	
	}

	void Update () {
	
	}

	protected string getPos(){

		float posItvX = 0.8f;
		float posItvY = 0.5f;
		// The z step is 0.4, so z = 1.0 becomes index 2 after truncation toward zero.
		float posItvZ = 0.4f;

		Vector3 tPos = this.transform.localPosition;
		Debug.Log("tPos:" + tPos);

		int iX = (int)((tPos.x / posItvX));
		int iY = (int)((tPos.y  / posItvY));
		int iZ = (int)((tPos.z  / posItvZ));

		string reStr = iX + "," + iY + "," +  iZ;

		Debug.Log("reStr:" + reStr);
		return reStr;
	}


    public  LevelItemModel getLevelItemModel()
    {
        // The fields match getLevelItemJsonData, so both forms describe the same item.
        return new LevelItemModel
        {
            ipk = this.ipk,
            pos = this.getPos(),
            len = this.len,
			type = this.type,
        };
    }
    public  JsonData getLevelItemJsonData()
    {
        JsonData cd = new JsonData();
        cd["ipk"] = this.ipk;
		cd["pos"] = this.getPos();
        cd["len"] = this.len;
		cd["type"] = this.type;
        return cd;
    }

}
