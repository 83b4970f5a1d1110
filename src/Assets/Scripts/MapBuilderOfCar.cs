/*
 * Marks a car placed in a level layout. It turns its local position into grid indices and packages
 * ipk, that position, a fixed len of "1" and type as either a LevelItemModel or JsonData.
 */
using UnityEngine;
using LitJson;

public class MapBuilderOfCar : MonoBehaviour {

	public string ipk;
	public string level;
	public string type;

	void Start () {
	
	}

	void Update () {
	
	}

	protected string getPos(){

		float posItvX = 0.8f;
		float posItvY = 0.5f;
		float posItvZ = 2f;

		Vector3 tPos = this.transform.localPosition;
		Debug.Log("tPos:" + tPos);

		// Grid steps are 0.8, 0.5 and 2. The int cast truncates toward zero, so x = 2.0 gives 2
		// and x = -0.5 gives 0.
		int iX = (int)((tPos.x / posItvX));
		int iY = (int)((tPos.y  / posItvY));
		int iZ = (int)((tPos.z  / posItvZ));

		string reStr = iX + "," + iY + "," +  iZ;

		Debug.Log("reStr:" + reStr);
		return reStr;
	}

    public  LevelItemModel getLevelItemModel()
    {
		LevelItemModel model = new LevelItemModel ();
		model.ipk = this.ipk;
		model.pos = this.getPos ();
		model.len = "1";
		model.type = this.type;

		return model;
    }
    public  JsonData getLevelItemJsonData()
    {
        JsonData cd = new JsonData();
		cd["ipk"] = this.ipk;
		cd["pos"] = this.getPos ();
		cd["len"] = "1";
		cd["type"] = this.type;
        return cd;
    }

}
