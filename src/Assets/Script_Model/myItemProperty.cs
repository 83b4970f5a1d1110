using UnityEngine;

public class MyItemProperty : MonoBehaviour {


	public GameInfo.MyItemType type;
	public int status;
	public int price;
	public int amount = 1;
}
