/*
 * Holds a StartGameChooseType value that is set in the Unity inspector for its GameObject.
 */
using UnityEngine;

public class StartGameType : MonoBehaviour {
	public StartGameChooseType mType;
}
