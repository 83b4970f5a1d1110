/*
 * Reads the level's road, map-group, item-block and item JSON text files through MyFileManager,
 * parses each into a model, and answers lookups against those models. initData loads only once,
 * while reloadData reloads every time it is called. Road data is loaded first, then map groups,
 * then item blocks and item data. Each getter delegates to the matching model, and the road,
 * item-block and item getters return null while their model is unset.
 */
using UnityEngine;
using LitJson;

public class AppLevelDataManager {
	
	public string levelKey;
	
	protected LevelMapGroupModel mapGroupM;
	protected LevelRoadDataGroupModel roadDataGroupM;
	protected LevelItemBlockGroupModel itemBlockDataGroupM;
	protected LevelItemDatasModel itemDatasM;
	
	/// <summary>
	/// Set at the start of reloadData, before any file is read; once true, initData does nothing.
	/// </summary>
	protected bool isInited = false;
	
	
	public AppLevelDataManager ()
	{
		
	}
	
	public void initData()
	{
		// Only the first initData call reads files; call reloadData to force a fresh read.
		if (isInited) {
			return;
		}
		
		reloadData ();
	}
	
	/// <summary>
	/// Clears the map and road models and marks the manager initialized, then loads data in order:
	/// road, map groups, then item blocks plus items. The item models are not cleared here; their
	/// loads overwrite them with new results.
	/// </summary>
	public void reloadData()
	{
		mapGroupM = null;
		roadDataGroupM = null;
		
		isInited = true;
		
		loadLevelRoadData ();
		
		loadLevelMapGroupData ();
		
		loadLevelItemBlockData ();
	}
	
	protected void loadLevelData()
	{
		string filename = "LevelData/levelData.simple.txt";
		
		string content = MyFileManager.readContentFromAppWithFilename (filename);
		
	}
	
	protected void loadLevelRoadData()
	{
		string filename = "LevelData/roadData.txt";
		
		string content = MyFileManager.readContentFromAppWithFilename (filename);
		
		roadDataGroupM = MyModel.modelWithJsonString<LevelRoadDataGroupModel> (content);
	}
	
	/// <summary>
	/// Reads two files: the item-block layouts go into itemBlockDataGroupM, then the item
	/// definitions go into itemDatasM, which getItemModelByPk searches.
	/// </summary>
	protected void loadLevelItemBlockData()
	{
		string filename = "LevelData/itemBlockData.txt";
		string content = MyFileManager.readContentFromAppWithFilename (filename);
		
		itemBlockDataGroupM = MyModel.modelWithJsonString<LevelItemBlockGroupModel> (content);
		
		
		filename = "LevelData/itemData.txt";
		content = MyFileManager.readContentFromAppWithFilename (filename);
		
		itemDatasM = MyModel.modelWithJsonString<LevelItemDatasModel> (content);
		
	}
	
	protected void loadLevelMapGroupData()
	{
		string filename = "LevelData/mapBlockGroup.simple_1.txt";
		
		string content = MyFileManager.readContentFromAppWithFilename (filename);
		mapGroupM = MyModel.modelWithJsonString<LevelMapGroupModel> (content);
	}
	
	
	/// <summary>
	/// Delegates straight to mapGroupM with no null check, so initData or reloadData must have run
	/// first.
	/// </summary>
	public LevelMapDataModel getMapDataModelByKey(string key)
	{
		return mapGroupM.mapDataModelOfKey (key);
	}
	
	/// <summary>
	/// Returns null before road data is loaded; otherwise the result comes from the group-then-bpk
	/// lookup in LevelRoadDataGroupModel.
	/// </summary>
	public LevelRoadBlockModel getRoadBlockModelByGroupAndBpk(string tgroup, string bpk)
	{
		if (roadDataGroupM == null) {
			return null;
		}
		return roadDataGroupM.roadBlockModelByGroupAndBpk (tgroup, bpk);
	}
	
	public LevelItemBlockModel getItemBlockModelByGroupAndBpk(string tgroup, string bpk)
	{
		if (itemBlockDataGroupM == null) {
			return null;
		}
		
		LevelItemBlockModel blockM = itemBlockDataGroupM.itemBlockModelByGroupAndBpk (tgroup, bpk);
		
		return blockM;
	}
	
	/// <summary>
	/// Returns null when item data is absent or the key is not in itemDatasM's dictionary.
	/// </summary>
	public LevelItemModel getItemModelByPk(string bpk)
	{
		if (itemDatasM == null) {
			return null;
		}
		
		LevelItemModel itemM = itemDatasM.itemModelOfKey (bpk);
		
		return itemM;
	}
	
}
