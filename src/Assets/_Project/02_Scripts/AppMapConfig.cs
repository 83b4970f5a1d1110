/*
 * Turns stored level data for one map into runtime block models for the game scene. reloadData
 * creates an AppLevelDataManager, looks up the map by mapPk, and builds one AppMapBlockModel for
 * each map block. Each block pairs a road block, resolved by group and bpk, with an item block
 * whose entries may expand into runs of copies. Index accessors then read the result and return
 * null when the index is out of range. initData loads only once, while reloadData rebuilds
 * everything on each call.
 */
using UnityEngine;
using System.Collections;

public class AppMapConfig  {
	public string mapGroup;
	public string mapPk;
	
	protected AppLevelDataManager levelDataMana;
	protected LevelMapDataModel mapDataModel;
	protected ArrayList blockList;
	protected bool isInited;
	
	/// <summary>
	/// The constructor only stores the keys; no data is loaded until initData or reloadData runs.
	/// </summary>
	public AppMapConfig(string mGroup,string mPk){
		mapGroup = mGroup;
		mapPk = mPk;
		
		isInited = false;
	}
	
	public void initData(){
		if(isInited){
			return;
		}
		
		reloadData();
	}
	
	public void reloadData(){
		// The flag is set before loading starts, so if the load throws partway, later initData
		// calls will not retry.
		isInited = true;
		
		levelDataMana = new AppLevelDataManager();
		levelDataMana.initData();
		
		Debug.Log ("(this.mapPk:"+this.mapPk);
		
		mapDataModel = levelDataMana.getMapDataModelByKey(this.mapPk);
		
		blockList = new ArrayList();
		
		ArrayList tList = mapDataModel.mapBlockList;
		if(tList == null){
			Debug.LogError ("mapBlockList is null");
		}
		// Each map block is added to blockList before its parts are filled. Its road or item part
		// can be null when the source reference is missing.
		foreach(LevelMapBlockModel tBlockModel in tList){
			AppMapBlockModel appBlockModel = new AppMapBlockModel();
			blockList.Add(appBlockModel);
			
			appBlockModel.roadBlockModel = makeAppMapRoadBlockModelWithLevelRoadBlockInMapBlockModel(tBlockModel.roadBlockModel);
			
			
			appBlockModel.itemBlockModel = makeAppMapItemBlockModelWithLevelItemBlockInMapBlockModel(tBlockModel.itemBlockModel);
		}
	}
	
	/// <summary>
	/// Copies the level model's fields into the app model and prefixes the prefab name with a
	/// folder, so "Road1" becomes "Prefabs/Road1".
	/// </summary>
	protected AppMapRoadBlockModel makeAppMapRoadBlockModelWithLevelRoadBlockModel(LevelRoadBlockModel rModel){
		AppMapRoadBlockModel tAppModel = AppMapRoadBlockModel.modelWithModel<AppMapRoadBlockModel>(rModel);
		tAppModel.prefabPath = "Prefabs/"+tAppModel.prefabName;
		return tAppModel;
	}
	
	protected AppMapRoadBlockModel makeAppMapRoadBlockModelWithLevelRoadBlockInMapBlockModel(LevelRoadBlockInMapBlockModel lBlockModel){
		if(lBlockModel == null){
			return null;
		}
		string mGroup = lBlockModel.group;
		string mBpk = lBlockModel.bpk;
		
		LevelRoadBlockModel rModel = levelDataMana.getRoadBlockModelByGroupAndBpk(mGroup,mBpk);
		
		AppMapRoadBlockModel tAppModel = makeAppMapRoadBlockModelWithLevelRoadBlockModel(rModel);
		
		return tAppModel;
	}
	
	/// <summary>
	/// Looks up the base item by ipk, then overlays this placement's property values onto the
	/// property of the model that the manager returned, and only then converts it. The overlay must
	/// come first so the app model carries the placement's values.
	/// </summary>
	protected AppMapItemModel makeAppMapItemModelWithLevelItemModel(LevelItemModel rModel){
		LevelItemModel tRModel = levelDataMana.getItemModelByPk(rModel.ipk);
		tRModel.property.fillWithModel(rModel.property);
		
		AppMapItemModel tAppModel = AppMapItemModel.modelWithModel<AppMapItemModel>(tRModel);
		tAppModel.prefabPath = "Prefabs/"+tAppModel.prefabName;
		return tAppModel;
	}
	
	protected AppMapItemBlockModel makeAppMapItemBlockModelWithLevelItemBlockInMapBlockModel(LevelItemBlockInMapBlockModel lBlockModel){
		if(lBlockModel == null){
			return null;
		}
		string mGroup = lBlockModel.group;
		string mBpk = lBlockModel.bpk;
		
		LevelItemBlockModel tLevelItemBlock = levelDataMana.getItemBlockModelByGroupAndBpk(mGroup,mBpk);
		if(tLevelItemBlock == null){
			return null;
		}
		
		int tSize = tLevelItemBlock.sizeOfItems();
		AppMapItemBlockModel tAppModel = new AppMapItemBlockModel();
		tAppModel.list = new ArrayList();
		
		LevelItemModel tLevelItemModel = null;
		AppMapItemModel tAppItemModel = null;
		
		for(int i = 0 ; i < tSize ; i++ ){
			tLevelItemModel = tLevelItemBlock.itemModelOfIndex(i);
			if(tLevelItemModel == null){
				continue;
			}
			
			// A missing, non-numeric, zero or negative len becomes 1, so the item is placed once
			// with no copies. A len of "4" gives the original plus three copies.
			string len = tLevelItemModel.len;
			int intLen = 0;
			if(!string.IsNullOrEmpty(len)){
				int.TryParse(len,out intLen);
			}
			
			if(intLen < 1){ intLen = 1; }
			
			Debug.Log ("== tlevelItemModel.ipk:"+tLevelItemModel.ipk+" i_len:"+ intLen);
			
			tAppItemModel = makeAppMapItemModelWithLevelItemModel(tLevelItemModel);
			tAppItemModel.ipk = tLevelItemModel.ipk;
			tAppItemModel.setPosString(tLevelItemModel.pos);
			
			if(tAppItemModel != null){
				tAppModel.list.Add(tAppItemModel);
			}
			
			// Tracks the most recently placed item, so each copy is positioned relative to the one
			// before it.
			AppMapItemModel primeAppItem = tAppItemModel;
			
			
			string tType = tLevelItemModel.type;
			// Arch run. With intLen 4 and a start at y 0, the end is 4 units further along z, and
			// the pivot is at the midpoint dropped by 1.2. Slerp sweeps the offsets from the pivot
			// at ratios 0.25, 0.5 and 0.75. z is then forced to start.z+1, +2 and +3, and y is
			// scaled by 0.8. The middle copy rises to about 0.91. No copy is placed at the end
			// point.
			if(tType == "arch"){
				Debug.Log ("====== start arch len :" + intLen);
				float arc_length = intLen * 1f;
				float arc_length_one = arc_length / intLen;
				Vector3 startPos = primeAppItem.getPosVector3();
				Vector3 endPos = startPos + new Vector3(0,0,arc_length);
				Vector3 midPos = (startPos + endPos) * 0.5f;
				midPos = midPos - new Vector3(0,1.2f,0);
				Vector3 startReal = startPos - midPos;
				Vector3 endReal = endPos - midPos;
				
				for(int dt = 1 ; dt < intLen ; dt++){
					float ratt = dt * 1f / intLen;
					Vector3 arcVetor3 = Vector3.Slerp(startReal,endReal,ratt);
					arcVetor3 += midPos;
					arcVetor3.z = startPos.z + dt * arc_length_one;
					arcVetor3.y *= 0.8f;
					tAppItemModel = makeAppMapItemModelWithLevelItemModel(tLevelItemModel);
					tAppItemModel.ipk = tLevelItemModel.ipk;
					tAppItemModel.setPosVector3(arcVetor3);
					
					if(tAppItemModel != null){
						tAppModel.list.Add(tAppItemModel);
					}
					primeAppItem = tAppItemModel;
				}
			}else{
				Debug.Log ("====== normal len :" + intLen);
				for(int k = 1 ; k < intLen ; k ++){
					tAppItemModel = makeAppMapItemModelWithLevelItemModel(tLevelItemModel);
					tAppItemModel.ipk = tLevelItemModel.ipk;
					
					Vector3 v3 = primeAppItem.getPosVector3();
					v3.z = v3.z + 3;
					tAppItemModel.setPosVector3(v3);
					
					if(tAppItemModel != null){
						tAppModel.list.Add(tAppItemModel);
					}
					primeAppItem = tAppItemModel;
				}
			}
		}
		
		return tAppModel;
	}
	
	/// <summary>
	/// Builds an opponent with fixed pk "3" and name "boss". Its stats are filled from the user's
	/// car property, so they match the player's car. With a null user car it keeps a fresh default
	/// property.
	/// </summary>
	public CarModel getBossCarModelWithUserCarModel(CarModel userCarModel){
		CarModel tBossModel = new CarModel();
		tBossModel.pk = "3";
		tBossModel.name = "boss";
		tBossModel.property = new CarPropertyModel();
		if(userCarModel != null){
			tBossModel.property = new CarPropertyModel();
			tBossModel.property.fillWithModel(userCarModel.property);
		}
		
		return tBossModel;
	}
	
	public int getBlockSize(){
		return (blockList != null)?blockList.Count : 0;
	}
	
	/// <summary>
	/// Valid indexes run from 0 to Count-1. Anything else, or a list that has not been built yet,
	/// yields null.
	/// </summary>
	protected  AppMapBlockModel getMapBlockModelOfIndex(int index){
		if(blockList == null){
			return null;
		}
		int tSize = getBlockSize();
		if(index < 0 || index > tSize - 1){
			return null;
		}
		AppMapBlockModel retAppModel = (AppMapBlockModel)blockList[index];
		return retAppModel;
	}
	
	public  AppMapRoadBlockModel getMapRoadBlockModelOfIndex(int index){
		AppMapBlockModel mBlockModel = getMapBlockModelOfIndex(index);
		if(mBlockModel == null){
			return null;
		}
		return mBlockModel.roadBlockModel;
	}
	public  AppMapItemBlockModel getMapItemBlockModelOfIndex(int index){
		AppMapBlockModel mBlockModel = getMapBlockModelOfIndex(index);
		if(mBlockModel == null){
			return null;
		}
		return mBlockModel.itemBlockModel;
	}
	
	/// <summary>
	/// Parses "x,y,z" as integers. Missing parts stay 0 and any parts beyond three are ignored, so
	/// "2,5" gives (2,5,0). int.Parse throws on a part like "1.5" or on an empty part.
	/// </summary>
	public Vector3 getPosVector3WithString(string pos){
		Vector3 retV3 = new Vector3(0,0,0);
		if(!string.IsNullOrEmpty(pos)){
			string[] nums = pos.Split(new char[]{','});
			int tLen = nums.Length;
			int x = 0;
			int y = 0;
			int z = 0;
			if(tLen > 0){
				x = int.Parse(nums[0]);
			}
			if(tLen > 1){
				y = int.Parse(nums[1]);
			}
			if(tLen > 2){
				z = int.Parse(nums[2]);
			}
			retV3 = new Vector3(x,y,z);
		}
		return retV3;
	}
}

/// <summary>
/// One entry of the built map, pairing a road block with an item block. reloadData does not set
/// size; only the JSON path fills it.
/// </summary>
public class AppMapBlockModel:MyModel{
	public AppMapRoadBlockModel roadBlockModel;
	public AppMapItemBlockModel itemBlockModel;
	public int size;
	
	public AppMapBlockModel() {
	}
	public override void fillWithJsonData (LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		
		setModelFieldFromJsonData<AppMapRoadBlockModel>("roadBlockModel" ,jData);
		setModelFieldFromJsonData<AppMapItemBlockModel>("itemBlockModel" ,jData);
		setFieldFromJsonData<int>("size" ,jData);
	}
}

/// <summary>
/// Holds the expanded list of AppMapItemModel placements for one block. itemModelOfIndex returns
/// null outside 0 to Count-1.
/// </summary>
public class AppMapItemBlockModel:MyModel{
	public ArrayList list;
	
	public AppMapItemBlockModel() {
	}
	
	public override void fillWithJsonData (LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		
		setArrayModelFromJsonData<AppMapItemModel>("list" ,jData);
	}
	
	public int sizeOfItems(){
		return (list != null)?list.Count : 0;
	}
	public AppMapItemModel itemModelOfIndex(int index){
		int tSize = sizeOfItems();
		if(index < 0 || index > tSize - 1){
			return null;
		}
		AppMapItemModel tAppModel = (AppMapItemModel)list[index];
		return tAppModel;
	}
}

/// <summary>
/// Keeps the pos string and _posVector3 in step. setPosString re-parses the string, and
/// setPosVector3 rewrites the string from the vector. Set position only through these two methods
/// so the string and the vector do not drift apart.
/// </summary>
public class AppMapItemModel:MyModel{
	public string ipk;
	public string pos;
	protected Vector3 _posVector3;
	public string prefabName;
	public string prefabPath;
	public AppMapItemPropertyModel property;
	
	public AppMapItemModel() {
	}
	
	public override void fillWithJsonData (LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("ipk" ,jData);
		setFieldFromJsonData<string>("pos" ,jData);
		setFieldFromJsonData<string>("prefabName" ,jData);
		setFieldFromJsonData<string>("prefabPath" ,jData);
		
		setModelFieldFromJsonData<AppMapItemPropertyModel>("property" ,jData);
		
		// Runs after the fields are read, so the cached vector matches the loaded pos string.
		setPosString(pos);
	}
	
	/// <summary>
	/// Uses the same integer parsing as getPosVector3WithString, and an empty or null pos yields
	/// the origin.
	/// </summary>
	protected void fixPosVector3(){
		if(!string.IsNullOrEmpty(pos)){
			string[] nums = pos.Split(new char[]{','});
			int tLen = nums.Length;
			_posVector3 = new Vector3();
			if(tLen > 0){
				_posVector3.x = int.Parse(nums[0]);
			}
			if(tLen > 1){
				_posVector3.y = int.Parse(nums[1]);
			}
			if(tLen > 2){
				_posVector3.z = int.Parse(nums[2]);
			}
		}else{
			_posVector3 = new Vector3(0,0,0);
		}
	}
	
	public Vector3 getPosVector3(){
		return _posVector3;
	}
	
	public void setPosVector3(Vector3 v){
		_posVector3 = v;
		
		// The float components are joined with commas using default formatting, so fractional arch
		// positions produce strings like "0,0.906,11".
		string tStrPos = _posVector3.x+","+_posVector3.y+","+_posVector3.z;
		if(!tStrPos.Equals(pos)){
			pos = tStrPos;
		}
	}
	
	public void setPosString(string str){
		pos = str;
		fixPosVector3();
	}
}

public class AppMapItemPropertyModel:LevelItemPropertyModel{
	public AppMapItemPropertyModel() {
	}
}

/// <summary>
/// Integer x, y and z read from JSON fields of the same names.
/// </summary>
public class AppMapPosVector3:MyModel{
	public int x;
	public int y;
	public int z;
	
	public AppMapPosVector3() {
	}
	
	public override void fillWithJsonData (LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<int>("x" ,jData);
		setFieldFromJsonData<int>("y" ,jData);
		setFieldFromJsonData<int>("z" ,jData);
	}
}

/// <summary>
/// Road block data read from JSON, including a nested propertyModel. When built by AppMapConfig,
/// prefabPath is set to the prefab name with the folder prefix.
/// </summary>
public class AppMapRoadBlockModel:MyModel{
	public string pk;
	public string prefabName;
	public string prefabPath;
	public int size;
	public AppMapRoadBlockPropertyModel propertyModel;
	
	public AppMapRoadBlockModel() {
	}
	
	public override void fillWithJsonData (LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("pk" ,jData);
		setFieldFromJsonData<string>("prefabName" ,jData);
		setFieldFromJsonData<string>("prefabPath" ,jData);
		setFieldFromJsonData<int>("size" ,jData);
		
		setModelFieldFromJsonData<AppMapRoadBlockPropertyModel>("propertyModel" ,jData);
	}
}

public class AppMapRoadBlockPropertyModel:MyModel{
	public AppMapRoadBlockPropertyModel() {
	}
}
