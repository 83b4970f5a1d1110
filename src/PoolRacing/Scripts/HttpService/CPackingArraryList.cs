/*
 * Pairs a count with an untyped ArrayList, and the empty constructor leaves them at 0 and null.
 */
using UnityEngine;
using System.Collections;

public class CPackingArraryList
{
	public int							ListsCount;
	public ArrayList					AryList;
	public CPackingArraryList()
	{
	}
}
