/*
 * Extends MyIteam with a public integer number alongside the inherited size.
 */
using UnityEngine;

public class MyIteamCoin : MyIteam {

	public int number;
}
