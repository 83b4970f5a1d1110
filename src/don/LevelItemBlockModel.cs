/*
 * Item block holding an ordered ArrayList of LevelItemModel parsed from the "list" key, with a
 * count and a bounds-checked accessor.
 */
using UnityEngine;
using System.Collections;

public class LevelItemBlockModel : MyModel {
	
	public ArrayList list;
	
	public LevelItemBlockModel()
	{
	}
	
	override public void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		
		setArrayModelFromJsonData<LevelItemModel> ("list", jData);
	}
	
	public int sizeOfItems()
	{
		return (list == null) ? 0 : list.Count;
	}
	
	/// <summary>
	/// Returns null instead of throwing for a missing list or an out-of-range index. With 3 items,
	/// indexes 0 to 2 succeed, while 3 or -1 give null.
	/// </summary>
	public LevelItemModel itemModelOfIndex(int index)
	{
		if (list == null) {
			return null;
		}
		
		int size = list.Count;
		
		if (index < 0 || index > (size - 1)) {
			return null;
		}
		return (LevelItemModel)list [index];
	}
}
