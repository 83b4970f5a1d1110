/*
 * Binds a prefab's label and sprite wrappers to sequential integer keys, then writes a list of
 * strings into them by key. InitCitemPrefab must run first: it rebuilds the Hashtable with labels
 * keyed before sprites. AssignmentValue then walks the keys in order and sends each string through
 * SetItemValue, which sets either a label's text or a sprite's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CitemPrefab_Logic:MonoBehaviour
{
	private int m_hastTableCount;
	private int ArrayLabelCount;
	private int ArraySpriteCount;
	private Hashtable m_ArrayTable;
	/// <summary>
	/// Inits the C item prefab.
	/// </summary>
	/// <param name="vItemLabel">V item label.</param>
	/// <param name="vItemSprite">V item sprite.</param>
	public void InitCitemPrefab(ref List<CItemLabel> vItemLabel ,ref List<CItemSprite> vItemSprite)
	{
		ArrayLabelCount = vItemLabel.Count;
		ArraySpriteCount = vItemSprite.Count;

		// When both lists are empty this returns before building a table, so the table and
		// m_hastTableCount from any earlier call stay in place.
		if(ArrayLabelCount ==0 && ArraySpriteCount ==0)
		{
			Debug.LogError("Two List is null!!");
			return;
		}
		m_ArrayTable = new Hashtable();
		m_hastTableCount = ArrayLabelCount + ArraySpriteCount;
		Add2List(ref vItemLabel,ref vItemSprite);
	}

	/// <summary>
	/// Adds the ArrayList.
	/// </summary>
	/// <param name="vArrayLabel">V array label.</param>
	/// <param name="vArraySprite">V array sprite.</param>
	private void Add2List(ref List<CItemLabel> vArrayLabel,
	                      ref List<CItemSprite> vArraySprite)
	{
		object vObject = null;
		int vKeyIndexFirst = 0;
		// Keys run on from labels into sprites: with 2 labels and 3 sprites, the labels get 0 and
		// 1 and the sprites get 2, 3 and 4. Each item also stores its own key.
		for (; vKeyIndexFirst < ArrayLabelCount;vKeyIndexFirst++) 
		{
			vObject = vArrayLabel[vKeyIndexFirst] as object;
			m_ArrayTable.Add(vKeyIndexFirst,vObject);
			vArrayLabel[vKeyIndexFirst].Key = vKeyIndexFirst;
		}
		for (int vItemSpriteIndex = 0; vItemSpriteIndex <ArraySpriteCount;) 
		{
			vObject = vArraySprite[vItemSpriteIndex] as object;
			m_ArrayTable.Add(vKeyIndexFirst,vObject);
			vArraySprite[vItemSpriteIndex].Key = vKeyIndexFirst;
			vKeyIndexFirst++;
			vItemSpriteIndex++;
		}
	}

	/// <summary>
	/// Assignments the value.
	/// </summary>
	public void AssignmentValue(ref List<string> vDebugStringValue)
	{
		if(m_hastTableCount == 0)
		{
			Debug.LogError("HastTable is Null!!");
			return;
		}

		// String i goes to key i, so the list must hold at least m_hastTableCount entries, ordered
		// labels first and then sprites.
		for (int vindex = 0; vindex < m_hastTableCount; vindex++) 
		{
			SetItemValue(vindex,vDebugStringValue[vindex]);
		}
	}


	/// <summary>
	/// Sets the item value.
	/// </summary>
	/// <param name="itemkey">Itemkey.</param>
	/// <param name="vStrValue">V string value.</param>
	public bool SetItemValue(int itemkey, string vStrValue)
	{
		if(m_ArrayTable == null)
		{
			Debug.LogError("Hastable is Null!!");
			return false;
		}
		if(m_ArrayTable.Contains(itemkey))
		{
			object vObject = m_ArrayTable[itemkey];
			if(_baseSetValue(ref vObject ,vStrValue))
				return true;
		}
		return false;

	}

	/// <summary>
	/// Bases the set value.
	/// </summary>
	/// <param name="vobject">Vobject.</param>
	/// <param name="vStrValue">V string value.</param>
	private bool _baseSetValue(ref object vobject, string vStrValue)
	{
		bool isBOlValue = false;
		CItem bObject = vobject as CItem;

		enum_CItemPrefabValue_Type vItemType = bObject.ItemType;
		// A None item logs and reports false. A label item takes the string as its text, and a
		// sprite item takes it as its sprite name.
		switch(vItemType)
		{
		case enum_CItemPrefabValue_Type.None:
			Debug.LogError("None type!!set value error!!");
			isBOlValue = false;
			break;
		case enum_CItemPrefabValue_Type.LabelString:
			CItemLabel vItemLab = bObject as CItemLabel;
			vItemLab.m_label.text = vStrValue;
			isBOlValue = true;
			break;
		case enum_CItemPrefabValue_Type.SpriteName:
			CItemSprite vItemSprite = bObject as CItemSprite;
			vItemSprite.m_Sprite.spriteName = vStrValue;
			isBOlValue = true;
			break;
		}
		return isBOlValue;
	}

	/// <summary>
	/// Cleans the hash table.
	/// </summary>
	public void CleanArray()
	{
		// After this, AssignmentValue logs and does nothing until InitCitemPrefab runs again.
		m_ArrayTable.Clear();
		m_hastTableCount = 0;
		ArrayLabelCount = 0;
		ArraySpriteCount = 0;

	}
}
