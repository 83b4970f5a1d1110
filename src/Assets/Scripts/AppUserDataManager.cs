/*
 * Static hub for the current player's data: it holds the user id and token, lazily creates the
 * per-player stores for profile, cars, car parts, copilots and rally props, and writes them back
 * in saveData. Profile, car list and car parts are keyed by curUserId; a null id becomes
 * "default", and after the id changes the next accessor call builds and reloads a new store. The
 * copilot list is loaded once, and the rally prop list is created empty without loading.
 * updateUserResources sorts server resource results by type and merges each group into its store,
 * while checkUserOpenFeature gates features by player level.
 */
using UnityEngine;
using System.Collections;

public static class AppUserDataManager
{
	public static string curUserId;
	public static string curUserToken;
	public enum GameFeatureType
	{
		copilot,
		rally,
		compitition,
		task,
		upCar,
		life,
	}
	/// <summary>
	/// Compares the player's level with a fixed threshold per feature: task 2, copilot 3, upCar 4,
	/// rally 5, compitition 6; life and any other value give state 1. Example: level 4 gives state
	/// 1 for task, copilot and upCar and 0 for rally and compitition. msg is never set here.
	/// </summary>
	public static UserGameFeatureInfoModel checkUserOpenFeature(GameFeatureType type)
	{
		UserGameFeatureInfoModel tModel = new UserGameFeatureInfoModel();
		switch (type) {
		case GameFeatureType.task:
			if (AppUserDataManager.curUserDataInfo().userModel.level < 2) {
                tModel.state = 0;
			} else {
                tModel.state = 1;
            }
            break;
		case GameFeatureType.copilot:
			if (AppUserDataManager.curUserDataInfo().userModel.level < 3) {
                tModel.state = 0;
			} else {
                tModel.state = 1;
            }
            break;
		case GameFeatureType.compitition:
			if (AppUserDataManager.curUserDataInfo().userModel.level < 6) {
                tModel.state = 0;
			} else {
                tModel.state = 1;
            }
            break;
		case GameFeatureType.rally:
			if (AppUserDataManager.curUserDataInfo().userModel.level < 5) {
                tModel.state = 0;
			} else {
                tModel.state = 1;
            }
            break;
		case GameFeatureType.upCar:
			if (AppUserDataManager.curUserDataInfo().userModel.level < 4) {
                tModel.state = 0;
			} else {
                tModel.state = 1;
            }
            break;
		default:
			tModel.state = 1;
			break;
		}
		return tModel;
	}
	
	/// <summary>
	/// Builds fixed upper bounds for car property display as a new object on each call.
	/// </summary>
	public static SetCarPropertyUIParam getMaxUIParamForCar ()
	{
		SetCarPropertyUIParam paramInfo = new SetCarPropertyUIParam () {
			level = 30,
			maxSpeed = 500,
			acceleration = 500,
			hp = 2000,
			attack = 100,
			defense = 100,
			power = 100,
			agility = 20
		};
		return paramInfo;
	}

	/// <summary>
	/// Backing fields for the accessors below; saveData writes only those that are non-null.
	/// </summary>
	public static AppUserDataInfo mAppUserDataManager_curAppUserDataInfo;
	public static AppUserCarList mAppUserDataManager_curAppUserCarList;
	public static AppUserPropList mAppUserDataManager_curAppUserRallyItemList;
	public static AppUserCopilotList mAppUserDataManager_curAppUserCopilotList;
	public static AppUserCarPartsList mAppUserDataManager_curAppUserCarPartsList;
	public static UserPresentModel curUserPresentation;

	/// <summary>
	/// Creates the prop list on first use without loading anything; it is neither keyed by user id
	/// nor saved by saveData.
	/// </summary>
	public static AppUserPropList curUserRallyItemList ()
	{
		if (AppUserDataManager.mAppUserDataManager_curAppUserRallyItemList == null) {
			AppUserDataManager.mAppUserDataManager_curAppUserRallyItemList = new AppUserPropList ();
		}
		return AppUserDataManager.mAppUserDataManager_curAppUserRallyItemList;
	}
	
	/// <summary>
	/// Loaded from file once on first use; unlike the profile, car and car part stores it is not
	/// rebuilt when curUserId changes.
	/// </summary>
	public static AppUserCopilotList curUserCopilotList ()
	{
		if (AppUserDataManager.mAppUserDataManager_curAppUserCopilotList == null) {
			AppUserDataManager.mAppUserDataManager_curAppUserCopilotList = new AppUserCopilotList ();
			AppUserDataManager.mAppUserDataManager_curAppUserCopilotList.reloadData ();
		}
		return AppUserDataManager.mAppUserDataManager_curAppUserCopilotList;
	}

	public static AppUserCarPartsList curUserCarPartsList ()
	{
		if (AppUserDataManager.curUserId == null) {
			AppUserDataManager.curUserId = "default";
		}
		// A store built for another user id is dropped and a new one is loaded for the current id;
		// this method does not save the old one first.
		if (AppUserDataManager.mAppUserDataManager_curAppUserCarPartsList == null || AppUserDataManager.mAppUserDataManager_curAppUserCarPartsList.userId != AppUserDataManager.curUserId) {
			AppUserDataManager.mAppUserDataManager_curAppUserCarPartsList = new AppUserCarPartsList ();
			AppUserDataManager.mAppUserDataManager_curAppUserCarPartsList.userId = AppUserDataManager.curUserId;
			AppUserDataManager.mAppUserDataManager_curAppUserCarPartsList.reloadData ();
			Debug.Log ("mAppUserDataManager_curAppUserCarPartsList.reloadData();");
		}
		return AppUserDataManager.mAppUserDataManager_curAppUserCarPartsList;
	}

	/// <summary>
	/// Reloading the profile also loads the car list, because AppUserDataInfo.reloadData resolves
	/// the current car through curUserCarList.
	/// </summary>
	public static AppUserDataInfo curUserDataInfo ()
	{
		if (AppUserDataManager.curUserId == null) {
			AppUserDataManager.curUserId = "default";
		}
		if (AppUserDataManager.mAppUserDataManager_curAppUserDataInfo == null || AppUserDataManager.mAppUserDataManager_curAppUserDataInfo.userId != AppUserDataManager.curUserId) {
			AppUserDataManager.mAppUserDataManager_curAppUserDataInfo = new AppUserDataInfo ();
			AppUserDataManager.mAppUserDataManager_curAppUserDataInfo.userId = AppUserDataManager.curUserId;
			AppUserDataManager.mAppUserDataManager_curAppUserDataInfo.reloadData ();
		}
		return AppUserDataManager.mAppUserDataManager_curAppUserDataInfo;
	}
	
	public static void fillCurUserInfo (UserInfoModel uModel)
	{
		if (uModel == null) {
			return;
		}
		AppUserDataInfo appUserDataInfo = AppUserDataManager.curUserDataInfo ();
		if (appUserDataInfo.userModel == null) {
			appUserDataInfo.userModel = new UserInfoModel ();
		}
		appUserDataInfo.userModel.fillWithModel (uModel);
	}
	
	public static void fillCurUserCarInfo (CarModel cModel)
	{
		if (cModel == null) {
			return;
		}
		AppUserDataInfo tAppUserDataInfo = AppUserDataManager.curUserDataInfo ();
		// With no current car, a blank CarModel is first assigned through the property setter,
		// which also writes its id into userModel.curCarId; fillWithModel then copies cModel's
		// values into it.
		if (tAppUserDataInfo.curCarModel == null) {
			tAppUserDataInfo.curCarModel = new CarModel ();
		}
		tAppUserDataInfo.curCarModel.fillWithModel (cModel);
	}
	
	public static AppUserCarList curUserCarList ()
	{
		if (AppUserDataManager.curUserId == null) {
			AppUserDataManager.curUserId = "default";
		}
		Debug.Log ("curUserCarList curUserId:" + AppUserDataManager.curUserId);
		if (AppUserDataManager.mAppUserDataManager_curAppUserCarList == null || AppUserDataManager.mAppUserDataManager_curAppUserCarList.userId != AppUserDataManager.curUserId) {
			AppUserDataManager.mAppUserDataManager_curAppUserCarList = new AppUserCarList ();
			AppUserDataManager.mAppUserDataManager_curAppUserCarList.userId = AppUserDataManager.curUserId;
			AppUserDataManager.mAppUserDataManager_curAppUserCarList.reloadData ();
			Debug.Log ("mAppUserDataManager_curAppUserCarList.reloadData();");
		}
		return AppUserDataManager.mAppUserDataManager_curAppUserCarList;
	}
	
	/// <summary>
	/// Also stores the id through AppDefaultData; the keyed stores switch to this id at their next
	/// accessor call.
	/// </summary>
	public static void setCurUserId (string userId)
	{
		AppUserDataManager.curUserId = userId;
		AppDefaultData.setUserId (userId);
	}
	
	public static void setCurUserToken (string token)
	{
		AppUserDataManager.curUserToken = token;
		AppDefaultData.setUserToken (token);
	}
	
	/// <summary>
	/// Only stores that have been created are saved; the rally prop list is not saved here.
	/// </summary>
	public static void saveData ()
	{
		if (AppUserDataManager.mAppUserDataManager_curAppUserDataInfo != null) {
			AppUserDataManager.mAppUserDataManager_curAppUserDataInfo.saveData ();
		}
		if (AppUserDataManager.mAppUserDataManager_curAppUserCarList != null) {
			AppUserDataManager.mAppUserDataManager_curAppUserCarList.saveData ();
		}
		if (AppUserDataManager.mAppUserDataManager_curAppUserCopilotList != null) {
			AppUserDataManager.mAppUserDataManager_curAppUserCopilotList.saveData ();
		}
		if (AppUserDataManager.mAppUserDataManager_curAppUserCarPartsList != null) {
			AppUserDataManager.mAppUserDataManager_curAppUserCarPartsList.saveData ();
		}
	}
	
	/// <summary>
	/// Copies the player's name and level and the current car's name, level and pk, so the profile
	/// must have a userModel and a current car.
	/// </summary>
	public static void getUserJoinPkMatchInfo (ref CUserJoinPkMatchInfo info)
	{
		info.userName = AppUserDataManager.curUserDataInfo ().userModel.name;
		info.userLevel = AppUserDataManager.curUserDataInfo ().userModel.level;
		info.userCarName = AppUserDataManager.curUserDataInfo ().curCarModel.name;
		info.userCarLevel = AppUserDataManager.curUserDataInfo ().curCarModel.level;
		info.userCarPk = AppUserDataManager.curUserDataInfo ().curCarModel.pk;
	}
	
	/// <summary>
	/// Splits server results by their type string into prop, carparts, car and copilot groups; an
	/// unknown type or a missing payload is logged and skipped. Each non-empty group is merged into
	/// its store through that store's update method, and the accessors create and load stores as
	/// needed. Returns false only for a null or empty input.
	/// </summary>
	public static bool updateUserResources (ArrayList newResList)
	{
		if (newResList == null || newResList.Count == 0) {
			return false;
		} else {
			ArrayList tPropList = new ArrayList ();
			ArrayList tCarpartsList = new ArrayList ();
			ArrayList tCopilotList = new ArrayList ();
			ArrayList tCarList = new ArrayList ();
			// Every element must be a MyResultFromServerUserResources; any other object makes the
			// foreach cast throw InvalidCastException.
			foreach (MyResultFromServerUserResources tModel in newResList) {
				if (tModel.type == "prop") {
					if (tModel.propInfo != null) {
						tPropList.Add (tModel.propInfo);
					} else {
						Debug.LogError ("updateUserResources type is prop, but propInfo is null");
					}
				} else if (tModel.type == "carparts") {
					if (tModel.carpartsInfo != null) {
						tCarpartsList.Add (tModel.carpartsInfo);
					} else {
						Debug.LogError ("updateUserResources type is carparts, but carpartsInfo is null");
					}
				} else if (tModel.type == "car") {
					if (tModel.carInfo != null) {
						tCarList.Add (tModel.carInfo);
					} else {
						Debug.LogError ("updateUserResources type is car, but carInfo is null");
					}
				} else if (tModel.type == "copilot") {
					if (tModel.copilotInfo != null) {
						tCopilotList.Add (tModel.copilotInfo);
					} else {
						Debug.LogError ("updateUserResources type is copilot, but copilotInfo is null");
					}
				} else {
					Debug.LogError ("updateUserResources newResList type error!!!");
				}
			}
			if (AppUserDataManager.curUserCarList () != null && tCarList.Count > 0) {
				bool tstate = AppUserDataManager.curUserCarList ().updateMyCarListByList (tCarList);
				Debug.LogWarning ("updateUserResources update AppUserCarList state : " + tstate);
			}
			if (AppUserDataManager.curUserCopilotList () != null && tCopilotList.Count > 0) {
				bool tstate = AppUserDataManager.curUserCopilotList ().updateMyCopilotListByList (tCopilotList);
				Debug.LogWarning ("updateUserResources update AppUserCopilotList state : " + tstate);
			}
			if (AppUserDataManager.curUserCarPartsList () != null && tCarpartsList.Count > 0) {
				bool tstate = AppUserDataManager.curUserCarPartsList ().updateMyCarPartsListByList (tCarpartsList);
				Debug.LogWarning ("updateUserResources update AppUserCarPartsList state : " + tstate);
			}
			if (AppUserDataManager.curUserRallyItemList () != null && tPropList.Count > 0) {
				bool tstate = AppUserDataManager.curUserRallyItemList ().updateItemNumByList (tPropList);
				Debug.LogWarning ("updateUserResources update AppUserPropList state : " + tstate);
			}
		}
		return true;
	}
}
