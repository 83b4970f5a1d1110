/*
 * Keeps the player's copilots in memory as a UserCopilotListModel whose ArrayList of
 * MyCopilotItemListModel entries is loaded from and saved to user_copilotList.txt through
 * MyFileManager and MyModel JSON. reloadData must run before the lookup and edit methods, because
 * they read myCopilotListModel.list without checking the model itself;
 * AppUserDataManager.curUserCopilotList does this on first access. Lookups scan the list linearly
 * by carId, carPk or copilot id. Edits change entries in place, and nothing reaches the file until
 * saveData.
 */
using UnityEngine;
using System.Collections;

public class AppUserCopilotList
{
	private UserCopilotListModel myCopilotListModel;

	public AppUserCopilotList ()
	{
	}

	protected string _getFilename ()
	{
		string filename = "user_copilotList.txt";
		return filename;
	}

	/// <summary>
	/// Returns the stored ArrayList itself, not a copy, so changes a caller makes to it are written
	/// by the next saveData; it is null before reloadData.
	/// </summary>
	public ArrayList getList ()
	{
		if (this.myCopilotListModel != null && this.myCopilotListModel.list != null) {
			return this.myCopilotListModel.list;
		}
		return null;
	}

	/// <summary>
	/// A missing or unparsable file yields a fresh model, and an absent list becomes an empty one,
	/// so after this call both the model and its list are non-null.
	/// </summary>
	public void reloadData ()
	{
		string filename = this._getFilename ();
		string userDataJsonContent = MyFileManager.readContentFromUserDataWithFilename (filename);
		this.myCopilotListModel = MyModel.modelWithJsonString<UserCopilotListModel> (userDataJsonContent);
		if (this.myCopilotListModel == null) {
			this.myCopilotListModel = new UserCopilotListModel ();
		}
		if (this.myCopilotListModel.list == null) {
			this.myCopilotListModel.list = new ArrayList ();
		}
	}
	
	/// <summary>
	/// Writes the whole model as JSON over the file; nothing is written if reloadData never ran.
	/// </summary>
	public void saveData ()
	{
		if (this.myCopilotListModel == null) {
			Debug.Log ("AppUserCopilotList saveData : this.myCopilotListModel == null");
			return;
		}
		string filename = this._getFilename ();
		string jsonData = this.myCopilotListModel.toJsonString ();
		MyFileManager.writeContentToUserDataWithFilename (jsonData, filename);
	}

	public void setList (ArrayList list)
	{
		this.myCopilotListModel.list = list;
	}

	/// <summary>
	/// Returns the first entry whose carId equals id, or null when none matches.
	/// </summary>
	public MyCopilotItemListModel getCopilotByCarId (string id)
	{
		MyCopilotItemListModel returnModel = null;
		if (this.myCopilotListModel.list == null) {
			returnModel = null;
			Debug.LogWarning ("myCopilotListModel list is null");
			return returnModel;
		}
		foreach (MyCopilotItemListModel tModel in this.myCopilotListModel.list) {
			if (tModel.carId == id) {
				returnModel = tModel;
				break;
			}
		}
		return returnModel;
	}
	
	/// <summary>
	/// Every entry with carId equal to id is visited without a break, so the last one decides. Each
	/// starts from e1.carProperty and switches to e2.carProperty when e2 exists and its carPkList
	/// holds pk; e.g. with e2.carPkList ["p1","p2"], pk "p2" gives e2's property and pk "p3" gives
	/// e1's.
	/// </summary>
	public CopilotEffectCarPropertyModel getCopilotPropertyByCarPk (string id, string pk)
	{
		CopilotEffectCarPropertyModel returnModel = null;
		if (this.myCopilotListModel.list == null) {
			returnModel = null;
			Debug.LogWarning ("myCopilotListModel list is null");
			return returnModel;
		}
		foreach (MyCopilotItemListModel tc in this.myCopilotListModel.list) {
			if (tc.carId == id) {
				returnModel = tc.copilotInfo.effect.e1.carProperty;
				if (tc.copilotInfo.effect.e2 != null)
				foreach (string tcc in tc.copilotInfo.effect.e2.carPkList) {
					if (tcc == pk) {
						returnModel = tc.copilotInfo.effect.e2.carProperty;
					}
				}
			}
		}
		
		if (returnModel == null) {
			Debug.LogWarning ("myCopilotListModel list has no match model");
		}
		return returnModel;
	}

	/// <summary>
	/// Both carId and carPk must match; the scan does not stop, so with duplicates the last match
	/// is returned.
	/// </summary>
	public CopilotInfoModel getCopilotInfoByCarIdPk (string carId, string carPk)
	{
		CopilotInfoModel returnModel = null;
		if (this.myCopilotListModel.list == null) {
			returnModel = null;
			Debug.LogWarning ("myCopilotListModel list is null");
			return returnModel;
		}
		foreach (MyCopilotItemListModel tc in this.myCopilotListModel.list) {
			if (tc.carId == carId && tc.carPk == carPk) {
				returnModel = tc.copilotInfo;
			}
		}
		
		if (returnModel == null) {
			Debug.LogWarning ("myCopilotListModel list has no match model");
		}
		return returnModel;
	}

	/// <summary>
	/// For each change entry, every stored copilot with the same id takes its carId and carPk; ids
	/// with no stored copilot are ignored, and true is returned even when nothing changed.
	/// </summary>
	public bool changeMyCopilotMatch (ArrayList list)
	{
		if (list == null || this.myCopilotListModel.list == null) {
			Debug.LogWarning ("myCopilotListModel list is null or para list is null");
			return false;
		}
		foreach (MyChangeCopilot tModel in list) {
			foreach (MyCopilotItemListModel tlistModel in this.myCopilotListModel.list) {
				if (tlistModel.id == tModel.id) {
					tlistModel.carId = tModel.carId;
					tlistModel.carPk = tModel.carPk;
					Debug.Log ("change copilot :" + tlistModel.name);
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Returns true for any non-empty id, whether or not a copilot was removed.
	/// </summary>
	public bool delMyCopilotByCopilotId (string copilotId)
	{
		if (copilotId == null || copilotId == "") {
			return false;
		}
		foreach (MyCopilotItemListModel tlistModel in this.myCopilotListModel.list) {
			if (tlistModel.id == copilotId) {
				Debug.LogWarning ("dele copilot :" + tlistModel.name + "_" + tlistModel.id + "_" + tlistModel.carId);
				// The break right after Remove is required: changing an ArrayList while foreach
				// enumerates it makes the next MoveNext throw.
				this.myCopilotListModel.list.Remove (tlistModel);
				break;
			}
		}
		return true;
	}

	public bool addCopilotToMyList (MyCopilotItemListModel model)
	{
		if (model == null || model.pk == null || model.id == null) {
			return false;
		}
		// A new copilot goes to the front of a non-empty list, so the most recently added one
		// comes first.
		if (this.myCopilotListModel.list == null || this.myCopilotListModel.list.Count == 0) {
			this.myCopilotListModel.list.Add (model);
		} else {
			this.myCopilotListModel.list.Insert (0, model);
		}
		return true;
	}
	
	
	/// <summary>
	/// Merges by copilot id: a stored entry with the same id has pk, name, carId, carPk and
	/// copilotInfo overwritten, otherwise the update object itself is appended. The inner continue
	/// does not end the scan, so duplicate ids are all updated. Example: stored ids [a, b] and
	/// update [b, c] give [a, b updated, c]. Returns true only when updateList is non-empty.
	/// </summary>
	public bool updateMyCopilotListByList (ArrayList updateList)
	{
		bool returnState = false;
		bool needIAppT = false;
		
		if (this.myCopilotListModel.list == null) {
			Debug.LogWarning ("MyCopilotListModel.list is null, so add a new list!!!");
		}
		if (myCopilotListModel == null) {
			myCopilotListModel = new UserCopilotListModel ();
		}
		
		if (updateList != null && updateList.Count > 0) {
			if (this.myCopilotListModel.list == null) {
				this.myCopilotListModel.list = new ArrayList ();
			}
			foreach (MyCopilotItemListModel tModel in updateList) {
				if (this.myCopilotListModel.list.Count > 0) {
					foreach (MyCopilotItemListModel listModel in this.myCopilotListModel.list) {
						if (listModel.id == tModel.id) {
							// update it
							listModel.pk = tModel.pk;
							listModel.name = tModel.name;
							listModel.carId = tModel.carId;
							listModel.carPk = tModel.carPk;
							listModel.copilotInfo = tModel.copilotInfo;
							needIAppT = true;
							continue;
						}
					}
					// needIAppT records whether any stored entry matched and is cleared before the
					// next update entry.
					if (!needIAppT) {
						this.myCopilotListModel.list.Add (tModel); // add new one
					}
					needIAppT = false;
				} else {
					this.myCopilotListModel.list.Add (tModel);
					continue;
				}
				
			}
			returnState = true;
		} else {
			returnState = false;
		}
		return returnState;
	}


}
