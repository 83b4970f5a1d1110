/*
 * Wraps each call to AppService.defaultService() in a small action type built on
 * MyControllerAction, and writes the reply into the app's static data stores. Every action follows
 * the same path. The constructor passes a MonoBehaviour to initWithMonoBehaviour. doThread makes
 * one service call and leaves the reply in threadResultObj. doFinish casts that reply back, copies
 * it to resultObj, and on success copies its fields into AppUserDataManager, AppShopDataManager,
 * AppFubenDataManager or GameInfo. A caller must set any public request field before doThread and
 * run doThread before doFinish. When the reply is missing, of the wrong type or not successful,
 * doFinish returns false and changes no store.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Holds no state of its own and only groups the nested action types, so each one is created as new
/// AppActions.Name(behaviour). The constructor does nothing.
/// </summary>
class AppActions {

	public AppActions() {

	}

    /// <summary>
    /// Fetches the current user's check-in reply. It is the widest user refresh here: it sets the
    /// id, profile, token, presentation, first-pay flag and current car, then saves.
    /// </summary>
    public class CheckUser : MyControllerAction {

        public CheckUser(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        /// <summary>
        /// Takes no request object, so it can run without setup beyond the constructor. The reply
        /// is stored as a plain object, which is why doFinish has to cast it back.
        /// </summary>
        public override void doThread() {
            Debug.Log("AppActionForCheckUser doThread");

            AppServiceCheckUserRespone r = AppService.defaultService().checkUser();
            threadResultObj = r;
        }

        /// <summary>
        /// Reads back what doThread stored. If doThread has not run, threadResultObj holds whatever
        /// it held before, and the as cast yields null for a null or differently typed value, so
        /// the method returns false.
        /// </summary>
        public override bool doFinish() {
            AppServiceCheckUserRespone r = threadResultObj as AppServiceCheckUserRespone;
            // resultObj is copied before the success test, so a caller can read the raw reply,
            // failed or not, even when this returns false.
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;
                CarModel curCarModel = r.userCarInfo;

                // A successful reply without userInfo leaves the stored id and profile unchanged,
                // but the remaining steps still run and the method still returns true.
                if (userModel != null) {
                    // The id is stored before curUserDataInfo() is fetched on the next line, so
                    // the fill goes to whatever record that call returns after the id change.
                    AppUserDataManager.setCurUserId(userModel.id);
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }

                // A null or empty token only produces an error log. The previously stored token
                // stays in place and the action is still reported as a success.
                if(r.token!=null && r.token!=string.Empty){
					AppUserDataManager.setCurUserToken(r.token);
				}else {
					Debug.LogError("check user resp token is null!!!");
				}

                // The presentation object is kept by reference in a static field and logged as
                // JSON at warning level. If it is missing, the old presentation stays and an error
                // is logged.
                if (r.presentation != null) {
                    AppUserDataManager.curUserPresentation = r.presentation;
                    Debug.LogWarning(r.presentation.toJsonString());
                }
                else {
                    Debug.LogError("check user resp presentation is null!!!");
                }

                // Only a non-empty string overwrites the flag. For example, a reply with
                // showFirstPay "" or null leaves GameInfo.curUserIsFirstPay at its earlier value.
                if(r.showFirstPay != null && r.showFirstPay != string.Empty) {
                    GameInfo.curUserIsFirstPay = r.showFirstPay;
                }
                // The car model is assigned straight into curCarModel here, whereas SetUserInfo
                // and ChangeCurCar go through AppUserDataManager.fillCurUserCarInfo.
                if(curCarModel != null) {
                    AppUserDataManager.curUserDataInfo().curCarModel = curCarModel;
                }
                // A single save runs after every write into curUserDataInfo() above. It also runs
                // when userInfo and the car were both absent from the reply.
                AppUserDataManager.curUserDataInfo().saveData();

                return true;
            }
            else {
                return false;
            }
        }   
    }



    /// <summary>
    /// Refreshes only the user profile from the server. Unlike CheckUser, it leaves the token,
    /// presentation, first-pay flag and car alone.
    /// </summary>
    public class GetSynUserInfo : MyControllerAction {

        public GetSynUserInfo(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceSynUserInfoRespone r = AppService.defaultService().getSynUserInfo();
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceSynUserInfoRespone r = threadResultObj as AppServiceSynUserInfoRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;

                if (userModel != null) {
                    // The same order as CheckUser: the id first, then the fill on the record
                    // returned after it.
                    AppUserDataManager.setCurUserId(userModel.id);
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }
                // The two log lines bracket saveData, so if the save throws or stalls, the log
                // shows the "before" line without the "after" line.
                Debug.Log("before AppUserDataManager.curUserDataInfo().saveData()");
                AppUserDataManager.curUserDataInfo().saveData();
                Debug.Log("after AppUserDataManager.curUserDataInfo().saveData()");

                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Sends a profile change and applies the returned profile and car. It needs request set before
    /// doThread, because the field is handed to the service as it is.
    /// </summary>
    public class SetUserInfo : MyControllerAction {

        /// <summary>
        /// This is the payload for setUserInfo. It is public and is not checked here, so whatever
        /// value is set when doThread runs is what gets sent.
        /// </summary>
        public AppServiceSetUserInfoRequest request;

        public SetUserInfo(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceSetUserInfoRespone r = AppService.defaultService().setUserInfo(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceSetUserInfoRespone r = threadResultObj as AppServiceSetUserInfoRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;
                CarModel userCarModel = r.userCarInfo;

                if (userModel != null) {
                    AppUserDataManager.setCurUserId(userModel.id);
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }

                // The returned car goes through fillCurUserCarInfo rather than a direct
                // assignment, and only when the reply carries one.
                if (userCarModel != null) {
                    AppUserDataManager.fillCurUserCarInfo(userCarModel);
                }

                // The save runs on every successful reply, including one that carried neither a
                // profile nor a car.
                AppUserDataManager.curUserDataInfo().saveData();
                return true;
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Loads the user's owned resources in one call: cars, copilots, rally props and car parts,
    /// each sent to its own list store.
    /// </summary>
    public class GetUserResList : MyControllerAction {

        public AppServiceGetUserResListRequest request;

        public GetUserResList(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetUserResListRespone r = AppService.defaultService().getUserResList(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetUserResListRespone r = threadResultObj as AppServiceGetUserResListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {

                // The car list is handed to resetCarList and saved without a null check, unlike
                // copilotList and propList below. How a null list is handled depends on
                // resetCarList.
                ArrayList carList = r.carList;
                AppUserDataManager.curUserCarList().resetCarList(carList);
                AppUserDataManager.curUserCarList().saveData();

                ArrayList copilotList = r.copilotList;
                // The copilot store is replaced and saved only when the reply carries a list. A
                // null list keeps the earlier copilots.
                if (copilotList != null) {
                    AppUserDataManager.curUserCopilotList().setList(copilotList);
                    AppUserDataManager.curUserCopilotList().saveData();
                }

                // Props go into the rally item store. No saveData call follows for that store
                // here, unlike for cars, copilots and parts.
                if (r.propList != null)
                {
                    AppUserDataManager.curUserRallyItemList().setList(r.propList);
                }

                Debug.LogWarning("GetMyCarPartsList action doFinish begin.....");
                // carpartsList is passed to setList and then saved without a null check. The
                // warning-level logs mark the start and end of this step and reuse the label of
                // GetMyCarPartsList.
                AppUserDataManager.curUserCarPartsList().setList(r.carpartsList);
                AppUserDataManager.curUserCarPartsList().saveData();
                Debug.LogWarning("GetMyCarPartsList action doFinish end.....");

                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Replaces the owned-car store only, using the reply's list, and touches no other user data.
    /// </summary>
    public class GetUserCarList : MyControllerAction {

        public GetUserCarList(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetUserCarListRespone r = AppService.defaultService().getUserCarList();
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetUserCarListRespone r = threadResultObj as AppServiceGetUserCarListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {

                ArrayList list = r.list;

                // The whole reply list goes to resetCarList, followed by a save. There is no null
                // check, as in GetUserResList.
                AppUserDataManager.curUserCarList().resetCarList(list);
                AppUserDataManager.curUserCarList().saveData();

                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Asks the server to switch the current car. It needs request set before doThread.
    /// </summary>
    public class ChangeCurCar : MyControllerAction {
        public AppServiceChangeCurCarRequest request;

        public ChangeCurCar(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceChangeCurCarRespone r = AppService.defaultService().changeCurCar(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceChangeCurCarRespone r = threadResultObj as AppServiceChangeCurCarRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {

                // The reply's userCarInfo is applied as the current car through
                // fillCurUserCarInfo. When it is absent, the stored current car stays as it was.
                CarModel carModel = r.userCarInfo;
                if (carModel != null) {
                    AppUserDataManager.fillCurUserCarInfo(carModel);
                }

                // The user data is saved even when no car came back, so the save also covers
                // earlier changes to curUserDataInfo().
                AppUserDataManager.curUserDataInfo().saveData();

                return true;
            }
            else {
                return false;
            }
        }
    }



    /// <summary>
    /// Sends a car update and merges the returned profile and car into the stores. No save call
    /// follows in this action.
    /// </summary>
    public class UpdateUserCar : MyControllerAction {
        public AppServiceUpdateUserCarRequest request;

        public UpdateUserCar(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceUpdateUserCarRespone r = AppService.defaultService().updateUserCar(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceUpdateUserCarRespone r = threadResultObj as AppServiceUpdateUserCarRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null) {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }

                // The car is looked up in the owned list by the id the reply itself carries, not
                // by anything in request.
                CarModel carModel = r.carInfo;
                if(carModel != null) {
                    AppUserDataManager.curUserCarList().updateCarModelById(carModel, carModel.id);
                }
                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Updates one car's properties on the server, then applies the returned profile and car.
    /// </summary>
    public class UpdateUserCarProperty : MyControllerAction {
        public AppServiceUpdateUserCarPropertyRequest request;

        public UpdateUserCarProperty(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceUpdateUserCarPropertyRespone r = AppService.defaultService().updateUserCarProperty(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceUpdateUserCarPropertyRespone r = threadResultObj as AppServiceUpdateUserCarPropertyRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null) {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }

                CarModel carModel = r.carInfo;
                if (carModel != null) {
                    // The key comes from request.carId, not from the returned car. So request must
                    // still hold the same object when doFinish runs, or the update lands on
                    // whatever id the field then has.
                    AppUserDataManager.curUserCarList().updateCarModelById(carModel, request.carId);
                }
                return true;
            }
            else {
                return false;
            }
        }
    }
    

    /// <summary>
    /// Only fetches data. No store is written, so the caller reads the level info from resultObj
    /// after a true result.
    /// </summary>
    public class GetCarUpLevelInfo : MyControllerAction {
        public AppServiceGetCarUpLevelInfoRequest request;

        public GetCarUpLevelInfo(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetCarUpLevelInfoRespone r = AppService.defaultService().getCarUpLevelInfo(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetCarUpLevelInfoRespone r = threadResultObj as AppServiceGetCarUpLevelInfoRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                return true;
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Resets a car's level. Its reply type is the same one UpdateUserCarProperty uses, so doThread
    /// and doFinish must name the same type; a mismatch would make the as cast yield null and the
    /// action report failure.
    /// </summary>
    public class ResetUserCarLevel : MyControllerAction {
        public AppServiceResetUserCarLevelRequest request;

        public ResetUserCarLevel(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceUpdateUserCarPropertyRespone r = AppService.defaultService().resetUserCarLevel(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceUpdateUserCarPropertyRespone r = threadResultObj as AppServiceUpdateUserCarPropertyRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {

                // A returned profile replaces the cached user fields. A missing one leaves them as
                // they were.
                UserInfoModel userModel = r.userInfo;
                if (userModel != null) {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }

                CarModel carModel = r.carInfo;
                if (carModel != null) {
                    // As in UpdateUserCarProperty, the car is keyed by request.carId, so request
                    // must still be set when doFinish runs.
                    AppUserDataManager.curUserCarList().updateCarModelById(carModel, request.carId);
                }
                return true;
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Uses the same request and reply types as UpdateUserCar but calls
    /// updateUserCarCarGaizhuangLevel. On top of the profile and car, it also applies a resource
    /// list.
    /// </summary>
    public class UpdateUserCarCarGaizhuangLevel : MyControllerAction {
        public AppServiceUpdateUserCarRequest request;

        public UpdateUserCarCarGaizhuangLevel(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceUpdateUserCarRespone r = AppService.defaultService().updateUserCarCarGaizhuangLevel(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceUpdateUserCarRespone r = threadResultObj as AppServiceUpdateUserCarRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null) {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }

                CarModel carModel = r.carInfo;
                if (carModel != null) {
                    // The car is keyed by its own returned id, as in UpdateUserCar.
                    AppUserDataManager.curUserCarList().updateCarModelById(carModel, carModel.id);
                }

                // The resource list is applied only when present. A null list leaves resources
                // untouched.
                if (r.userResList != null)
                {
                    AppUserDataManager.updateUserResources(r.userResList);
                }
                return true;
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Loads the shop's car catalogue into AppShopDataManager, separate from the user's owned cars
    /// in AppUserDataManager.
    /// </summary>
    public class GetShopCarList : MyControllerAction {

        public GetShopCarList(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetShopCarListRespone r = AppService.defaultService().getShopCarList();
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetShopCarListRespone r = threadResultObj as AppServiceGetShopCarListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {

                ArrayList list = r.list;

                // getCarList() is called once for the reset and once for the save. Both calls have
                // to return the same list object for the saved data to match the reset.
                AppShopDataManager.getCarList().resetCarList(list);
                AppShopDataManager.getCarList().saveData();

                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Fetches the gem shop listing for request. Nothing is cached; the caller reads resultObj.
    /// </summary>
    public class GetShopGemList : MyControllerAction {
        public AppServiceGetShopGemListRequest request;

        public GetShopGemList(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetShopGemListRespone r = AppService.defaultService().getShopGemList(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetShopGemListRespone r = threadResultObj as AppServiceGetShopGemListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Fetches the gold shop listing with no request. Only success or failure is reported, and the
    /// data stays in resultObj.
    /// </summary>
    public class GetShopGoldList : MyControllerAction {

        public GetShopGoldList(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetShopGoldListRespone r = AppService.defaultService().getShopGoldList();
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetShopGoldListRespone r = threadResultObj as AppServiceGetShopGoldListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Fetches the prop shop listing. No store is written here; the owned props are updated by
    /// BuyShopItem and GetRallyItemList instead.
    /// </summary>
    public class GetShopPropList : MyControllerAction {

        public GetShopPropList(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetShopPropListRespone r = AppService.defaultService().getShopPropList();
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetShopPropListRespone r = threadResultObj as AppServiceGetShopPropListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                return true;
            }
            else {
                return false;
            }
        }
    }



    /// <summary>
    /// Fetches the Tili shop listing. No store is written, and the caller reads resultObj.
    /// </summary>
    public class GetShopTiliList : MyControllerAction {

        public GetShopTiliList(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetShopTiliListRespone r = AppService.defaultService().getShopTiliList();
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetShopTiliListRespone r = threadResultObj as AppServiceGetShopTiliListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                return true;
            }
            else {
                return false;
            }
        }
    }



    /// <summary>
    /// Buys a car from the shop. On success it adds the car to the owned list and makes it the
    /// current car.
    /// </summary>
    public class BuyShopCar : MyControllerAction {
        /// <summary>
        /// The payload for buyShopCar, held in a field named reques. The other shop purchase
        /// actions use the same field name.
        /// </summary>
        public AppServiceBuyShopCarRequest reques;

        public BuyShopCar(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceBuyShopCarRespone r = AppService.defaultService().buyShopCar(reques);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceBuyShopCarRespone r = threadResultObj as AppServiceBuyShopCarRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null) {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }

                CarModel carModel = r.carInfo;
                if (carModel != null) {
                    // The car is added to the owned list before it becomes curCarModel, and both
                    // use the same returned object. No save call follows in this action.
                    AppUserDataManager.curUserCarList().addCarModel(carModel);
                    AppUserDataManager.curUserDataInfo().curCarModel = carModel;
                }

                return true;
            }
            else {
                return false;
            }
        }
    }




    /// <summary>
    /// Gets an order number for a payment. Nothing is stored locally, so the caller takes the
    /// number from resultObj after a true result.
    /// </summary>
    public class GetPayOrderNumber : MyControllerAction {
        public AppServiceGetPayOrderNumberRequest reques;

        public GetPayOrderNumber(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetPayOrderNumberRespone r = AppService.defaultService().getPayOrderNumber(reques);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetPayOrderNumberRespone r = threadResultObj as AppServiceGetPayOrderNumberRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                return true;
            }
            else {
                return false;
            }
        }
    }






    /// <summary>
    /// Buys gems. Only the returned profile is applied, which is where any changed balances would
    /// arrive.
    /// </summary>
    public class BuyShopGem : MyControllerAction {
        public AppServiceBuyShopGemRequest reques;

        public BuyShopGem(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceBuyShopGemRespone r = AppService.defaultService().buyShopGem(reques);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceBuyShopGemRespone r = threadResultObj as AppServiceBuyShopGemRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null) {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }
                return true;
            }
            else {
                return false;
            }
        }
    }




    /// <summary>
    /// Buys gold. The reply is handled like BuyShopGem's: the profile is merged and there is no
    /// save.
    /// </summary>
    public class BuyShopGold : MyControllerAction {
        public AppServiceBuyShopGoldRequest reques;

        public BuyShopGold(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceBuyShopGoldRespone r = AppService.defaultService().buyShopGold(reques);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceBuyShopGoldRespone r = threadResultObj as AppServiceBuyShopGoldRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null) {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }
                return true;
            }
            else {
                return false;
            }
        }
    }



    /// <summary>
    /// Buys one shop item. It applies the profile and then sets the owned count of that item by its
    /// key.
    /// </summary>
    public class BuyShopItem : MyControllerAction {
        public AppServiceBuyShopItemRequest reques;

        public BuyShopItem(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceBuyShopItemRespone r = AppService.defaultService().buyShopItem(reques);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceBuyShopItemRespone r = threadResultObj as AppServiceBuyShopItemRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null)
                {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }

                // The count is written only for a non-zero newNum and a non-empty key. For
                // example, newNum 0 with itemPk "a1" leaves the item list untouched. A null itemPk
                // passes the empty-string test and is then stopped by the null test.
                if (r.newNum != 0 && r.itemPk != string.Empty && r.itemPk != null)
                {
                    // updateItemNumByPk reports whether it found and set the item. That result is
                    // only logged, and the action returns true either way.
                    bool step1 = AppUserDataManager.curUserRallyItemList().updateItemNumByPk(r.itemPk, r.newNum);
                    Debug.LogWarning("buy prop item app action finish update user item list state:" + step1);
                }

                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Buys Tili. Only the returned profile is merged, with no save.
    /// </summary>
    public class BuyShopTili : MyControllerAction {
        public AppServiceBuyShopTiliRequest reques;

        public BuyShopTili(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceBuyShopTiliRespone r = AppService.defaultService().buyShopTili(reques);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceBuyShopTiliRespone r = threadResultObj as AppServiceBuyShopTiliRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null) {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }
                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Fetches the copilot shop listing. No store is written, and the caller reads resultObj.
    /// </summary>
    public class GetShopCopilotList : MyControllerAction {

        public GetShopCopilotList(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetShopCopilotListRespone r = AppService.defaultService().getShopCopilotList();
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetShopCopilotListRespone r = threadResultObj as AppServiceGetShopCopilotListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Reloads the user's own copilots into the copilot store and saves them, but only when the
    /// reply carries a list.
    /// </summary>
    public class GetMyCopilotList : MyControllerAction {

        public GetMyCopilotList(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetMyCopilotListRespone r = AppService.defaultService().getMyCopilotList();
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetMyCopilotListRespone r = threadResultObj as AppServiceGetMyCopilotListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {

                // A null list keeps the earlier copilots and skips the save, while the action
                // still returns true.
                ArrayList copilotList = r.list;
                if (copilotList != null) {
                    AppUserDataManager.curUserCopilotList().setList(copilotList);
                    AppUserDataManager.curUserCopilotList().saveData();
                }

                
                return true;
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Dismisses a copilot on the server. Only the returned profile is applied here, and the
    /// copilot list store is not changed by this action.
    /// </summary>
    public class FireCopilot : MyControllerAction {
        public AppServiceFireCopilotRequest reques;

        public FireCopilot(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceFireCopilotRespone r = AppService.defaultService().getFireCopilot(reques);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceFireCopilotRespone r = threadResultObj as AppServiceFireCopilotRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {

                UserInfoModel userModel = r.userInfo;
                if (userModel != null) {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                    // The updated profile is written at error level on this success path, so it
                    // shows up in error-filtered logs.
                    Debug.LogError(userModel.toJsonString());
                }

                return true;
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Buys a random copilot through OnBuyRandomCopilot. It applies the profile and any returned
    /// resources, but adds nothing to the copilot store directly.
    /// </summary>
    public class BuyShopRandomCopilot : MyControllerAction {
        public AppServiceBuyShopCopilotRandomRequest reques;

        public BuyShopRandomCopilot(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceBuyShopCopilotRandomRespone r = AppService.defaultService().OnBuyRandomCopilot(reques);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceBuyShopCopilotRandomRespone r = threadResultObj as AppServiceBuyShopCopilotRandomRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null)
                {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                    Debug.LogError(userModel.toJsonString());
                }

                // A resource list is applied only when the reply carries one.
                if (r.userResList != null)
                {
                    AppUserDataManager.updateUserResources(r.userResList);
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }


    /// <summary>
    /// Buys a specific copilot. The returned copilot entry is appended to the user's list.
    /// </summary>
    public class BuyShopCopilot : MyControllerAction {
        public AppServiceBuyShopCopilotRequest reques;

        public BuyShopCopilot(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceBuyShopCopilotRespone r = AppService.defaultService().buyShopCopilot(reques);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceBuyShopCopilotRespone r = threadResultObj as AppServiceBuyShopCopilotRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null) {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }

                // The new copilot is added with addCopilotToMyList rather than by replacing the
                // whole list, so the other owned copilots stay in place. No save call follows.
                MyCopilotItemListModel userCopilotModel = r.userCopilotInfo;
                if (userCopilotModel != null) {
                    AppUserDataManager.curUserCopilotList().addCopilotToMyList(userCopilotModel);
                }


                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Changes which copilot is matched with the user. The reply's copilot list is applied with
    /// changeMyCopilotMatch.
    /// </summary>
    public class ChangeCurCopilot : MyControllerAction {

        public AppServiceChangeCurCopilotRequest request;

        public ChangeCurCopilot(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceChangeCurCopilotRespone r = AppService.defaultService().changeCurCopilot(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceChangeCurCopilotRespone r = threadResultObj as AppServiceChangeCurCopilotRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {

                ArrayList copilotList = r.copilotList;
                if (copilotList != null) {
                    // Only a non-null list is applied. The copilot store is not saved here, unlike
                    // in GetMyCopilotList.
                    AppUserDataManager.curUserCopilotList().changeMyCopilotMatch(copilotList);
                }

                return true;
            }
            else {
                return false;
            }
        }
    }



    /// <summary>
    /// app action load fuben data
    /// </summary>
    public class LoadFubenData : MyControllerAction {
        public AppServiceSetUserInfoRequest request;

        public LoadFubenData(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            // Calls getFubenList with no arguments. The request field of this class is not passed
            // to it.
            AppServiceGetFubenListRespone r = AppService.defaultService().getFubenList();
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetFubenListRespone r = threadResultObj as AppServiceGetFubenListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                // A fresh model is built from the reply's skey and list, so the stored fuben data
                // is replaced whole and not merged with the earlier copy.
                AppFubenDataModel reModel = new AppFubenDataModel();
                reModel.skey = r.skey;
                reModel.list = r.list;
                Debug.Log("loadFubenDataModelFromServerThread reModel.toJsonString():" + reModel.toJsonString());
                // The new model is put in place before saveData, so the save writes the reply just
                // received.
                AppFubenDataManager.fubenDataModel = reModel;
                AppFubenDataManager.saveData();
                return true;
            }
            else {
                return false;
            }
        }
    }




    /// <summary>
    /// Loads the details of one fuben for request. Any profile in the reply is merged into the
    /// cached user.
    /// </summary>
    public class LoadFubenDetail : MyControllerAction {
        public AppServiceGetFubenDetailRequest request;

        public LoadFubenDetail(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceGetFubenDetailRespone r = AppService.defaultService().getFubenDetail(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceGetFubenDetailRespone r = threadResultObj as AppServiceGetFubenDetailRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {

                // The profile is logged as JSON before and after the fill, so the log shows what
                // the reply changed.
                if (r.userInfo != null) {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.LogWarning("AppServiceGetFubenDetailRespone userModel:" + curUserModel.toJsonString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.LogWarning("AppServiceGetFubenDetailRespone userModel2:" + curUserModel2.toJsonString());
                }

                return true;
            }
            else {
                return false;
            }
        }
    }



    /// <summary>
    /// app action update myplay user info
    /// </summary>
    public class SendPlayResult : MyControllerAction {

        /// <summary>
        /// The play result to report. It is sent as it is, so it must be filled in before doThread.
        /// </summary>
        public AppServiceSendPlayResultRequest request;

        public SendPlayResult(MonoBehaviour p) {
            initWithMonoBehaviour(p);
        }

        public override void doThread() {
            AppServiceSendPlayResultRespone r = AppService.defaultService().sendPlayResult(request);
            threadResultObj = r;
        }

        public override bool doFinish() {
            AppServiceSendPlayResultRespone r = threadResultObj as AppServiceSendPlayResultRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true) {

                // The cached profile is printed with ToString before and after the merge, unlike
                // the JSON form used in LoadFubenDetail.
                if (r.userInfo != null) {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel:" + curUserModel.ToString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel2:" + curUserModel2.ToString());
                }

                // Rewards arrive as a resource list and are applied only when present.
                if(r.userResList != null)
                {
                    AppUserDataManager.updateUserResources(r.userResList);
                }

                return true;
            }
            else {
                return false;
            }
        }
    }


    /// <summary>
    /// Fetches the rally groups with no request. No store is written; the caller uses resultObj.
    /// </summary>
    public class GetRallyGroupList : MyControllerAction {
        public GetRallyGroupList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetRallyGroupListRespone r = AppService.defaultService().getRallyGroupList();
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetRallyGroupListRespone r = threadResultObj as AppServiceGetRallyGroupListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Fetches the rallies for request. Only success or failure is reported here.
    /// </summary>
    public class GetRallyList : MyControllerAction
    {
        public AppServiceGetRallyListRequest request;

        public GetRallyList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetRallyListRespone r = AppService.defaultService().getRallyList(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetRallyListRespone r = threadResultObj as AppServiceGetRallyListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Reports a rally result. The reply is handled like SendPlayResult's: the profile is merged,
    /// then any resource list is applied.
    /// </summary>
    public class SendRallyPlayResult : MyControllerAction
    {
        public AppServiceSendPlayRallyResultRequest request;

        public SendRallyPlayResult(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceSendPlayRallyResultRespone r = AppService.defaultService().sendRallyPlayResult(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceSendPlayRallyResultRespone r = threadResultObj as AppServiceSendPlayRallyResultRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                if (r.userInfo != null)
                {
                    // The log label names the SendPlayResult reply type even though this action
                    // handles the rally reply, so a log line with this label does not by itself
                    // show which action wrote it.
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel:" + curUserModel.ToString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel2:" + curUserModel2.ToString());
                }

                if (r.userResList != null)
                {
                    AppUserDataManager.updateUserResources(r.userResList);
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Enters a rally for request and merges any returned profile, logging it as JSON before and
    /// after.
    /// </summary>
    public class GetEnterRally : MyControllerAction
    {
        public AppServiceGetEnterRallyRequest request;

        public GetEnterRally(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetEnterRallyRespone r = AppService.defaultService().getEnterRally(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetEnterRallyRespone r = threadResultObj as AppServiceGetEnterRallyRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                if (r.userInfo != null)
                {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceGetEnterRallyRespone userModel:" + curUserModel.toJsonString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceGetEnterRallyRespone userModel2:" + curUserModel2.toJsonString());
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Buys a rally ticket. This doFinish writes no store, so any balance change reaches the cache
    /// only through a later profile refresh or the reply in resultObj.
    /// </summary>
    public class BuyRallyTicket : MyControllerAction
    {
        public AppServiceBuyRallyTicketRequest request;

        public BuyRallyTicket(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceBuyRallyTicketRespone r = AppService.defaultService().buyRallyTicket(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceBuyRallyTicketRespone r = threadResultObj as AppServiceBuyRallyTicketRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Loads the rally item list into the item store. The list is not saved here.
    /// </summary>
    public class GetRallyItemList : MyControllerAction
    {
        public AppServiceGetRallyItemListRequest request;

        public GetRallyItemList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetRallyItemListRespone r = AppService.defaultService().getRallyItemList(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetRallyItemListRespone r = threadResultObj as AppServiceGetRallyItemListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {


                // A null list keeps the earlier items.
                if (r.list != null)
                {
                    AppUserDataManager.curUserRallyItemList().setList(r.list);
                }


                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Buys a rally DaoJu. Only the profile is merged, and the item store is left to other actions
    /// such as GetRallyItemList.
    /// </summary>
    public class BuyRallyDaoJu : MyControllerAction
    {
        public AppServiceBuyRallyDaoJuRequest request;

        public BuyRallyDaoJu(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceBuyRallyDaoJuRespone r = AppService.defaultService().buyRallyDaoJu(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceBuyRallyDaoJuRespone r = threadResultObj as AppServiceBuyRallyDaoJuRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                if (r.userInfo != null)
                {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel:" + curUserModel.ToString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel2:" + curUserModel2.ToString());
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }
	/// <summary>
	/// Rejects a PK request and merges the returned profile when there is one.
	/// </summary>
	public class RejectedPkRequest : MyControllerAction
	{
		public AppServiceRejectedPkRequest request;
		
		public RejectedPkRequest(MonoBehaviour p)
		{
			initWithMonoBehaviour(p);
		}
		
		public override void doThread()
		{
			AppServiceRejectedPkRespone r = AppService.defaultService().RejectedPk(request);
			threadResultObj = r;
		}
		
		public override bool doFinish()
		{
			AppServiceRejectedPkRespone r = threadResultObj as AppServiceRejectedPkRespone;
			resultObj = threadResultObj;
			
			if (r != null && r.isSuccess() == true)
			{
				if (r.userInfo != null)
				{
					UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
					Debug.Log("AppServiceSendPlayResultRespone userModel:" + curUserModel.ToString());
					AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
					UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
					Debug.Log("AppServiceSendPlayResultRespone userModel2:" + curUserModel2.ToString());
				}
				
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	
	/// <summary>
	/// Fetches announcements. Nothing is stored locally, and the caller reads resultObj.
	/// </summary>
	public class GetAnnouncementRequest : MyControllerAction
	{
		public AppServiceAnnouncementRequest request;
		
		public GetAnnouncementRequest(MonoBehaviour p)
		{
			initWithMonoBehaviour(p);
		}
		
		public override void doThread()
		{
			AppServiceAnnouncementRespone r = AppService.defaultService().GetAnnouncement(request);
			threadResultObj = r;
		}
		
		public override bool doFinish()
		{
			AppServiceAnnouncementRespone r = threadResultObj as AppServiceAnnouncementRespone;
			resultObj = threadResultObj;
			
			if (r != null && r.isSuccess() == true)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	
	/// <summary>
	/// Registers a user. On success with a profile, it sets the token, id and profile.
	/// </summary>
	public class UserRegistRequest : MyControllerAction
	{
		public AppServiceRegistUserRequest request;
		
		public UserRegistRequest(MonoBehaviour p)
		{
			initWithMonoBehaviour(p);
		}
		
		public override void doThread()
		{
			AppServiceRegistUserRespone r = AppService.defaultService().UserRegist(request);
			threadResultObj = r;
		}
		
		public override bool doFinish()
		{
			AppServiceRegistUserRespone r = threadResultObj as AppServiceRegistUserRespone;
			resultObj = threadResultObj;
			
			if (r != null && r.isSuccess() == true)
			{
				// The token and id are applied only when userInfo came back. Unlike CheckUser, the
				// token is stored without testing for null or empty, and no save call follows.
				if (r.userInfo != null)
				{
					AppUserDataManager.setCurUserToken(r.token);
					AppUserDataManager.setCurUserId(r.userInfo.id);
					AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
				}
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	
	/// <summary>
	/// Logs a user in. It applies the reply like UserRegistRequest: the token, then the id, then
	/// the profile fill.
	/// </summary>
	public class UserLoginRequest : MyControllerAction
	{
		public AppServiceLoginUserRequest request;
		
		public UserLoginRequest(MonoBehaviour p)
		{
			initWithMonoBehaviour(p);
		}
		
		public override void doThread()
		{
			AppServiceLoginUserRespone r = AppService.defaultService().UserLogin(request);
			threadResultObj = r;
		}
		
		public override bool doFinish()
		{
			AppServiceLoginUserRespone r = threadResultObj as AppServiceLoginUserRespone;
			resultObj = threadResultObj;
			
			if (r != null && r.isSuccess() == true)
			{
				if (r.userInfo != null)
				{
					// The token and id are set before curUserDataInfo() is fetched, so the profile
					// fill goes to the record returned after both changes.
					AppUserDataManager.setCurUserToken(r.token);
					AppUserDataManager.setCurUserId(r.userInfo.id);
					AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
				}
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	
	/// <summary>
	/// Marks PK match information as read and merges any returned profile.
	/// </summary>
	public class SetPkMatchInformationRead : MyControllerAction
	{
		public AppServiceSetPkMatchInformationReadRequest request;
		
		public SetPkMatchInformationRead(MonoBehaviour p)
		{
			initWithMonoBehaviour(p);
		}
		
		public override void doThread()
		{
			AppServiceSetPkMatchInformationReadRespone r = AppService.defaultService().SetPkMatchInformationRead(request);
			threadResultObj = r;
		}
		
		public override bool doFinish()
		{
			AppServiceSetPkMatchInformationReadRespone r = threadResultObj as AppServiceSetPkMatchInformationReadRespone;
			resultObj = threadResultObj;
			
			if (r != null && r.isSuccess() == true)
			{
				if (r.userInfo != null)
				{
					UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
					Debug.Log("AppServiceSendPlayResultRespone userModel:" + curUserModel.ToString());
					AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
					UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
					Debug.Log("AppServiceSendPlayResultRespone userModel2:" + curUserModel2.ToString());
				}
				
				return true;
			}
			else
			{
				return false;
			}
		}
	}

    /// <summary>
    /// Buys several shop items in one call. It applies the profile, then updates the owned counts
    /// from the returned prop list.
    /// </summary>
    public class BatchBuyShopItem : MyControllerAction
    {
        public AppServiceBatchBuyShopItemRequest request;

        public BatchBuyShopItem(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceBatchBuyShopItemRespone r = AppService.defaultService().batchBuyShopItem(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceBatchBuyShopItemRespone r = threadResultObj as AppServiceBatchBuyShopItemRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                if (r.userInfo != null)
                {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel:" + curUserModel.ToString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel2:" + curUserModel2.ToString());
                }


                // The item store is updated only for a non-null, non-empty list. For example, a
                // list with Count 0 skips updateItemNumByList altogether.
                if (r.userPropList != null)
                {
                    if (r.userPropList.Count > 0)
                    {
                        // The bool from updateItemNumByList is only logged. The action still
                        // returns true when it is false.
                        bool step1 = AppUserDataManager.curUserRallyItemList().updateItemNumByList(r.userPropList);
                        Debug.LogWarning("batch buy prop item app action finish update user item list state:" + step1);
                    }
                }


                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Lists prizes that have not yet been claimed. Nothing is stored; the caller reads resultObj.
    /// </summary>
    public class GetNoRewardPrizeList : MyControllerAction
    {
        public AppServiceGetNoRewardPrizeListRequest request;

        public GetNoRewardPrizeList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetNoRewardPrizeListRespone r = AppService.defaultService().getNoRewardPrizeList(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetNoRewardPrizeListRespone r = threadResultObj as AppServiceGetNoRewardPrizeListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }


    /// <summary>
    /// Claims prizes. It merges the profile and then applies any returned resources, in that order.
    /// </summary>
    public class DoRewardPrizes : MyControllerAction
    {
        public AppServiceDoRewardPrizesRequest request;

        public DoRewardPrizes(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceDoRewardPrizesRespone r = AppService.defaultService().doRewardPrizes(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceDoRewardPrizesRespone r = threadResultObj as AppServiceDoRewardPrizesRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                if (r.userInfo != null)
                {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceDoRewardPrizesRespone userModel:" + curUserModel.ToString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceDoRewardPrizesRespone userModel2:" + curUserModel2.ToString());
                }

                if (r.userResList != null)
                {
                    AppUserDataManager.updateUserResources(r.userResList);
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Claims the first-pay reward. It applies the profile and resources but does not write
    /// GameInfo.curUserIsFirstPay, which only CheckUser sets here.
    /// </summary>
    public class GetRewardFirstPay : MyControllerAction
    {
        public AppServiceGetRewardFirstPayRequest request;

        public GetRewardFirstPay(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetRewardFirstPayRespone r = AppService.defaultService().getRewardFirstPay(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetRewardFirstPayRespone r = threadResultObj as AppServiceGetRewardFirstPayRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                if (r.userInfo != null)
                {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceDoRewardPrizesRespone userModel:" + curUserModel.ToString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceDoRewardPrizesRespone userModel2:" + curUserModel2.ToString());
                }

                if (r.userResList != null)
                {
                    AppUserDataManager.updateUserResources(r.userResList);
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Fetches one PK match's details and merges any returned profile, logging it as JSON. The log
    /// label reuses the GetEnterRally wording.
    /// </summary>
    public class GetPKMatchDetail : MyControllerAction
    {
        public AppServiceGetPKMatchDetailRequest request;

        public GetPKMatchDetail(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetPKMatchDetailRespone r = AppService.defaultService().getPKMatchDetail(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetPKMatchDetailRespone r = threadResultObj as AppServiceGetPKMatchDetailRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                if (r.userInfo != null)
                {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceGetEnterRallyRespone userModel:" + curUserModel.toJsonString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceGetEnterRallyRespone userModel2:" + curUserModel2.toJsonString());
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Lists PK matches for request. Only success or failure is reported.
    /// </summary>
    public class GetPKMatchList : MyControllerAction
    {
        public AppServiceGetPKMatchListRequest request;

        public GetPKMatchList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetPKMatchListRespone r = AppService.defaultService().getPKMatchList(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetPKMatchListRespone r = threadResultObj as AppServiceGetPKMatchListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Uses the same request and reply types as GetPKMatchList but calls getMyPKMatchList. No store
    /// is written.
    /// </summary>
    public class GetMyPKMatchList : MyControllerAction
    {
        public AppServiceGetPKMatchListRequest request;

        public GetMyPKMatchList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetPKMatchListRespone r = AppService.defaultService().getMyPKMatchList(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetPKMatchListRespone r = threadResultObj as AppServiceGetPKMatchListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Shares the request type with the other PK list actions but uses its own reply type, which
    /// both methods must name for the cast to succeed.
    /// </summary>
    public class GetMyNotFinishPKMatchList : MyControllerAction
    {
        public AppServiceGetPKMatchListRequest request;

        public GetMyNotFinishPKMatchList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetMyNotFinishPKMatchListRespone r = AppService.defaultService().getMyNotFinishPKMatchList(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetMyNotFinishPKMatchListRespone r = threadResultObj as AppServiceGetMyNotFinishPKMatchListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Calls getMyNotGetGoldPKMatchList with the shared PK list request and reply types. No store
    /// is written.
    /// </summary>
    public class GetMyNotGetGoldPKMatchList : MyControllerAction
    {
        public AppServiceGetPKMatchListRequest request;

        public GetMyNotGetGoldPKMatchList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetPKMatchListRespone r = AppService.defaultService().getMyNotGetGoldPKMatchList(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetPKMatchListRespone r = threadResultObj as AppServiceGetPKMatchListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Lists PK groups, reusing the PK match list request type. No store is written.
    /// </summary>
    public class GetPKGroupList : MyControllerAction
    {
        public AppServiceGetPKMatchListRequest request;

        public GetPKGroupList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetPKGroupListRespone r = AppService.defaultService().getPKGroupList(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetPKGroupListRespone r = threadResultObj as AppServiceGetPKGroupListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Creates a PK match and merges any returned profile.
    /// </summary>
    public class CreatePKMatch : MyControllerAction
    {
        public AppServiceCreatePKMatchRequest request;

        public CreatePKMatch(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceCreatePKMatchRespone r = AppService.defaultService().createPKMatch(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceCreatePKMatchRespone r = threadResultObj as AppServiceCreatePKMatchRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                if (r.userInfo != null)
                {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel:" + curUserModel.ToString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel2:" + curUserModel2.ToString());
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Joins a PK match. The reply type is the one CreatePKMatch uses, and doFinish casts to that
    /// same type.
    /// </summary>
    public class JoinPKMatch : MyControllerAction
    {
        public AppServiceJoinPKMatchRequest request;

        public JoinPKMatch(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceCreatePKMatchRespone r = AppService.defaultService().joinPKMatch(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceCreatePKMatchRespone r = threadResultObj as AppServiceCreatePKMatchRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                if (r.userInfo != null)
                {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel:" + curUserModel.ToString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel2:" + curUserModel2.ToString());
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Reports a PK match result. It merges the profile, then applies any resource list, like
    /// SendPlayResult.
    /// </summary>
    public class SendPKMatchResult : MyControllerAction
    {
        public AppServiceSendPKMatchResultRequest request;

        public SendPKMatchResult(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceSendPKMatchResultRespone r = AppService.defaultService().sendPKMatchResult(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceSendPKMatchResultRespone r = threadResultObj as AppServiceSendPKMatchResultRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                if (r.userInfo != null)
                {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel:" + curUserModel.ToString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel2:" + curUserModel2.ToString());
                }

                if (r.userResList != null)
                {
                    AppUserDataManager.updateUserResources(r.userResList);
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Claims a PK match reward. Only the profile is merged; no resource list is read from this
    /// reply.
    /// </summary>
    public class GetPKMatchReward : MyControllerAction
    {
        public AppServiceGetPKMatchRewardRequest request;

        public GetPKMatchReward(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetPKMatchRewardRespone r = AppService.defaultService().getPKMatchReward(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetPKMatchRewardRespone r = threadResultObj as AppServiceGetPKMatchRewardRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                if (r.userInfo != null)
                {
                    UserInfoModel curUserModel = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel:" + curUserModel.ToString());
                    AppUserDataManager.curUserDataInfo().fillUserModel(r.userInfo);
                    UserInfoModel curUserModel2 = AppUserDataManager.curUserDataInfo().userModel;
                    Debug.Log("AppServiceSendPlayResultRespone userModel2:" + curUserModel2.ToString());
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Fetches one PK match's info. Nothing is stored, and the caller reads resultObj.
    /// </summary>
    public class GetOnePKMatchInfo : MyControllerAction
    {
        public AppServiceGetOnePKMatchInfoRequest request;

        public GetOnePKMatchInfo(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetOnePKMatchInfoRespone r = AppService.defaultService().getOnePKMatchInfo(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetOnePKMatchInfoRespone r = threadResultObj as AppServiceGetOnePKMatchInfoRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Sends a link for one PK match. Only success or failure is reported.
    /// </summary>
    public class DoOnePKMatchSendLink : MyControllerAction
    {
        public AppServiceOnePKMatchSendLinkRequest request;

        public DoOnePKMatchSendLink(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceOnePKMatchSendLinkRespone r = AppService.defaultService().doOnePKMatchSendLink(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceOnePKMatchSendLinkRespone r = threadResultObj as AppServiceOnePKMatchSendLinkRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Refills PK HP using gems. The current user id is set from the reply before the profile fill,
    /// as in GetSynUserInfo.
    /// </summary>
    public class GetPkFillHPByGem : MyControllerAction
    {
        public AppServiceGetPkFillHPByGemRequest request;

        public GetPkFillHPByGem(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetPkFillHPByGemRespone r = AppService.defaultService().getPkFillHPByGem(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetPkFillHPByGemRespone r = threadResultObj as AppServiceGetPkFillHPByGemRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null)
                {
                    AppUserDataManager.setCurUserId(userModel.id);
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Refills PK oil using gems. The reply is applied like GetPkFillHPByGem's: the id first, then
    /// the fill.
    /// </summary>
    public class GetPkFillOillByGem : MyControllerAction
    {
        public AppServiceGetPkFillOillByGemRequest request;

        public GetPkFillOillByGem(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetPkFillOillByGemRespone r = AppService.defaultService().getPkFillOillByGem(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetPkFillOillByGemRespone r = threadResultObj as AppServiceGetPkFillOillByGemRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null)
                {
                    AppUserDataManager.setCurUserId(userModel.id);
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Refills rally HP using gems. The id and profile come from the reply, with no save.
    /// </summary>
    public class GetRallyFillHPByGem : MyControllerAction
    {
        public AppServiceGetRallyFillHPByGemRequest request;

        public GetRallyFillHPByGem(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetRallyFillHPByGemRespone r = AppService.defaultService().getRallyFillHPByGem(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetRallyFillHPByGemRespone r = threadResultObj as AppServiceGetRallyFillHPByGemRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null)
                {
                    AppUserDataManager.setCurUserId(userModel.id);
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Refills rally oil using gems. The reply is handled like GetRallyFillHPByGem's.
    /// </summary>
    public class GetRallyFillOillByGem : MyControllerAction
    {
        public AppServiceGetRallyFillOillByGemRequest request;

        public GetRallyFillOillByGem(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetRallyFillOillByGemRespone r = AppService.defaultService().getRallyFillOillByGem(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetRallyFillOillByGemRespone r = threadResultObj as AppServiceGetRallyFillOillByGemRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null)
                {
                    AppUserDataManager.setCurUserId(userModel.id);
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Fetches a difficulty rate for request. Nothing is stored, and the caller reads the rate from
    /// resultObj.
    /// </summary>
    public class GetDifficultyRate : MyControllerAction
    {
        public AppServiceGetDifficultyRateRequest request;

        public GetDifficultyRate(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetDifficultyRateRespone r = AppService.defaultService().getDifficultyRate(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetDifficultyRateRespone r = threadResultObj as AppServiceGetDifficultyRateRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Replaces the user's car-parts store with the reply's list and saves it.
    /// </summary>
    public class GetMyCarPartsList : MyControllerAction 
    {
        public AppServiceGetMyCarPartsListRequest request;

        public GetMyCarPartsList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetMyCarPartsListRespone r = AppService.defaultService().getMyCarPartsList(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetMyCarPartsListRespone r = threadResultObj as AppServiceGetMyCarPartsListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                Debug.LogWarning("GetMyCarPartsList action doFinish begin.....");
                // r.list is passed to setList without a null check. The warning-level logs mark
                // the start and end, with the same text GetUserResList uses for its parts step.
                AppUserDataManager.curUserCarPartsList().setList(r.list);
                AppUserDataManager.curUserCarPartsList().saveData();
                Debug.LogWarning("GetMyCarPartsList action doFinish end.....");
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Fetches the car-parts shop listing. Nothing is stored, and the caller reads resultObj.
    /// </summary>
    public class GetMyCarPartsShopList : MyControllerAction
    {
        public AppServiceGetAllCarPartsShopListRequest request;

        public GetMyCarPartsShopList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetMyCarPartsShopListRespone r = AppService.defaultService().getMyCarPartsShopList(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetMyCarPartsShopListRespone r = threadResultObj as AppServiceGetMyCarPartsShopListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }


    /// <summary>
    /// Fetches the task list. Only success or failure is reported, and the data stays in resultObj.
    /// </summary>
    public class GetTaskList : MyControllerAction
    {
        public AppServiceGetTaskListRequest request;

        public GetTaskList(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceGetTaskListRespone r = AppService.defaultService().GetTaskList(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceGetTaskListRespone r = threadResultObj as AppServiceGetTaskListRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Claims task awards. It merges any returned profile, then applies any resource list, each
    /// step only when present.
    /// </summary>
    public class ReceiveAwardsAction : MyControllerAction
    {
        public AppServiceReceiveAwardsRequest request;

        public ReceiveAwardsAction(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceReceiveAwardsRespone r = AppService.defaultService().GetReceiveAwards(request);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceReceiveAwardsRespone r = threadResultObj as AppServiceReceiveAwardsRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                UserInfoModel userModel = r.userInfo;

                if (userModel != null)
                {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }

                if (r.userResList != null)
                {
                    AppUserDataManager.updateUserResources(r.userResList);
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }


    /// <summary>
    /// Builds a car. It merges the profile and applies resources, but adds nothing to the owned car
    /// list, so the list changes only after a later car list fetch.
    /// </summary>
    public class SendBuildMyCar : MyControllerAction
    {
        public AppServiceBuildMyCarRequest reques;

        public SendBuildMyCar(MonoBehaviour p)
        {
            initWithMonoBehaviour(p);
        }

        public override void doThread()
        {
            AppServiceBuildMyCarRespone r = AppService.defaultService().sendBuildMyCar(reques);
            threadResultObj = r;
        }

        public override bool doFinish()
        {
            AppServiceBuildMyCarRespone r = threadResultObj as AppServiceBuildMyCarRespone;
            resultObj = threadResultObj;

            if (r != null && r.isSuccess() == true)
            {
                UserInfoModel userModel = r.userInfo;
                if (userModel != null)
                {
                    AppUserDataManager.curUserDataInfo().fillUserModel(userModel);
                }

                // A resource list is applied only when present. A null list leaves resources as
                // they were.
                if (r.userResList != null)
                {
                    AppUserDataManager.updateUserResources(r.userResList);
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }



}
