/*
 * Holds an item key and a count, which BuyPropsModule.ClickBuySuccess reads to update the matching
 * prop.
 */
using UnityEngine;

public class CClickBuyItem
{
	public string			Pk;
	public int				Num;
}
