/*
 * Pairs a count with an untyped ArrayList of car-part entries.
 */
using System.Collections;

public class CCarPartList
{
	public int     ListCount;
	public ArrayList ListMyCarPartModel;
}
