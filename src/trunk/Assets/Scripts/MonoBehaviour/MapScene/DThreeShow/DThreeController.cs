/*
 * Shows the player's cars as a 3D carousel. init merges shop and owned cars into
 * curDisplayCarDataList, fillItemToGrid creates one object per entry under carGrid, and
 * curSelectedCarIndex marks the car parked at pointCenter. switchCar and
 * switchCarOnCarListUpdateFinish slide a car in from one side while the current one leaves the
 * other, and isSwitchCarIng blocks new switches until a move-finish callback clears it. Each car
 * object keeps a reference to its list entry, so the update methods that fill in owned cars also
 * change what the selection getters and the lock check return.
 */
using System;
using System.Collections;
using UnityEngine;

public class DThreeController : MonoBehaviour {
	
	/// <summary>
	/// Optional; every use is behind a Unity null check before its MainController component gets
	/// lock, copilot, car-info or effect-finished calls.
	/// </summary>
	public GameObject MainController;
	
	/// <summary>
	/// Parent of all car objects; init sets its yaw and animation speed, switches stop that
	/// animation, and switchCarFinish2Do restarts it.
	/// </summary>
	public GameObject carGrid;
	//车辆数据 初始化化后 保存所有车对象
	private ArrayList carObjects 		= new ArrayList (); 
	
	/// <summary>
	/// Its local position gives centerDis, and its left and right directions give pointLeft and
	/// pointRight, each frame.
	/// </summary>
	public Camera Camera3d;
	/// <summary>
	/// Holds the ViewControll driven by switchView and the drag handlers; its layer decides which
	/// drag targets count.
	/// </summary>
	public GameObject Camera3dPovit;
	
	/// <summary>
	/// 当前选中的车子的下标
	/// </summary>
	private int curSelectedCarIndex	= 0;
	
	/// <summary>
	/// 屏幕中心点
	/// </summary>
	private Vector3 pointCenter		= new Vector3(0,-1.95f,0);
	
	/// <summary>
	/// 屏幕左边点
	/// </summary>
	private Vector3 pointLeft;
	
	/// <summary>
	/// 屏幕右边点
	/// </summary>
	private Vector3 pointRight;

	/// <summary>
	/// 当前坐标系统,U当前点到中心点的距离
	/// </summary>
	private float centerDis;
	
	/// <summary>
	/// 当前坐标系统，当前点到视线距离,即宽的一半
	/// </summary>
	private float pointDis;
	
	/// <summary>
	/// 当前坐标系统，当前点到中心的移动距离
	/// </summary>
	private float moveDis;
	
	/// <summary>
	/// 车子Y轴
	/// </summary>
	private float carYPos 			= -2.25f;
	
	/// <summary>
	/// 车子Y轴旋转角度
	/// </summary>
	private float carYRota			= 225;
	
	/// <summary>
	/// 更新车子特效obj
	/// </summary>
	public GameObject CarUpdateEffectObj;
	/// <summary>
	/// 当前显示的车列表
	/// </summary>
	private ArrayList curDisplayCarDataList;
	
	/// <summary>
	/// 是否可以控制视角,用于排除 业务界面的视角控制冲突
	/// </summary>
	private bool isViewControll		= true;
	
	/// <summary>
	/// 是否正在转换车子
	/// </summary>
	private bool isSwitchCarIng		= false;
	
	/// <summary>
	/// 更新车的特效是否正在播放
	/// </summary>
	private bool isCarUpdateEffectPlaying		= false;
	
	/// <summary>
	/// Seconds since playCarUpdateEffect started the effect; checkCarUpdateEffectIsFinish reports
	/// at 0.8 and resets it to zero.
	/// </summary>
	private float isCarUpdateEffectPlayingTimeDel	= 0;
	
	/// <summary>
	/// The data list must exist before fillItemToGrid, which also sets the curSelectedCarIndex used
	/// at the end. Only the selected car is centered and activated; the rest stay where addCar left
	/// them, inactive.
	/// </summary>
	public void init(){
		
		
		initCarDataList();
		// 360/12 degrees is 30, so pointDis is centerDis·tan30 ≈ 0.577·centerDis and moveDis is
		// centerDis/cos30 ≈ 1.155·centerDis; centerDis 10 gives about 5.77 and 11.55.
		centerDis		= Vector3.Distance(Camera3d.transform.localPosition,pointCenter);

		pointDis		= (centerDis)	*Mathf.Tan(360*Mathf.Deg2Rad/12);	
		
		moveDis			= centerDis		/Mathf.Cos(360*Mathf.Deg2Rad/12);
		
		
		carGrid.transform.eulerAngles	= new Vector3(carGrid.transform.eulerAngles.x,carYRota,carGrid.transform.eulerAngles.z);
		
		carGrid.animation["DThreeCarGridPosAnimClip"].speed = 1.5f;
		
		fillItemToGrid();
		
				
		// Unity's bool conversion of the GameObject is false for null or destroyed objects; the
		// index check covers an empty list.
		if(curSelectedCarIndex < carObjects.Count && ((GameObject)carObjects[curSelectedCarIndex])){
			((GameObject)carObjects[curSelectedCarIndex]).transform.localPosition 		= new Vector3(pointCenter.x,carYPos,pointCenter.z);
			((GameObject)carObjects[curSelectedCarIndex]).GetComponent<DThreeCarItem>().setActive(true);
			
			
		}
	}
	
	/// <summary>
	/// 切换车子时，移动动作完成的回调
	/// </summary>
	private void switchCarFinish2Do(){
		
		// Registered by addCar as each car's move-finish callback; clearing the flag lets
		// switchCar accept the next switch.
		isSwitchCarIng	= false;
		
		carGrid.animation.Play();
	}
	/// <summary>
	/// 初始化 当前车列表数据
	/// </summary>
	private void initCarDataList(){
		// Builds one entry per shop car, in shop order, with the first owned car of the same pk.
		// Owned cars that match no entry are then appended with shopCarModel null. Example: shop
		// pks A, B, C and owned pks B, D give A/none, B/B, C/none, none/D.
		ArrayList nUserCarModeList 	= AppUserDataManager.curUserCarList().getList();
			
		ArrayList nShopCarModeList	= AppShopDataManager.getCarList().getList();
		
		curDisplayCarDataList		= new ArrayList();
		
		// With either list missing the display list stays empty, so fillItemToGrid shows nothing.
		if(nUserCarModeList == null || nShopCarModeList == null){
			Debug.LogWarning("init car curDisplayUserCarList or curDisplayShopCarList is null");
			return;
		}
		foreach(ShopCarItemListModel nShopCarModel in nShopCarModeList){
			MyCarDataListModel nMCarDataListModel 	= new MyCarDataListModel();
			
			nMCarDataListModel.shopCarModel			= nShopCarModel;
			
			nMCarDataListModel.userCarModel			= null;
			
			foreach(CarModel nUserCar in nUserCarModeList){
				if(nUserCar.pk == nShopCarModel.pk){
					nMCarDataListModel.userCarModel	= nUserCar;
					break;
				}
			}
			
			curDisplayCarDataList.Add(nMCarDataListModel);
		}
		
		
		Debug.LogWarning("curDisplayCarDataList count before checkAgein : "+curDisplayCarDataList.Count);
		
		// A second owned car whose pk is already present is found here by pk and is not appended,
		// so each pk appears once.
		foreach(CarModel nUserCar in nUserCarModeList){
			bool tmpIsHave2	= false;
			
			foreach(MyCarDataListModel nCarDataModel in curDisplayCarDataList){
				if(nCarDataModel.userCarModel != null && nCarDataModel.userCarModel.pk == nUserCar.pk){
					tmpIsHave2	= true;
					break;
				}
			}
			if(!tmpIsHave2){
				MyCarDataListModel nMCarDataListModel 	= new MyCarDataListModel();
				nMCarDataListModel.shopCarModel			= null;
				nMCarDataListModel.userCarModel			= nUserCar;
				curDisplayCarDataList.Add(nMCarDataListModel);
			}
		}
		Debug.LogWarning("curDisplayCarDataList count after checkAgain : "+curDisplayCarDataList.Count);
	}
	
	
	/// <summary>
	/// 根据nCarModel更新列表数据
	/// </summary>
	/// <param name="nCarModel">
	/// A <see cref="CarModel"/>
	/// </param>
	public void updateCarListByNewCarModel(CarModel nCarModel){
		// Fills in the first unowned shop entry with a matching pk, using the owned copy looked up
		// by id. If that lookup fails the entry stays locked, and the search stops there either
		// way. No object is created; the car object sharing the entry shows the change at once.
		if(nCarModel == null){
			Debug.LogError("updateCarListByNewCarModel model is null");
			return;
		}
		
		foreach(MyCarDataListModel iMyCarDataModel in curDisplayCarDataList){
			if(iMyCarDataModel.shopCarModel != null && iMyCarDataModel.shopCarModel.pk == nCarModel.pk &&
				iMyCarDataModel.userCarModel == null){
				CarModel nUserCarModel		= AppUserDataManager.curUserCarList().getCarModelById(nCarModel.id);
				if(nUserCarModel != null){
					iMyCarDataModel.userCarModel	= nUserCarModel; 
				}
				
				break;
			}
		}
	}
	/// <summary>
	/// 更新当前已经购买的车的列表数据
	/// </summary>
	/// <param name="nCarModelList">
	/// A <see cref="ArrayList"/> 购买来的车的数组列表
	/// </param>
	/// <returns>
	/// A <see cref="System.Int32"/> 返回已经购买来的车的 起始下标 作为 转向展示的下标
	/// </returns>
	public int updateCarListByCarModelList(ArrayList nCarModelList){
		// Batch form of updateCarListByNewCarModel. Returns the display index of the first entry
		// matched, or -1 when nothing matches or the list is null. tmpIndex counts every entry,
		// owned-only ones included, so it lines up with carObjects. Example: entries A/none, B/B,
		// C/none with new cars C then A return 0, since A comes first in the display list.
		int result	= -1;
		if(nCarModelList == null){
			Debug.LogError("updateCarListByNewCarModel nCarModelLis is null");
			return result;
		}
		int tmpIndex						= 0;
		foreach(MyCarDataListModel iMyCarDataModel in curDisplayCarDataList){
			if(iMyCarDataModel.shopCarModel != null){
				foreach(CarModel nNewUserCarModel in nCarModelList){
				
					if(iMyCarDataModel.shopCarModel.pk == nNewUserCarModel.pk &&
						iMyCarDataModel.userCarModel == null){
						// Set on a pk match even if the id lookup below fails.
						if(result == -1){
							result	= tmpIndex;
						}
						CarModel nUserCarModel		= AppUserDataManager.curUserCarList().getCarModelById(nNewUserCarModel.id);
						if(nUserCarModel != null){
							iMyCarDataModel.userCarModel	= nUserCarModel; 
						}
						
						break;
					}
				}
			}
			tmpIndex++;
		}
		return result;
	}
	
	/// <summary>
	/// 控制视角开关
	/// </summary>
	/// <param name="isControll">
	/// A <see cref="System.Boolean"/>
	/// </param>
	public void switchViewControll(bool isControll){
		// While false, the three drag handlers ignore input.
		isViewControll	= isControll;
	}
	public void switchView(bool isSwitch)
	{
		if(isSwitch)
		{
			Camera3dPovit.GetComponent<ViewControll>().setViewField(7,1);
		}else{
			Camera3dPovit.GetComponent<ViewControll>().setViewField(0,1);
		}
	}
	
	
	
    
	/// <summary>
	/// 切换车子
	/// </summary>
	/// <param name="dir">
	/// A <see cref="System.Int32"/> 3D显示车的 方向 0 右 1 左
	/// </param>
	public void switchCar(int dir){
		// Does nothing with fewer than two cars or while a switch is in progress.
		if(carObjects.Count <= 1){
			return;
		}
		
		if(isSwitchCarIng){
			return;
		}
		
		isSwitchCarIng		= true;
		
		carGrid.animation.Stop();
		
		int curIndex			= 0;
		int upIndex				= 0;
		// dir 0 brings in the next car from pointRight and sends the current one to pointLeft,
		// wrapping at the end: with 4 cars at index 3, upIndex 4 wraps to 0. A dir other than 0 or
		// 1 moves no car.
		if(dir == 0){//right
			curIndex					= curSelectedCarIndex;

			upIndex						=  (curSelectedCarIndex+1);
			curSelectedCarIndex			=	curSelectedCarIndex+1;
			
			if(upIndex >= carObjects.Count){
				upIndex					= 0;
				
				curSelectedCarIndex		= 0;
			}
			
			((GameObject)carObjects[upIndex]).transform.position	= new Vector3(pointRight.x,carYPos,pointRight.z);
			((GameObject)carObjects[upIndex]).GetComponent<DThreeCarItem>().setActive(true);
			((GameObject)carObjects[upIndex]).GetComponent<DThreeCarItem>().move(pointCenter,moveDis,true,0.25f,true,carGrid.transform.eulerAngles.y);
			((GameObject)carObjects[curIndex]).GetComponent<DThreeCarItem>().move(pointLeft,moveDis,true,0.25f,false,carGrid.transform.eulerAngles.y);
		}else if(dir == 1){
			
			curIndex					= curSelectedCarIndex;
			upIndex						= (curSelectedCarIndex-1);
			curSelectedCarIndex			= curSelectedCarIndex-1;
			
			// Mirror of the right case: the previous car enters from pointLeft, the current one
			// leaves to pointRight, and index 0 wraps to Count - 1.
			if(upIndex < 0){
				upIndex					= carObjects.Count - 1;
				
				curSelectedCarIndex		= carObjects.Count - 1;
				
			}
			
			((GameObject)carObjects[upIndex]).transform.position 	= new Vector3(pointLeft.x,carYPos,pointLeft.z);
			((GameObject)carObjects[upIndex]).GetComponent<DThreeCarItem>().setActive(true);
			((GameObject)carObjects[upIndex]).GetComponent<DThreeCarItem>().move(pointCenter,moveDis,true,0.25f,true,carGrid.transform.eulerAngles.y);
			((GameObject)carObjects[curIndex]).GetComponent<DThreeCarItem>().move(pointRight,moveDis,true,0.25f,false,carGrid.transform.eulerAngles.y);
		}
		
		
		
		// Runs after curSelectedCarIndex has changed, so it uses the incoming car: unowned shows
		// the lock UI and hides the copilot button, owned does the opposite.
		if(getSelectedCarIsLock()){
			//如果没有拥有，现实车未解锁界面
			if(MainController){
				MainController.GetComponent<MainController>().showCarLockUI(true);
				MainController.GetComponent<MainController>().showCopilotBtnUI(false);
			}
		}else{
			if(MainController){
				MainController.GetComponent<MainController>().showCarLockUI(false);
				MainController.GetComponent<MainController>().showCopilotBtnUI(true);
			}
		}
	}
	
	/// <summary>
	/// 字数转换车子 更新车列表数据成功以后
	/// </summary>
	/// <param name="switchIndex">
	/// A <see cref="System.Int32"/>
	/// </param>
	public void switchCarOnCarListUpdateFinish(int switchIndex){
		// Jumps straight to switchIndex, which is used directly as a carObjects index and so must
		// be in range. The car always enters from the right and gets playCarUpdateEffect as its
		// buy-move-finish callback. If the target is already selected, the effect plays at once
		// instead.
		if(isSwitchCarIng){
			return;
		}
		
		if(switchIndex != curSelectedCarIndex){
			isSwitchCarIng		= true;
			
			carGrid.animation.Stop();
			
			int curIndex			= curSelectedCarIndex;
			int upIndex 			= switchIndex;
			
			curSelectedCarIndex		= switchIndex;
			
			((GameObject)carObjects[upIndex]).transform.position 	= new Vector3(pointRight.x,carYPos,pointRight.z);
			((GameObject)carObjects[upIndex]).GetComponent<DThreeCarItem>().setActive(true);
			((GameObject)carObjects[upIndex]).GetComponent<DThreeCarItem>().OnBuyCarItemMoveFinishActiveEvent 
			= new DThreeCarItem.CarItemMoveDelegate(playCarUpdateEffect);
			
			((GameObject)carObjects[upIndex]).GetComponent<DThreeCarItem>().move(pointCenter,moveDis,true,0.25f,true,carGrid.transform.eulerAngles.y);
			((GameObject)carObjects[curIndex]).GetComponent<DThreeCarItem>().move(pointLeft,moveDis,true,0.25f,false,carGrid.transform.eulerAngles.y);
		}else{
			playCarUpdateEffect();
		}
		
		if(getSelectedCarIsLock()){
			//如果没有拥有，现实车未解锁界面
			if(MainController){
				MainController.GetComponent<MainController>().showCarLockUI(true);
				MainController.GetComponent<MainController>().showCopilotBtnUI(false);
			}
		}else{
			if(MainController){
				MainController.GetComponent<MainController>().showCarLockUI(false);
				MainController.GetComponent<MainController>().showCopilotBtnUI(true);
			}
		}
	}
		
	void Update ()
	{
		// Recomputed each frame from the camera's current local position, with the same 30-degree
		// factors as init.
		centerDis				= Vector3.Distance(Camera3d.transform.localPosition,pointCenter);
		
		pointDis				= (centerDis)*Mathf.Tan(360 * Mathf.Deg2Rad/12);	
		
		moveDis					= centerDis/Mathf.Cos(360 * Mathf.Deg2Rad/12);
		
		
		// The debug rays only affect editor drawing.
		Debug.DrawRay(pointCenter,new Vector3(Camera3d.transform.position.x,Camera3d.transform.position.y+1.95f,Camera3d.transform.position.z),Color.green);
		
		Debug.DrawRay(pointCenter,Camera3d.transform.TransformDirection(Vector3.left)*moveDis,Color.red);
		Debug.DrawRay(pointCenter,Camera3d.transform.TransformDirection(Vector3.right)*moveDis,Color.blue);
		
		// The camera's left and right directions scaled by moveDis. They are zero vectors until
		// the first Update, and switchCar reads only their x and z.
		pointLeft		= Camera3d.transform.TransformDirection(Vector3.left)*moveDis;
		pointRight		= Camera3d.transform.TransformDirection(Vector3.right)*moveDis;
		
		checkCarUpdateEffectIsFinish();
	}
	
	/// <summary>
	/// 重置选中车的所有等级
	/// </summary>
	public void resetSelectedCarAllLevel(){
		
		// Reapplies defense and speed/attack parts from the selected model's gaizhuangLevel; a
		// locked shop car only logs a warning.
		CarModel nCarModel	= getSelectedCarModel();
		if(!getSelectedCarIsLock()){
			GameObject nSelectCarObj	= (GameObject)carObjects[curSelectedCarIndex];
			
			MyCarPartsController tmpCarPartsController	= nSelectCarObj.GetComponent<MyCarPartsController>();
			
			tmpCarPartsController.setPartsForDefense(nCarModel.gaizhuangLevel,nCarModel.prefabName);
			
			tmpCarPartsController.setPartsForSpeedAndAttack(nCarModel.gaizhuangLevel,nCarModel.gaizhuangLevel);
		}else{
			Debug.LogWarning("this car obj is lock");
		}
	}
	
	/// <summary>
	/// 重置选中车的车牌等级
	/// </summary>
	public void resetSelectedCarLevel(){
		// Refreshes only the plate, then starts the update effect, which reports to MainController
		// after 0.8 s.
		CarModel nCarModel	= getSelectedCarModel();
		
		
		if(!getSelectedCarIsLock()){
			
			GameObject nSelectCarObj	= (GameObject)carObjects[curSelectedCarIndex];
			
			MyCarPartsController tmpCarPartsController	= nSelectCarObj.GetComponent<MyCarPartsController>();
				
			tmpCarPartsController.setCarPlateForCarLevel(nCarModel.gaizhuangLevel);
			
			
			//播放展示动画
			playCarUpdateEffect();
		}else{
			Debug.LogWarning("this car obj is lock");
		}
		
	}
	
	/// <summary>
	/// 添加车
	/// </summary>
	/// <param name="vDataModel">
	/// A <see cref="MyCarDataListModel"/>
	/// </param>
	/// <returns>
	/// A <see cref="GameObject"/>
	/// </returns>
	private GameObject addCar(MyCarDataListModel vDataModel){
		
		// Owned data wins over the shop's carInfo, whose prefabName is loaded from Resources and
		// instantiated. The object gets a DThreeCarItem holding this same entry,
		// switchCarFinish2Do as its move-finish callback, and plate and parts for its
		// gaizhuangLevel. It is then parked under carGrid, inactive. Returns null when the entry
		// or its model is null.
		if(vDataModel != null){
			CarModel vCarModel			= null;
			
			if(vDataModel.userCarModel != null){
				vCarModel				= vDataModel.userCarModel;
			}else{
				vCarModel				= vDataModel.shopCarModel.carInfo;
			}
			
			if(vCarModel == null){
				Debug.LogError("addcar model is null");
				return null;
			}
			String tmpPrefabName = vCarModel.prefabName;
		
			GameObject nCarObjectAdd = (GameObject)GameObject.Instantiate(Resources.Load(tmpPrefabName));
		
			/////////添加 车的数据类///////////
			nCarObjectAdd.AddComponent<DThreeCarItem>().carDataModel 					= vDataModel;
		
			/////////添加 车 动作结束 监听///////////
			nCarObjectAdd.GetComponent<DThreeCarItem>().OnCarItemMoveFinishActiveEvent 	= new DThreeCarItem.CarItemMoveDelegate(switchCarFinish2Do);
		
			nCarObjectAdd.GetComponent<MyCarPartsController>().setCarPlateForCarLevel(vCarModel.gaizhuangLevel);
		
			nCarObjectAdd.GetComponent<MyCarPartsController>().setPartsForDefense(vCarModel.gaizhuangLevel,tmpPrefabName);
			
			nCarObjectAdd.GetComponent<MyCarPartsController>().setPartsForSpeedAndAttack(vCarModel.gaizhuangLevel,vCarModel.gaizhuangLevel);
		
			///////////设置 车名字////////
			nCarObjectAdd.name																= vCarModel.name;
		
			///////////child of grid/////////////
			nCarObjectAdd.transform.parent													= carGrid.transform;
		
			// Inactive cars wait at local z 20; only the selected or incoming car is moved to the
			// center or side points.
			nCarObjectAdd.transform.localPosition											= new Vector3(0,carYPos,20);
		
			nCarObjectAdd.transform.eulerAngles												= new Vector3(0,carYRota,0);
		
			nCarObjectAdd.GetComponent<DThreeCarItem>().setActive(false);
		
			return nCarObjectAdd;
		}
		Debug.LogError("addcar model is null");
		return null;
	}
	
	
	/// <summary>
	/// 获取当前选择Item里的车的数据Model
	/// </summary>
	/// <returns>
	/// A <see cref="CarModel"/>
	/// </returns>
	public CarModel getSelectedCarModel(){
		// Owned model first, else the shop's carInfo. Returns null when the index is past the list
		// or the object is null or destroyed.
		CarModel result		= null;
		if(curSelectedCarIndex < carObjects.Count && ((GameObject)carObjects[curSelectedCarIndex])){
			MyCarDataListModel vDataModel	= ((GameObject)carObjects[curSelectedCarIndex]).GetComponent<DThreeCarItem>().carDataModel;
			
			if(vDataModel.userCarModel != null){
				result		= vDataModel.userCarModel;
			}else{
				result		= vDataModel.shopCarModel.carInfo;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// 获得当前选中的车子的 商店数据模型 只有购买的车才有数据
	/// </summary>
	/// <returns>
	/// A <see cref="ShopCarItemListModel"/>
	/// </returns>
	public ShopCarItemListModel getSelectedCarShopModel(){
		// Returns the shop entry only for an unowned car; owned cars and a missing selection give
		// null.
		ShopCarItemListModel result = null;
		if(curSelectedCarIndex < carObjects.Count && ((GameObject)carObjects[curSelectedCarIndex]))
		{
			MyCarDataListModel vDataModel	= ((GameObject)carObjects[curSelectedCarIndex]).GetComponent<DThreeCarItem>().carDataModel;
			
			if(vDataModel.userCarModel != null){
				result		= null;
			}else{
				result		= vDataModel.shopCarModel;
			}
		}

		return result;
	}
	
	/// <summary>
	/// 获取当前选择的车是否被购买
	/// </summary>
	/// <returns>
	/// A <see cref="System.Boolean"/> true: if car locked, false: if car unlocked
	/// </returns>
	public bool getSelectedCarIsLock(){
		// Locked means the selected entry is an unowned shop car; an empty carousel counts as
		// unlocked.
		if(getSelectedCarShopModel() == null){
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// 播放更新车的特效
	/// </summary>
	public void playCarUpdateEffect(){
		// Only an owned car shakes, but the particles and the timer start either way. Calling
		// again while the effect plays does not reset the timer, so the report still comes 0.8 s
		// after the first call.
		CarModel nCarModel	= getSelectedCarModel();
		
		if(!getSelectedCarIsLock()){
			
			GameObject nSelectCarObj	= (GameObject)carObjects[curSelectedCarIndex];
			
			nSelectCarObj.animation.Play("car_update_shake");

		}
		CarUpdateEffectObj.SetActive(true);
		CarUpdateEffectObj.particleSystem.Play();
		
		isCarUpdateEffectPlaying	= true;
	}
	
	/// <summary>
	/// 判断车的更新特效是否播放完成 播放完成 告知控制器
	/// </summary>
	private void checkCarUpdateEffectIsFinish(){
		// Adds Time.deltaTime each frame, so at 60 fps about 48 frames pass before MainController
		// is told; the flag and timer are then reset.
		if(isCarUpdateEffectPlaying){
			isCarUpdateEffectPlayingTimeDel	+= Time.deltaTime;
			if(isCarUpdateEffectPlayingTimeDel >= 0.8f){
				Debug.LogWarning("3d CarUpdateEffectPlaying finish...");
				if(MainController){
					MainController.GetComponent<MainController>().
					upCarDThreeAnimaFinishCallBackFun();
				}
				
				isCarUpdateEffectPlaying			= false;
				isCarUpdateEffectPlayingTimeDel	= 0.0f;
			}
		}
	}

	/// <summary>
	/// 初始化车列表
	/// </summary>
	private void fillItemToGrid(){
		// Fills the grid at most once: it returns early with no grid, with cars already created,
		// or with no data.
		Debug.Log("=====fillItemToGrid=====");
		if(carGrid == null)
		{
 			return;
		}
	
		if (carObjects.Count > 0)
		{
  			return;
		}
	
		if(curDisplayCarDataList == null || curDisplayCarDataList.Count == 0){
			Debug.Log("no cars to show in 3D!!!");
			return;
		}
		
		// Resolves the user's current car in the owned list by id, then by pk, else takes the
		// first owned car, and stores the result back as curCarModel.
		CarModel nCarModel										= null;
		if(AppUserDataManager.curUserDataInfo().curCarModel!=null){
			nCarModel											= 
					AppUserDataManager.curUserCarList().getCarModelById(AppUserDataManager.curUserDataInfo().curCarModel.id);
			if(nCarModel == null){
				nCarModel										= 
					AppUserDataManager.curUserCarList().getCarModelByPk(AppUserDataManager.curUserDataInfo().curCarModel.pk);
			}
		}
		
		
		if(nCarModel != null){
			AppUserDataManager.curUserDataInfo().curCarModel	= nCarModel;
		}else{
			AppUserDataManager.curUserDataInfo().curCarModel	= AppUserDataManager.curUserCarList().getCarModelByIndex(0);
		}
		
		
		
		MyCarDataListModel nMyCarData						= null;
		for(int i = 0,len = curDisplayCarDataList.Count; i < len; i ++)
		{
			nMyCarData		= (MyCarDataListModel)curDisplayCarDataList[i];
			GameObject carObject 			= addCar(nMyCarData);
			
			Debug.Log("addCar:"+i);	
  
			CarModel tmpCarModel					= null;
			if(nMyCarData.userCarModel != null){
				tmpCarModel							= nMyCarData.userCarModel;
			}else{
				tmpCarModel							= nMyCarData.shopCarModel.carInfo;
			}
			Debug.Log("Car prefab path :"+tmpCarModel.prefabName);
			
			// Receives addCar's result for every entry, so carObjects indices match
			// curDisplayCarDataList.
			carObjects.Add(carObject);
			
			// The loop does not stop at a match, so the last entry with the current car's id is
			// selected; with no match the index stays 0.
			if(tmpCarModel.id == AppUserDataManager.curUserDataInfo().curCarModel.id){
				Debug.LogWarning("this car is cur car: "+tmpCarModel.id);
				curSelectedCarIndex		= i;
			}
		}
		
		if(MainController){
			MainController.GetComponent<MainController>().setCarInfo();
			
		}
		
	}
	
	
	/// <summary>
	/// 监听 上下左右 拖动
	/// </summary>
	/// <param name="sendModel">
	/// A <see cref="InputControllModel"/>
	/// </param>
	void OnFingerDragBegin(InputControllModel sendModel){
		// A drag counts only while view control is on and when no object was hit or the hit object
		// shares the pivot's layer; the auto-view delay is set to 2 before dragging is enabled.
		if(isViewControll){
			if(sendModel.Obj == null || sendModel.Obj.layer == Camera3dPovit.layer){
				Camera3dPovit.GetComponent<ViewControll>().setAutoViewDelayTime(2);//设置自动旋转显示的延迟时间
				Camera3dPovit.GetComponent<ViewControll>().setViewDraggable(true);
			}
		}
	}
	/// <summary>
	/// 监听上下左右 拖动
	/// </summary>
	/// <param name="sendModel">
	/// A <see cref="InputControllModel"/>
	/// </param>
	void OnFingerDragEnd(InputControllModel sendModel){
		if(isViewControll){
			if(sendModel.Obj == null || sendModel.Obj.layer == Camera3dPovit.layer){
				Camera3dPovit.GetComponent<ViewControll>().setViewDraggable(false);
			}
		}
	}
	/// <summary>
	/// 监听上下左右 拖动
	/// </summary>
	/// <param name="sendModel">
	/// A <see cref="InputControllModel"/>
	/// </param>
	void OnFingerDragMove(InputControllModel sendModel){
		if(isViewControll){
			if(sendModel.Obj == null || sendModel.Obj.layer == Camera3dPovit.layer){
				// The screen delta is scaled by 0.23, so a 10-unit horizontal drag passes 2.3.
				Camera3dPovit.GetComponent<ViewControll>().setViewRotaXaY(sendModel.Delta.x*0.23f, sendModel.Delta.y*0.23f);
			}
		}
	}
}
