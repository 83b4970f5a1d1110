/*
 * Drives a vertically scrolling mission map. The mission list is split into pages of three
 * missions, drawn on four reused map backgrounds (mapItem) and twelve reused mission buttons,
 * three per background. loadFuBenListAction loads the mission data once,
 * checkFubenListMissionState marks each mission locked (0), current (1) or passed (2), and init
 * picks the starting page and lays out the pages around it. After that, Update checks
 * MapMainPanel's y every frame and, through ResetMapItemPosition and ChangeActiveMapItemWithDir,
 * moves the background left two pages behind the scroll to two pages ahead and refills its
 * buttons. Button clicks come back through menuMapItemOnClick and are passed on through
 * onMissionListItemOnClickEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using static MyTools;

public class MyMenuMapController : MonoBehaviour 
{
	public MainController mainController;
	public UIController UIController;
	
	public MyPanelAnimaController myAnimaCtrl;
	public MyPanelController mPanelCon;

	public GameObject bgGrid;
	public GameObject itemGrid;
	public GameObject environmentItemGrid;
	
	private ArrayList displayitemObjList;
	private ArrayList displayItemDataList;
	
	private bool _isMapItemSpwaned;
	
	private bool isFubenLoaded;

	/// <summary>
	/// Local position of each button slot within its page, indexed by slot; spwanMapItem and
	/// UpdateMissionItemWithMapIndex read the first twelve entries, so it needs at least twelve
	/// before init runs.
	/// </summary>
	public List< Vector3 > displayAllItemPos = new List<Vector3>();
	
	/// <summary>
	/// The twelve button objects created by spwanMapItem; slot group g (0 to 3) owns entries g*3 to
	/// g*3+2, matching mapItem[g].
	/// </summary>
	private ArrayList spwanItemObjList = new ArrayList();
	
	public MyDelegateVoidVoid onLoadMissionListFinish2DoEvent;
	public MyDelegateVoidVoid onMissionListItemOnClickEvent;
	
	public Transform MapMainPanel;
	/// <summary>
	/// Four backgrounds used in rotation; page n is drawn on mapItem[n % 4].
	/// </summary>
	public Transform[] mapItem;
	public Transform topFixedMapItem;
	public Transform bottomFixedMapItem;
	
	/// <summary>
	/// Sign of the last scroll step, +1 or -1; a change of sign makes ResetMapItemPosition reuse a
	/// page at once.
	/// </summary>
	private float _moveDirection = 1;
	private int _curActiveMapIndex;
	/// <summary>
	/// Page count, set in init to the mission count divided by three, rounded up.
	/// </summary>
	private int _maxMapIndex = 10;
	private int _curActiveMissionItemIndex;

	/// <summary>
	/// MapMainPanel's y at the previous Update, used to find which way the panel moved.
	/// </summary>
	private float _lastMainPanelPosition;
	
	private int _firstLoadMapIndex;
	
	/// <summary>
	/// True while a load is running, so hidePanelAnimaFinish leaves the panel active during it.
	/// </summary>
	private bool isNeedAction;

	private bool isInit = false;
	
	public FuBenMenuModel curMissionOnClickModel;
	
	//initPos ajust
	public void init(ArrayList list)
	{
		isInit = true;
		
		// Start on the page of the first current mission (state 1), or failing that the last
		// passed one (state 2); a current mission at index 7 gives page 2. If neither exists the
		// index stays -1, and -1/3 truncates to page 0.
		int tMissionIndex= -1;
		for (int i = 0; i < list.Count; i++)
		{
			if (((FuBenMenuModel)list[i]).info.missionState == 1)
			{
				tMissionIndex = i;
				break;
			}
		}
		
		if (tMissionIndex == -1)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (((FuBenMenuModel)list[i]).info.missionState == 2)
				{
					tMissionIndex = i;
				}
			}
		}
		_curActiveMapIndex = tMissionIndex/3;	
		
		if (mPanelCon)
		{
			mPanelCon.initClipPanel();
		}
		
		
		this.displayItemDataList = list;

		// Spawns only on the first call; later inits reuse the same twelve objects.
		spwanMapItem(12);
		
		// Ceiling division: 10 missions give 4 pages, 9 give 3.
		_maxMapIndex = displayItemDataList.Count%3 > 0? displayItemDataList.Count/3 + 1: displayItemDataList.Count/3;
		_moveDirection = 1;
		// Recorded before layout so the first Update sees no movement unless the panel has
		// actually moved.
		_lastMainPanelPosition = MapMainPanel.localPosition.y;
		initMapItemPosition();
	}
	
	
	/// <summary>
	/// Extends displayAllItemPos to needDisplayCount entries by repeating the first 30 stored
	/// positions shifted up by addDeltaY, which starts 80 above the last stored y and doubles after
	/// every 30 added entries; returns at once if there are already enough.
	/// </summary>
	private void initDisplayAllItemPos(int needDisplayCount)
	{
		float addDeltaY = displayAllItemPos[displayAllItemPos.Count - 1 ].y + 80;	
		int tMaxItemPosCount = needDisplayCount - displayAllItemPos.Count;
		
		if (tMaxItemPosCount <= 0)
		{
			return;
		}

		int tIndex = 0;
		for (int j = 0; j < tMaxItemPosCount; j++)
		{
			 Vector3 tPos = new Vector3(displayAllItemPos[tIndex].x, displayAllItemPos[tIndex].y + addDeltaY, displayAllItemPos[tIndex].z);
			 displayAllItemPos.Add(tPos);				
	
			if ((j + 1)%30 == 0)
			{
			 	 addDeltaY = addDeltaY + addDeltaY;
			}
							
			tIndex = (tIndex + 1) % 30;
		}
	}
	
	//change mapitem
	private void initMapItemPosition()
	{
		// The active page always sits at y 0 and the other three slots at multiples of 579 (one
		// page height) above or below it; a slot placed past the data gets hidden buttons.
		int tMapIndex = GetNormalIndex(_curActiveMapIndex);
		mapItem[tMapIndex].localPosition = new Vector3(0, 0, 1);	
		UpdateMissionItemWithMapIndex(_curActiveMapIndex);
		
		// On the first page all three spare slots go above it; on the last page one goes above
		// (past the data) and up to two below; otherwise one goes below and two above.
		if (_curActiveMapIndex == 0)
		{
			mapItem[GetNormalIndex(_curActiveMapIndex + 1)].localPosition = new Vector3(0, 579, 1);
			UpdateMissionItemWithMapIndex(_curActiveMapIndex + 1);
			mapItem[GetNormalIndex(_curActiveMapIndex + 2)].localPosition = new Vector3(0, 579 * 2, 1);
			UpdateMissionItemWithMapIndex(_curActiveMapIndex + 2);
			mapItem[GetNormalIndex(_curActiveMapIndex + 3)].localPosition = new Vector3(0, 579 * 3, 1);
			UpdateMissionItemWithMapIndex(_curActiveMapIndex + 3);
		}
		else if (_curActiveMapIndex == _maxMapIndex - 1)
		{
			mapItem[GetNormalIndex(_curActiveMapIndex + 1)].localPosition = new Vector3(0, 579, 1);
			UpdateMissionItemWithMapIndex(_curActiveMapIndex + 1);
			mapItem[GetNormalIndex(_curActiveMapIndex - 1)].localPosition = new Vector3(0, -579, 1);
			UpdateMissionItemWithMapIndex(_curActiveMapIndex - 1);
			if (_curActiveMapIndex - 2 >= 0)
			{
				mapItem[GetNormalIndex(_curActiveMapIndex - 2)].localPosition = new Vector3(0, -579 * 2, 1);
				UpdateMissionItemWithMapIndex(_curActiveMapIndex - 2);
			}
		}
		else 
		{
			mapItem[GetNormalIndex(_curActiveMapIndex + 1)].localPosition = new Vector3(0, 579, 1);
			UpdateMissionItemWithMapIndex(_curActiveMapIndex + 1);
			mapItem[GetNormalIndex(_curActiveMapIndex - 1)].localPosition = new Vector3(0, -579, 1);
			UpdateMissionItemWithMapIndex(_curActiveMapIndex - 1);
			mapItem[GetNormalIndex(_curActiveMapIndex + 2)].localPosition = new Vector3(0, 579 * 2, 1);
			UpdateMissionItemWithMapIndex(_curActiveMapIndex + 2);
		}
		
		// The top cap copies the sprite of slot (_maxMapIndex + 1) % 4.
		topFixedMapItem.GetComponent< UISprite >().spriteName = mapItem[GetNormalIndex(_maxMapIndex + 1)].GetComponent< UISprite >().spriteName;
		
		// Both caps are placed relative to the active page at y 0: with 4 pages and page 1 active,
		// the top cap lands at 4*579 = 2316 and the bottom cap at -578.
		topFixedMapItem.localPosition = new Vector3(topFixedMapItem.localPosition.x, (_maxMapIndex - _curActiveMapIndex + 1) * 579, topFixedMapItem.localPosition.z);
		bottomFixedMapItem.localPosition = new Vector3(bottomFixedMapItem.localPosition.x, -_curActiveMapIndex * 579 + 1, bottomFixedMapItem.localPosition.z);
	}
	
	/// <summary>
	/// Fills the three buttons of page tMapIndex's slot group with missions tMapIndex*3 to
	/// tMapIndex*3+2, placed at their slot offsets plus the page's current y; page 5 uses slot
	/// group 1 (buttons 3 to 5) and missions 15 to 17. The page's mapItem must already be at its
	/// new y, because it is read here. Buttons past the end of the data are hidden.
	/// </summary>
	private void UpdateMissionItemWithMapIndex(int tMapIndex)
	{
		int tDataIndex = tMapIndex * 3;
		int tMapIndexNormal = GetNormalIndex(tMapIndex) * 3;

		for (int j = tMapIndexNormal; j < tMapIndexNormal + 3; j++)
		{
			GameObject tGameObject = (GameObject)spwanItemObjList[j];
			MyMenuMapItem tMenuMapItem = tGameObject.GetComponent< MyMenuMapItem >();
			
			if (tDataIndex < displayItemDataList.Count)
			{
				tMenuMapItem.init(((FuBenMenuModel)displayItemDataList[tDataIndex]), (displayAllItemPos[j]+new Vector3(0, mapItem[GetNormalIndex(tMapIndex)].localPosition.y, 0)));
				tGameObject.SetActive(true);
			}
			else
			{
				tGameObject.SetActive(false);
			}

			tDataIndex ++;
		}
	}

	
	void Update()
	{
		//当MapMainPanel移动时需要判断当前移动的方向 若方向有变化则改变对应mapItem的位置
		
		float tMoveDirection = _lastMainPanelPosition - MapMainPanel.localPosition.y;
		if (tMoveDirection == 0)
		{
			return;
		}
		
		// Mathf.Sign gives +1 when y went down and -1 when it went up.
		ResetMapItemPosition(Mathf.Sign(tMoveDirection));
		_lastMainPanelPosition = MapMainPanel.localPosition.y;
	}

	/// <summary>
	/// While the direction stays the same, advances the active page once the view offset -y is more
	/// than 300 beyond the active page's y, limited to 0.._maxMapIndex. A reversal instead reuses a
	/// page around the unchanged active page right away, so the page ahead in the new direction is
	/// ready.
	/// </summary>
	private void ResetMapItemPosition(float moveDir)
	{
		if (moveDir == 0)
		{
			return;
		}
		
		if (_moveDirection != moveDir)
		{
			_moveDirection = moveDir;

			ChangeActiveMapItemWithDir(_curActiveMapIndex, moveDir);
			return;
		}

		int tMapIndexNormal = GetNormalIndex(_curActiveMapIndex);
		if (moveDir > 0)
		{
			if (_curActiveMapIndex >= _maxMapIndex)
			{
				return;
			}
			if(-MapMainPanel.localPosition.y > mapItem[tMapIndexNormal].localPosition.y + 300)
			{
				ChangeActiveMapItemWithDir(_curActiveMapIndex + 1, moveDir);
			}
		}
		else
		{
			if (_curActiveMapIndex <= 0)
			{
				return;
			}
			if(-MapMainPanel.localPosition.y < mapItem[tMapIndexNormal].localPosition.y - 300)
			{
				ChangeActiveMapItemWithDir(_curActiveMapIndex - 1, moveDir);
			}
		}
	}
	
	/// <summary>
	/// Sets the active page and, except near either end where initMapItemPosition's layout already
	/// covers the pages, moves the slot of page index-2 two pages ahead in moveDir and refills it.
	/// Because (i-2)%4 equals (i+2)%4, one slot serves as both the page left behind and the page
	/// needed ahead. For example, index 3 moving up puts slot 1 at page 3's y + 1158 and loads
	/// missions 15 to 17.
	/// </summary>
	private void ChangeActiveMapItemWithDir(int index, float moveDir)
	{
		_curActiveMapIndex = index;
		if (_curActiveMapIndex <= 1 || _curActiveMapIndex >= _maxMapIndex - 1)
		{
			return;
		}

		int tMapIndexNormal = GetNormalIndex(_curActiveMapIndex);
		int tMapIndexNormalDelR = GetNormalIndex(_curActiveMapIndex - 2);

		mapItem[tMapIndexNormalDelR].localPosition = new Vector3(0, mapItem[tMapIndexNormal].localPosition.y + moveDir * 579 * 2, mapItem[tMapIndexNormalDelR].localPosition.z);
		
		UpdateMissionItemWithMapIndex(_curActiveMapIndex + (int)moveDir * 2);
	}
	
	private void updateMissionItem(float moveDir, int index)
	{

		if (moveDir > 0)
		{
			int tMissionItemIndexNormalIndex = index + 6;
			
			for (int j = tMissionItemIndexNormalIndex; j < tMissionItemIndexNormalIndex + 3; j++)
			{
				if (tMissionItemIndexNormalIndex >= displayItemDataList.Count)
				{
					break;
				}
				
				MyMenuMapItem tMenuMapItem = ((GameObject)displayitemObjList[GetMissionItemNormalIndex(j)]).GetComponent< MyMenuMapItem >();
				
				if (j < displayItemDataList.Count)
				{
					FuBenMenuModel fuBenMenuModel = (FuBenMenuModel)displayItemDataList[j];
					tMenuMapItem.init(fuBenMenuModel, displayAllItemPos[j]);
				}
			}
		}
		else
		{
			int tMissionItemIndexNormalIndex = index - 3;
			for (int j = tMissionItemIndexNormalIndex - 1; j >= tMissionItemIndexNormalIndex - 3; j--)
			{
				if (tMissionItemIndexNormalIndex < 0)
				{
					break;
				}
				MyMenuMapItem tMenuMapItem = ((GameObject)displayitemObjList[GetMissionItemNormalIndex(j)]).GetComponent< MyMenuMapItem >();
				
				FuBenMenuModel fuBenMenuModel = (FuBenMenuModel)displayItemDataList[j];
				tMenuMapItem.init(fuBenMenuModel, displayAllItemPos[j]);
			}
		}
	}
	
	/// <summary>
	/// Maps a page index to one of the four mapItem slots, so 6 gives 2; expects a non-negative
	/// index.
	/// </summary>
	private int GetNormalIndex(int index)
	{
		return index % 4;
	}
	
	/// <summary>
	/// Same wrapping over the twelve spawned buttons.
	/// </summary>
	private int GetMissionItemNormalIndex(int index)
	{
		return index % 12;
	}
	
	private void addItems(ArrayList list)
	{

		if (displayAllItemPos.Count == 0)
		{
			Debug.Log("No Pos!!");
			displayAllItemPos = new List< Vector3 >();
		}

		int tDataIndex = _curActiveMapIndex > 0? (_curActiveMapIndex - 1) * 3 : 0;

		ArrayList spwanedItemObjList = new ArrayList();
		
		int count = list.Count > spwanItemObjList.Count? spwanItemObjList.Count: list.Count;
		for (int i = 0; i < count; i++)
		{
			((GameObject)spwanItemObjList[i]).transform.parent = itemGrid.transform;
			MyMenuMapItem tMenuMapItem = ((GameObject)spwanItemObjList[i]).GetComponent<MyMenuMapItem>();			
			tMenuMapItem.init(((FuBenMenuModel)list[tDataIndex]), displayAllItemPos[tDataIndex]);
			((GameObject)spwanItemObjList[i]).SetActive(true);
			spwanedItemObjList.Add((GameObject)spwanItemObjList[i]);
			
			tDataIndex =  (tDataIndex + 1) % displayAllItemPos.Count;
			
		}	
		
		displayitemObjList = spwanedItemObjList;
	}

	/// <summary>
	/// Creates count buttons from the UI/UI_Menu_MapItem resource under itemGrid, placed at
	/// displayAllItemPos[0..count-1] and kept inactive until a page fills them. _isMapItemSpwaned
	/// stops repeated init calls from creating more.
	/// </summary>
	private void spwanMapItem(int count)
	{
		if (_isMapItemSpwaned)
		{
			return;
		}
		
		Object loadedMapItem = Resources.Load("UI/UI_Menu_MapItem");
		
		for (int i = 0; i < count; i++)
		{
			
			GameObject spwanItemObj = Instantiate(loadedMapItem) as GameObject;
			spwanItemObj.name = "spwanItem_" + i;
			spwanItemObj.transform.parent = itemGrid.transform;
			spwanItemObj.transform.localScale = Vector3.one;

			spwanItemObj.transform.localPosition = displayAllItemPos[i];

			// Back-reference so the button's clicks reach menuMapItemOnClick.
			spwanItemObj.GetComponent< MyMenuMapItem >().mapController = this;
			spwanItemObj.SetActive(false);
			spwanItemObjList.Add(spwanItemObj);
		}	
		
		_isMapItemSpwaned = true;
	}

	/// <summary>
	/// Only missions with a state above 0 (current or passed) are stored in curMissionOnClickModel,
	/// which listeners of onMissionListItemOnClickEvent read; other models only log a warning.
	/// </summary>
	public void menuMapItemOnClick(FuBenMenuModel model)
	{
		if(model.info!=null&&model.info.missionState>0)
		{
			curMissionOnClickModel = model;
			
			if (onMissionListItemOnClickEvent != null)
			{
				onMissionListItemOnClickEvent();	
			}
		}
		else
		{
			Debug.LogWarning("model.info or model.info.missionState is null!!!");
		}
	}
	
	
	/// <summary>
	/// Callback for the end of the hide animation; deactivates the panel unless a load is in
	/// progress.
	/// </summary>
	private void hidePanelAnimaFinish()
	{
		if (!isNeedAction)
		{
			Debug.LogWarning("[Unity bug warning :] begin fuben panel SetActive false!!!");
			this.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sets isNeedAction first so that a hide animation ending during the load leaves the panel
	/// active. The first call activates the panel, shows a loading indicator and runs a
	/// LoadFubenData action whose callbacks finish the work. Later calls rebuild the mission states
	/// from the loaded data and call init right away.
	/// </summary>
	public void loadFuBenListAction()
	{
		isNeedAction = true;
		if (myAnimaCtrl)
		{
			myAnimaCtrl.hideFinish2Do = hidePanelAnimaFinish;
		}
		
		if (!isFubenLoaded)
		{
			if (this.UIController)
			this.UIController.showCheckingUI(string.Empty, CheckType.LOADING, 2, null);
			
			this.gameObject.SetActive(true);
			AppActions.LoadFubenData loadFubenData = new AppActions.LoadFubenData(this);
			loadFubenData.successCallBackFunc = loadFubenDataActionSuccess;
			loadFubenData.failCallBackFunc = loadFubenDataActionFail;
			
			loadFubenData.run();
		}
		else
		{
			ArrayList newModelList = checkFubenListMissionState();

			init(newModelList);
			if (onLoadMissionListFinish2DoEvent != null)
			{
				onLoadMissionListFinish2DoEvent();
			}
			
			isNeedAction = false;
		}
		
	}
	
	/// <summary>
	/// Does the same rebuild and init as the already-loaded path, then marks the data loaded so
	/// later opens skip the request.
	/// </summary>
	private void loadFubenDataActionSuccess(MyControllerAction action)
	{
		if (this.UIController)
		this.UIController.hideCheckingUI();
		
		Debug.Log("loadFubenDataActionSuccess");
		
		ArrayList newModelList = checkFubenListMissionState();
		
		init(newModelList);
		if(onLoadMissionListFinish2DoEvent != null)
		{
			onLoadMissionListFinish2DoEvent();
		}
		isFubenLoaded = true;
		isNeedAction = false;
	}
	
	//检查本地保存的关卡解锁状态，根据进度修改并返回关卡列表
	private ArrayList checkFubenListMissionState()
	{
		// The mission list is the sons of the first loaded entry; mission states are written into
		// these model objects and the same list is returned.
		ArrayList newModelList = ((FuBenMenuModel)AppFubenDataManager.fubenDataModel.list[0]).sons;
		
		AppFubenInfoManager.setCurUserId(AppUserDataManager.curUserId);
		AppFubenInfoModel localFubenInfoModel = AppFubenInfoManager.getAppFubenInfoModelFromLocal();
		
		if(localFubenInfoModel != null)
		{
			// If the user record has a top mission, saved progress becomes the mission after it,
			// or that mission itself if it is last. Otherwise, empty saved progress starts at the
			// first mission.
			if (AppUserDataManager.curUserDataInfo().userModel.topFubenPk != null && AppUserDataManager.curUserDataInfo().userModel.topFubenPk != string.Empty)
			{
				int tFubenIndex = AppFubenDataManager.getFubenIndexByFuBenPk(AppUserDataManager.curUserDataInfo().userModel.topFubenPk);
				
				if ( tFubenIndex + 1 < newModelList.Count)
				{
					tFubenIndex ++;
				}
				
				localFubenInfoModel.curPassedFubenPk = (newModelList[tFubenIndex] as FuBenMenuModel).pk;
				
				AppFubenInfoManager.saveData();
			}
			else if (localFubenInfoModel.curPassedFubenPk == null || localFubenInfoModel.curPassedFubenPk == string.Empty)
			{
				localFubenInfoModel.curPassedFubenPk = ((FuBenMenuModel)newModelList[0]).pk;
				AppFubenInfoManager.saveData();
			}
			
			// Missions up to and including curPassedFubenPk become passed (2) and later ones
			// locked (0); if the key is not found, every mission is marked passed. The user's
			// curFubenPk, or the local curOpenFubenPk when that is empty, then marks its mission
			// current (1). For five missions with the top mission at index 1, progress is index 2,
			// states 2,2,2,0,0, and a curFubenPk at index 3 makes them 2,2,2,1,0.
			bool isAfterCurPassedFuben = false;
			for (int i = 0; i < newModelList.Count; i ++)
			{
				if (!isAfterCurPassedFuben)
				{
					if (((FuBenMenuModel)newModelList[i]).pk == localFubenInfoModel.curPassedFubenPk)
					{
						isAfterCurPassedFuben = true;
					}
					((FuBenMenuModel)newModelList[i]).info.missionState = 2;
					
				}
				else
				{
					((FuBenMenuModel)newModelList[i]).info.missionState = 0;
				}
				
				string tCurFubenPk = AppUserDataManager.curUserDataInfo().userModel.curFubenPk;//update "current Mission"
				if (tCurFubenPk != null && tCurFubenPk != string.Empty)
				{
					if (((FuBenMenuModel)newModelList[i]).pk == tCurFubenPk)
					{
						((FuBenMenuModel)newModelList[i]).info.missionState = 1;
					}
				}
				else if(localFubenInfoModel.curOpenFubenPk != null
					&& localFubenInfoModel.curOpenFubenPk != string.Empty 
					&& ((FuBenMenuModel)newModelList[i]).pk == localFubenInfoModel.curOpenFubenPk)
				{
					((FuBenMenuModel)newModelList[i]).info.missionState = 1;
				}
			}
		}
		else
		{
			// Without local progress the states are left as loaded.
			Debug.LogError("has no AppFubenInfoModel !!!");
		}
		
		return newModelList;
	}
	
	/// <summary>
	/// Hides the loading indicator, sets the retry handler and shows the response's message with a
	/// single Ok button, or a text read through XMLTools when that message is empty; isNeedAction
	/// is cleared so a later hide can deactivate the panel.
	/// </summary>
	private void loadFubenDataActionFail(MyControllerAction action)
	{
		AppServiceGetFubenListRespone rs = action.resultObj as AppServiceGetFubenListRespone;
		if (this.UIController)
		this.UIController.hideCheckingUI();
		
		Debug.Log("loadFubenDataActionFail");
		this.UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadFubenDataError;

		if (this.UIController)
		{
			string msg = string.Empty;
			if (rs._msg != string.Empty && rs._msg != null)
			{
				msg = rs._msg;
			}
			else
			{
				Debug.LogWarning("load Fuben List Fail msg!!!");
				msg = XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}

			this.UIController.showCheckingUI(msg, CheckType.NORMAL, 1, new string[]{"Ok"});			
		}
		
		isNeedAction = false;
		
	}
	
	/// <summary>
	/// Retry handler for the failure dialog; it only closes the dialog.
	/// </summary>
	private void onRetryActionWhenLoadFubenDataError()
	{
		if (this.UIController)
		this.UIController.hideCheckingUI();
	}
	
	private void onExitActionWhenLoadFubenDataError()
	{
		if (this.UIController)
		this.UIController.hideCheckingUI();
	}
}
