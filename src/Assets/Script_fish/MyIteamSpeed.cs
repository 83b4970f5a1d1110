/*
 * Extends MyIteam with a public integer number and a float addEngine.
 */
using UnityEngine;

public class MyIteamSpeed : MyIteam {

	public int number;
	public float addEngine;


}
