/*
 * Tracks the player's rally props as an ArrayList of UserPropListItemModel, each with a pk, an
 * owned count num and a usedNum counter. Three GameInfo.GoodsType values map to fixed pk strings;
 * lookups match by pk, and an item counts as available when num is above 0, whatever usedNum is.
 * The list comes from setList or is built by the update methods, and the reading methods return
 * false, 0 or null while it is null.
 */
using UnityEngine;
using System.Collections;

public class AppUserPropList
{
	private ArrayList rallyItemList; //UserPropListItemModel
    public AppUserPropList() {
    }
	
	public ArrayList getList ()
	{
		if (this.rallyItemList != null) {
			return this.rallyItemList;
		}
		return null;
	}
	
	public void setList (ArrayList list)
	{
		this.rallyItemList = list;
	}
	
	public bool checkItemInList (GameInfo.GoodsType t)
	{
		bool state = false;
		switch (t) {
		case GameInfo.GoodsType.ProtectShield:
			state = this.checkItemByPk ("itemShiled");
			break;
		case GameInfo.GoodsType.ItemStartboots:
			state = this.checkItemByPk ("itemStartboots");
			break;
		case GameInfo.GoodsType.ItemAddgasoline:
			state = this.checkItemByPk ("itemAddgasoline");
			break;
		default:
			state = false;
			break;
		}
		return state;
	}

	/// <summary>
	/// Adds useNum to usedNum of the first entry with this pk and num above 0, leaving num
	/// unchanged; returns false for a null list, an unmapped type or no stocked entry.
	/// </summary>
	public bool setItemNumByType (GameInfo.GoodsType t, int useNum = 1)
	{
		bool state = false;
		string tpk = string.Empty;
		if (this.rallyItemList == null) {
			Debug.LogWarning ("AppUserRallyItemList list is null");
			return state;
		}
		switch (t) {
		case GameInfo.GoodsType.ProtectShield:
			tpk = "itemShiled";
			break;
		case GameInfo.GoodsType.ItemStartboots:
			tpk = "itemStartboots";
			break;
		case GameInfo.GoodsType.ItemAddgasoline:
			tpk = "itemAddgasoline";
			break;
		default:
			tpk = string.Empty;
			break;
		}
		if (tpk != string.Empty) {
			foreach (UserPropListItemModel tModel in this.rallyItemList) {
				if (tModel.pk == tpk && tModel.num > 0) {
					tModel.usedNum += useNum;
					state = true;
					break;
				}
			}
		}
		return state;
	}
	
	private bool checkItemByPk (string pk)
	{
		bool state = false;
		if (this.rallyItemList == null) {
			Debug.LogWarning ("AppUserRallyItemList list is null");
			return state;
		}
		foreach (UserPropListItemModel tModel in this.rallyItemList) {
			if (tModel.pk == pk && tModel.num > 0) {
				state = true;
				break;
			}
		}
		return state;
	}
	
	/// <summary>
	/// Returns num of the first entry with this pk, without subtracting usedNum, or 0 when none
	/// matches.
	/// </summary>
	public int getItemNumByPk (string pk)
	{
		int num = 0;
		if (this.rallyItemList == null) {
			Debug.LogWarning ("AppUserRallyItemList list is null");
			return num;
		}
		foreach (UserPropListItemModel tModel in this.rallyItemList) {
			if (tModel.pk == pk) {
				num = tModel.num;
				break;
			}
		}
		return num;
	}
	
	public UserPropListItemModel getItemByPk (string pk)
	{
		UserPropListItemModel tModel = null;
		if (this.rallyItemList == null) {
			Debug.LogWarning ("AppUserRallyItemList list is null");
			return tModel;
		}
		foreach (UserPropListItemModel listItem in this.rallyItemList) {
			if (listItem.pk == pk) {
				tModel = listItem;
				break;
			}
		}
		return tModel;
	}
	
	/// <summary>
	/// Sets num of the first entry with this pk, clamping negatives to 0, so -3 becomes 0. With no
	/// match, or no list, a new entry is appended with an empty id, usedNum 0 and a placeholder
	/// name. An empty pk changes nothing and returns false.
	/// </summary>
	public bool updateItemNumByPk (string pk, int newNum)
	{
		bool state = false;
		bool addState = false;
		if (this.rallyItemList == null) {
			Debug.LogWarning ("AppUserRallyItemList list is null, so add a new UserPropListItemModel!!!");
		}
		if (pk != string.Empty) {
			if (this.rallyItemList != null) {
				foreach (UserPropListItemModel tModel in this.rallyItemList) {
					if (tModel.pk == pk) {
						tModel.num = newNum;
						if (tModel.num < 0) {
							tModel.num = 0;
						}
						addState = true;
						state = true;
						break;
					}
				}
			} else {
				this.rallyItemList = new ArrayList ();
			}
            
			if (!addState) {
				UserPropListItemModel tModel = new UserPropListItemModel ();
				tModel.id = string.Empty;
				tModel.pk = pk;
				tModel.num = newNum;
				if (tModel.num < 0) {
					tModel.num = 0;
				}
				tModel.name = "new buy prop";
				tModel.usedNum = 0;
				this.rallyItemList.Add (tModel);
				addState = true;
				state = true;
			}
		}
		return state;
	}
	
	/// <summary>
	/// Merges by pk, copying only num so usedNum is kept; every stored entry with a matching pk is
	/// updated, and unmatched update objects are appended themselves. Returns true only for a
	/// non-empty updateList.
	/// </summary>
	public bool updateItemNumByList (ArrayList updateList)
	{
		bool returnState = false;
		bool needIAppT = false;
		if (this.rallyItemList == null) {
			Debug.LogWarning ("AppUserRallyItemList list is null, so add a new list!!!");
		}
		
		if (updateList != null && updateList.Count > 0) {
			if (this.rallyItemList == null) {
				this.rallyItemList = new ArrayList ();
			}
			foreach (UserPropListItemModel tModel in updateList) {
				if (this.rallyItemList.Count > 0) {
					foreach (UserPropListItemModel listItem in this.rallyItemList) {
						if (listItem.pk == tModel.pk) {
							listItem.num = tModel.num;
							needIAppT = true;
							continue;
						}
					}
					if (!needIAppT) {
						this.rallyItemList.Add (tModel); // add new one
					}
					needIAppT = false;
				} else {
					this.rallyItemList.Add (tModel);
					continue;
				}
				
			}
			returnState = true;
		} else {
			returnState = false;
		}
		return returnState;
	}
	
	/// <summary>
	/// Sets usedNum to 0 on every entry, leaving num unchanged.
	/// </summary>
	public void resetPropListUsedNum ()
	{
		if (this.rallyItemList != null) {
			foreach (UserPropListItemModel rallyItemModel in this.rallyItemList) {
				rallyItemModel.usedNum = 0;
			}
			Debug.LogWarning ("AppUserPropList reset PropList UsedNum finish!!!");
		}
	}
}
