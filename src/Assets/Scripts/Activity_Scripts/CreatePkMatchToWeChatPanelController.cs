/*
 * Creates a PK match on the server from the current car's data, then either shares the match
 * through WeChat or starts it directly. The flow is: a button handler calls createPKMatchAction;
 * on success, HandleCallBackAction turns the response into a match id, or -1 when the server
 * returned an action; then OnCreatePKMatchSuccess branches on matchType. After a successful WeChat
 * share, a send-link request is made, and on its success the match starts through mainController.
 * Server-side shortfalls show a dialog whose retry button opens the matching shop panel. The
 * request field stays set while a create call is in flight, so repeated taps are ignored.
 */
using UnityEngine;

public class CreatePkMatchToWeChatPanelController : MonoBehaviour {
	
	public UIController UIController;
	public MainController mainController;
	
    public CompititionGroupModel vGroupModel;
	
	public MyTools.MyDelegateVoidVoid onEnterPkMatchNoTiliEvent;
	public MyTools.MyDelegateVoidVoid onEnterPkMatchNoGoldEvent;
	public MyTools.MyDelegateVoidVoid onEnterPkMatchNoGemEvent;
	public MyTools.MyDelegateVoidVoid onEnterPkMatchSuccessEvent;
	

	/// <summary>
	/// Non-null only between createPKMatchAction and the success or fail callback; it is the guard
	/// against sending two creates at once.
	/// </summary>
	private AppServiceCreatePKMatchRequest request;

	/// <summary>
	/// Match id kept for the asynchronous WeChat reply and the later send-link success handler.
	/// </summary>
	private int _sendLinkMatchId;
    void CancelBtnOnClick(GameObject obj) {
		close();
	}
	
	public void close() {
		BaseStackSequences_Controller.DoCloseObjectStatic(false);
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Match type codes follow the note in createPKMatchAction: "2" sends to one WeChat friend, "3"
	/// to WeChat friends, and "0" is a world PK.
	/// </summary>
	public void weChatMatchBtnOnClick(GameObject obj) {
		createPKMatchAction (vGroupModel.id, "2");
	}
	
	void weChatFirendMatchBtnOnClick(GameObject obj) {
		createPKMatchAction (vGroupModel.id, "3");
	}
	
	public void worldMatchBtnOnClick(GameObject obj) {
		createPKMatchAction (vGroupModel.id, "0");
	}
	
	
	/// <summary>
	/// A negative id means HandleCallBackAction already showed a shortfall or error dialog. The
	/// matchType is read from request before request is cleared at the end, so the null assignment
	/// must stay last. Types other than "2" and "3" start the match at once, without a WeChat
	/// share.
	/// </summary>
	void OnCreatePKMatchSuccess(int matchId) {
		if(matchId<0) {
			Debug.LogWarning("CreatePKMatch not success, no gem , gold, tili!!!");//no onEnterPkMatchSuccessEvent , no gem or no gold 
		}else {
		this._sendLinkMatchId = matchId;
		if(request.matchType == "3") {//friend
			GameDelegate.SendWeiXinPKToFriends(matchId.ToString(),OnWechatReq);
		}else if(request.matchType == "2") {//someone
			GameDelegate.SendWeiXinPKToOneFriend(matchId.ToString(),OnWechatReq);
		}else {
			StartMacth(matchId);
		}
		}
		request=null;
	}
	
	/// <summary>
	/// Only the exact string "Success" continues to the send-link request; any other result is
	/// passed to UIController as a failure.
	/// </summary>
	public void OnWechatReq(string argResult) {
		if(argResult == "Success") {
			doOnePKMatchSendLinkAction(this._sendLinkMatchId);
		}else {
			Debug.LogWarning("send wechat return Error!!!");
			if(this.UIController!=null){
				this.UIController.OnCreatePkMatchToWeChatFail(argResult);
			}
		}
	}

    #region Enter_Pk

    public delegate void WechatReqFailDelegate(string str);

    public WechatReqFailDelegate OnWechatReqFailFunc;

    /// <summary>
    /// Does nothing when mainController is not assigned.
    /// </summary>
    public void StartMacth(int vMatchId)
    {
        if (mainController != null)
        {
            mainController.getPKMatchDetailAction(vMatchId);
        }
    }
	#endregion
	
	/// <summary>
	/// Shows a busy indicator and then tells the server that the match link was sent; both
	/// callbacks hide that indicator.
	/// </summary>
	private void doOnePKMatchSendLinkAction(int matchId) {
		if(this.UIController) {
			this.UIController.showCheckingUI(string.Empty,1,2,null,string.Empty);
		}
		
		AppServiceOnePKMatchSendLinkRequest serviceRequest = new AppServiceOnePKMatchSendLinkRequest();
		AppActions.DoOnePKMatchSendLink action = new AppActions.DoOnePKMatchSendLink(this);
		
		serviceRequest.matchId = matchId.ToString();
		action.request = serviceRequest;
		action.successCallBackFunc = new MyControllerAction.SuccessCallBack(doOnePKMatchSendLinkActionSuccess);
		action.failCallBackFunc = new MyControllerAction.FailCallBack(doOnePKMatchSendLinkActionFail);
		action.run();
	}
	
	private void doOnePKMatchSendLinkActionSuccess(MyControllerAction action) {
		Debug.Log("doOnePKMatchSendLinkActionSuccess");
		
		if(this.UIController) {
			this.UIController.hideCheckingUI();
		}

		StartMacth(_sendLinkMatchId);
	}
	
	private void doOnePKMatchSendLinkActionFail(MyControllerAction action) {
		Debug.Log("doOnePKMatchSendLinkActionFail");
		if(this.UIController) {
			this.UIController.hideCheckingUI();
		}
		
		// Uses the server message when it is non-empty, otherwise the generic localized error
		// text.
		AppServiceOnePKMatchSendLinkRespone respone = action.resultObj as AppServiceOnePKMatchSendLinkRespone;
		
		this.UIController.retryCheckingBtnActionEvent = this.onExitActionWhenCreatePKMatchActionError;
		
		if(this.UIController) {
			string msg;
			if(respone._msg != string.Empty && respone._msg != null) {
				msg = respone._msg;
			}else {
				Debug.LogWarning("doOnePKMatchSendLinkAction Fail msg!!!");
				msg= XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			this.UIController.showCheckingUI(msg,3,1,new string[]{"Ok"},string.Empty);
		}
	}
	
	
	//------------------
	public void createPKMatchAction(int matchGroupId,string matchType = "0") {
		
		if(request != null) {
			return;
		}
		
		if(this.UIController) {
			this.UIController.showCheckingUI(string.Empty,1,2,null,string.Empty);
		}
		
		request = new AppServiceCreatePKMatchRequest();
		
		// Car pk, id, level and gaizhuangLevel are all read from the user's current car model at
		// the moment of the call.
		string userCarPK = AppUserDataManager.curUserDataInfo().curCarModel.pk;
		string userCarId = AppUserDataManager.curUserDataInfo().curCarModel.id;
		int userCarLevel = AppUserDataManager.curUserDataInfo().curCarModel.level;
		int userCarGaizhuangLevel = AppUserDataManager.curUserDataInfo().curCarModel.gaizhuangLevel;
		
		request.matchGroupId = matchGroupId;
		request.userCarPk = userCarPK;
		request.userCarLevel = userCarLevel;
		request.userCarId = userCarId;
		request.matchType = matchType;//0 world pk , 1 tiantine , 2 send linkId to wechat friend,3send linkId to wechat friends, 4 play with pk list
		request.userCarGaizhuangLevel = userCarGaizhuangLevel;
		
		AppActions.CreatePKMatch action = new AppActions.CreatePKMatch(this);
		action.request = request;
		action.successCallBackFunc = new MyControllerAction.SuccessCallBack(createPKMatchActionSuccess);
		action.failCallBackFunc = new MyControllerAction.FailCallBack(createPKMatchActionFail);
		action.run();
	}
	
	/// <summary>
	/// Sets the global game mode to Compitition and marks this user as the creator ("N" for join
	/// user) before it looks at the response. Any non-empty action means the server refused:
	/// "no_gold", "no_gem" and "no_tili" each link the dialog's retry button to the matching shop
	/// panel, and other actions show the server message or a generic error. All of these cases
	/// return -1.
	/// </summary>
	private int HandleCallBackAction(MyControllerAction action) {
		AppServiceCreatePKMatchRespone respone = action.resultObj as AppServiceCreatePKMatchRespone;

		GameInfo.curGameModeType =GameInfo.GameModeType.Compitition;
		GameInfo.curCompititionModeIsJoinUser = "N";
		if(respone.action != null && respone.action != string.Empty) {
			if(respone.action == "no_gold") {
				if(this.UIController) {
					this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenCreatePKMatchActionNoGold;
					this.UIController.showCheckingUI(respone.msg,3,1,new string[]{"Ok"},"no_gold");
				}
			}else if(respone.action == "no_gem") {
				if(this.UIController) {
					this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenCreatePKMatchActionNoGem;
					this.UIController.showCheckingUI(respone.msg,3,1,new string[]{"Ok"},"no_gem");
				}
			}else if(respone.action == "no_tili") {
				if(this.UIController) {
					this.UIController.retryCheckingBtnActionEvent = this.onRetryActionWhenCreatePKMatchActionNoTili;
					this.UIController.showCheckingUI(respone.msg,3,1,new string[]{"Ok"},"no_tili");
				}
			}else {
				if(this.UIController) {
					this.UIController.retryCheckingBtnActionEvent = this.onExitActionWhenCreatePKMatchActionError;
				string msg;
				// A null or empty message falls back to the generic localized error text.
				if(respone.msg != null) {
					if(respone.msg != string.Empty)
					msg= respone.msg;
					else {
						Debug.LogWarning("CreatePKMatch other action msg!!!");
						msg= XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
				}
				}else {
					Debug.LogWarning("CreatePKMatch other action msg!!!");
					msg= XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
				}
				this.UIController.showCheckingUI(msg,3,1,new string[]{"Ok"},string.Empty);
				}
			}
			return -1;
		}
		return respone.matchId;
	}
	
	/// <summary>
	/// The busy indicator is hidden before the response is handled, so a shortfall dialog shown by
	/// HandleCallBackAction is not hidden again.
	/// </summary>
	private void createPKMatchActionSuccess(MyControllerAction action) {
		Debug.Log("createWorldPKMatchActionSuccess");
		
		if(this.UIController) {
			this.UIController.hideCheckingUI();
		}
		
		OnCreatePKMatchSuccess(HandleCallBackAction(action));
	}
	
	/// <summary>
	/// Clears request at the end, so the user can try creating a match again.
	/// </summary>
	private void createPKMatchActionFail(MyControllerAction action) {
		Debug.Log("createPKMatchActionFail");
		
		if(this.UIController) {
			this.UIController.hideCheckingUI();
		}
		
		AppServiceCreatePKMatchRespone respone = action.resultObj as AppServiceCreatePKMatchRespone;
		
		this.UIController.retryCheckingBtnActionEvent = this.onExitActionWhenCreatePKMatchActionError;
		
		if(this.UIController) {
			string msg;
			if(respone._msg != string.Empty && respone._msg != null) {
				msg = respone._msg;
			}else {
				Debug.LogWarning("createPKMatch Fail msg!!!");
				msg= XMLTools.ReadItemText("LaunchSceneErrorStr/GetGameInfoErrorStr");
			}
			this.UIController.showCheckingUI(msg,3,1,new string[]{"Ok"},string.Empty);
		}
		request = null;
	}
	
	

	
	
	/// <summary>
	/// Retry handlers for the shortfall dialogs close the dialog and open the shop panel for the
	/// missing resource.
	/// </summary>
	private void onRetryActionWhenCreatePKMatchActionNoTili() {
		if(this.UIController) {
			this.UIController.hideCheckingUI();
		}
		if(this.UIController != null) {
			this.UIController.initShopPanelTiliInfo();
		}
	}
	
	private void onRetryActionWhenCreatePKMatchActionNoGem() {
		if(this.UIController) {
			this.UIController.hideCheckingUI();
		}
		
		if(this.UIController != null) {
			this.UIController.initShopPanelGemInfo();
		}
	}
	
	private void onRetryActionWhenCreatePKMatchActionNoGold() {
		if(this.UIController) {
			this.UIController.hideCheckingUI();
		}
		
		if(this.UIController != null) {
			this.UIController.initShopPanelGoldInfo();
		}
	}
	
	private void onExitActionWhenCreatePKMatchActionError() {
		if(this.UIController) {
			this.UIController.hideCheckingUI();
		}
	}
}
