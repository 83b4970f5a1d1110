/*
 * Pairs a count with an untyped list of shop car-part entries, plus an untyped MessageCenter
 * reference.
 */
using System.Collections;

public class CCarPartShopList
{
	public int     ListCount;
	public ArrayList ListMyCarPartShopModel;
	public object	MessageCenter;
}
