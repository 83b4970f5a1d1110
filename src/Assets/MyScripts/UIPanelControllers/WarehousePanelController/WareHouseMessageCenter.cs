/*
 * Loads the player's car-part list and hands it to the warehouse panel. OnPanelStartPoint shows
 * the panel through the stack controller and starts the load; ILoadCarPartShopItemList shows a
 * waiting overlay and runs the request. On success the result is wrapped in a CCarPartShopList,
 * stored in mCarPartShopObject and passed to the panel; on failure an alert is shown.
 */
using UnityEngine;

public class WareHouseMessageCenter : BaseNetFrameWork
{
	[HideInInspector]
	public HttpService_GetCarPartList HttpService_GetCarPartList;
	public WarehousePanel WarehousePanel;
	bool Lock;
	/// <summary>
	/// Last loaded CCarPartShopList, handed to the panel as a plain object.
	/// </summary>
	private System.Object _mCarPartShopObject;
	
	public System.Object mCarPartShopObject {
		get {
			return _mCarPartShopObject;
		}
		set {
			_mCarPartShopObject = value;
		}
	}


	public void OnPanelStartPoint(){
		BaseStackSequences_Controller.DoShowObjectStatic(this.WarehousePanel.gameObject);
		OnWareHouseButtonClick();
	}
	public void OnWareHouseButtonClick ()
	{
			ILoadCarPartShopItemList ();

	}
	public void OnPropButtonClick ()
	{
		// Logs a prop-panel statistics event, then asks the panel by SendMessage to run
		// OnPropButtonClick_SendMessage.
		StatisticalManager.SendOpenPanelEvent (StatisticalManager.SendOpenPanelEventMode.prop);

			this.WarehousePanel.gameObject.SendMessage ("OnPropButtonClick_SendMessage");

	}
	public void OnBackButtonClick ()
	{
		BaseStackSequences_Controller.DoCloseObjectStatic(true);
	}
	
	private void ILoadCarPartShopItemList ()
	{
		// Waiting overlay with no buttons; both callbacks hide it first.
		this.UIController.showCheckingUI ("", UIController.CheckingBtnMode.none, UIController.CheckingDateMode.dataWait, null, "");
		AppServiceGetAllCarPartsShopListRequest request = new AppServiceGetAllCarPartsShopListRequest ();
		request.userId = AppUserDataManager.curUserId;

		AppActions.GetMyCarPartsShopList action=new AppActions.GetMyCarPartsShopList(this);
		action.request = request;
		action.successCallBackFunc = NetworkRequestsSuccess;
		action.failCallBackFunc = NetworkRequestsFail;
		action.run ();
	}
	
	void NetworkRequestsSuccess (MyControllerAction action)
	{

		this.UIController.hideCheckingUI ();
		AppServiceGetMyCarPartsShopListRespone result = action.resultObj as AppServiceGetMyCarPartsShopListRespone;
		// Wraps result.list with its count and a back-reference to this center.
		CCarPartShopList list = new CCarPartShopList ();
		list.ListCount = result.list.Count;
		list.ListMyCarPartShopModel = result.list;
		list.MessageCenter = this;
		mCarPartShopObject = list;		
		// The panel is activated if needed before it receives the data.
		if (!this.WarehousePanel.gameObject.activeSelf) {
			this.WarehousePanel.gameObject.SetActive (true);
		}
		this.WarehousePanel.OnLoadMyWareHouse (mCarPartShopObject);
	}
	
	void NetworkRequestsFail (MyControllerAction action)
	{

		this.UIController.hideCheckingUI ();
		AppServiceGetMyCarPartsShopListRespone netWorkResult = action.resultObj as AppServiceGetMyCarPartsShopListRespone;
		// Retry and exit use the inherited handlers, which only hide the checking UI.
		this.UIController.retryCheckingBtnActionEvent = onRetryActionWhenLoadRallyItemListError;
		this.UIController.exitCheckingBtnActionEvent = onExitActionWhenLoadRallyItemListError;
		// An empty _msg falls back to a localized error text read through XMLTools; a null
		// response shows no alert.
		if (netWorkResult != null) {
			if (netWorkResult._msg != string.Empty) {
				this.UIController.showCheckingUI (netWorkResult._msg, UIController.CheckingBtnMode.alert, UIController.CheckingDateMode.buttonWait, new string[1]{ "Ok" });
			} else {
				string _errString = XMLTools.ReadItemText ("LaunchSceneErrorStr/GetGameInfoErrorStr");
				this.UIController.showCheckingUI (_errString, UIController.CheckingBtnMode.alert, UIController.CheckingDateMode.buttonWait, new string[1]{ "Ok" });
			}
		}
	}
	
	
	
	
}
