/*
 * Stores the target scene name statically, then opens the "Loading" scene, which reads the name
 * back.
 */
using UnityEngine;

public class LoadingManager {

	public static string _loadSceneName;

	public static void loadScene(string name){

		_loadSceneName = name;
		Application.LoadLevel("Loading");
	}

	public static string getLoadSceneName(){
		return _loadSceneName;
	}

}
