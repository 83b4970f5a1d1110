using UnityEngine;

public class MyItemProperty : MonoBehaviour {


	public enum MyItemsStatus { Invisible }
	public GameInfo.MyItemType type;
	public int status;
	public int price;
	/// <summary>
	/// Starts at one; a value saved in the Unity inspector overrides it.
	/// </summary>
	public int amount = 1;
}
