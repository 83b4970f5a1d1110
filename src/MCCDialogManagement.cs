/*
 * Fills a shared match dialog's title and note labels for one of several waiting or unfinished
 * match states. The texts come from the XML_PATH_ keys and the match time from the model.
 * ShowDialog stores the model, decides which object and method the continue button messages, and
 * then formats the texts for the given state. The continue handler later hands the stored model to
 * UIController. The close handler closes the top stacked object before telling UIController the
 * competition view closed.
 */
using System;
using UnityEngine;

/* 此為 PK競速的共用訊息提示對話窗 */
public class MCCDialogManagement : MonoBehaviour {

	public UILabel NoteLabel;
	public UILabel NoteLabelTitle;
	[HideInInspector]
	public MainController MainController;
	public UIController UIController;
	public UIButtonMessage ContinueMatchButtonMessage;
	[HideInInspector]
	public GameObject SendMessageObject;
	[HideInInspector]
	public string SendMessageFunctionName;
	private CompititionMatchItemModel _Model;

	/// <summary>
	/// In the code, {0} receives userTitle, which stays empty unless the user type matches the
	/// state, and {1} receives BaseItem.ChangeTime of the model.
	/// </summary>
	public string XML_PATH_WaitUserMatch = "MenuSceneStr/WaitUserMatch"; 	// 輸入提示文字給目前好友在玩一場比賽的對話窗：{0}是對手名稱，{1}是比賽時間
	public string XML_PATH_WaitUserMatchTitle = "MenuSceneStr/WaitUserMatchTitle";	// 輸入等待使用者完成比賽的對話窗的標題
	public string XML_PATH_WaitChallenge = "MenuSceneStr/WaitChallenge"; 			// 輸入提示文字給目前沒有玩家在玩比賽的對話窗
	public string XML_PATH_WaitChallengeTitle = "MenuSceneStr/WaitChallengeTitle"; 	// 輸入提示文字給目前沒有玩家在玩比賽的對話窗的標題
	public string XML_PATH_WeiChar = "MenuSceneStr/WeiChar";	// Wei Char
	public string XML_PATH_GamePlay = "MenuSceneStr/GamePlay" ;	// Game Play
	
	public string XML_PATH_NotFinishTitle = "MenuSceneStr/NotFinishTitle"; 		// 輸入提示文字當比賽未完成時的對話窗標題
	public string XML_PATH_NotFinishMatch = "MenuSceneStr//NotFinishMatch"; 	// 輸入提示文字當比賽未完成時的對話窗內容
	
	
	#region public
	/// <summary>
	/// Shows the indicated dialog. The property of the dialog bind to the _Model
	/// </summary>
	/// <param name="vState">V state.</param>
	/// <param name="vModel">V model.</param>
	public void ShowDialog(PKMatchState4Dialog vState, CompititionMatchItemModel vModel, bool isExternalCall=false){
	
		if(_Model == null){
			_Model = new CompititionMatchItemModel();
		}
		// Each call replaces the model with vModel, and that model is what
		// OnContinueMatchButtonClick later uses.
		_Model = vModel;
		
		BaseItem _BaseItem = new BaseItem();
		PKMatchUserType myUserType = _BaseItem.GetPKMatchType(vModel);
		string userTitle = string.Empty;
		
		// With isExternalCall false, the continue button messages this object's
		// OnContinueMatchButtonClick. With true, it messages SendMessageObject and
		// SendMessageFunctionName, which must be set before this call.
		SetContinueButtonCallBackFunction(isExternalCall);
		
		// A state not listed here leaves both labels unchanged, although the model and the button
		// target are still updated.
		switch (vState) {
			case PKMatchState4Dialog.WaitWeiChar :
								// The WeiChar title is used only for WeiChat or WeiChatFriends
								// users. For anyone else userTitle stays empty and {0} formats to
								// nothing.
								if(myUserType == PKMatchUserType.WeiChat || myUserType == PKMatchUserType.WeiChatFriends){
									userTitle = XMLTools.ReadItemText(XML_PATH_WeiChar);
								}
		
								_BaseItem._baseFunction_SetLabelText(ref NoteLabelTitle,XMLTools.ReadItemText(XML_PATH_WaitUserMatchTitle));
								_BaseItem._baseFunction_SetLabelText(ref NoteLabel,
																	string.Format(
																	XMLTools.ReadItemText(XML_PATH_WaitUserMatch),
																	userTitle,
																	_BaseItem.ChangeTime(vModel))
																	);
								break;
								
			case PKMatchState4Dialog.WaitWeiCharAddIn :
								if(myUserType == PKMatchUserType.WeiChat || myUserType == PKMatchUserType.WeiChatFriends){
									userTitle = XMLTools.ReadItemText(XML_PATH_WeiChar);
								}
								
								_BaseItem._baseFunction_SetLabelText(ref NoteLabelTitle,XMLTools.ReadItemText(XML_PATH_WaitChallengeTitle));
								_BaseItem._baseFunction_SetLabelText(ref NoteLabel,
																	string.Format(
																	XMLTools.ReadItemText(XML_PATH_WaitChallenge),
																	userTitle,
																	_BaseItem.ChangeTime(vModel))
																	);				
							break;
							
			case PKMatchState4Dialog.WaitGameUser :
								// The game-user states use the GamePlay title only for the Omi or
								// GamePlayer types.
								if(myUserType == PKMatchUserType.Omi || myUserType == PKMatchUserType.GamePlayer){
									userTitle = XMLTools.ReadItemText(XML_PATH_GamePlay);
								}
								
								_BaseItem._baseFunction_SetLabelText(ref NoteLabelTitle,XMLTools.ReadItemText(XML_PATH_WaitUserMatchTitle));	
								_BaseItem._baseFunction_SetLabelText(ref NoteLabel,
																	string.Format(
																	XMLTools.ReadItemText(XML_PATH_WaitUserMatch),
																	userTitle,
																	_BaseItem.ChangeTime(vModel))
																	);
								break;
							
			case PKMatchState4Dialog.WaitSomeOneAddIn :
								if(myUserType == PKMatchUserType.Omi || myUserType == PKMatchUserType.GamePlayer){
									userTitle = XMLTools.ReadItemText(XML_PATH_GamePlay);
								}
								
								_BaseItem._baseFunction_SetLabelText(ref NoteLabelTitle,XMLTools.ReadItemText(XML_PATH_WaitChallengeTitle));
								_BaseItem._baseFunction_SetLabelText(ref NoteLabel,
																	string.Format(
																	XMLTools.ReadItemText(XML_PATH_WaitChallenge),
																	userTitle,
																	_BaseItem.ChangeTime(vModel))
																	);	
								break;
							
			case PKMatchState4Dialog.UserNotFinish :
								// This note takes the match time as {0} and has no user-type
								// title.
								_BaseItem._baseFunction_SetLabelText(ref NoteLabelTitle,XMLTools.ReadItemText(XML_PATH_NotFinishTitle));
								_BaseItem._baseFunction_SetLabelText(ref NoteLabel,
																	string.Format(
																	XMLTools.ReadItemText(XML_PATH_NotFinishMatch),
																	_BaseItem.ChangeTime(vModel))
																	);
								break;	
		}
	}
	#endregion
	
	#region private
	
	private void OnButtonClick( GameObject vobject ){
		
		// Closes the top stacked object even when UIController is missing, and only then lets
		// UIController react to the closed competition view.
		BaseStackSequences_Controller.DoCloseObjectStatic(true);
		
		if(this.UIController != null){
			this.UIController.OnCompititionClose();
		}	
	}
	private void OnContinueMatchButtonClick(GameObject vObject){
		if(this.UIController == null){
			Debug.LogError("[MCCDialogManagement][OnContinueMatchButtonClick] UIController is Null Return it!!!");
			return;
		}
		// The clicked button's world position becomes the end point of the dynamic path before the
		// match action starts.
		this.UIController.mainController.DynamicPathCtrl.DynamicEndPos=vObject.transform.position;
		BaseItem _BaseItem = new BaseItem();
		
		string targetId = string.Empty;
		if(!_BaseItem.isUserDataNull(_Model,false)){
			targetId = _Model.joinInfo.userId;
		}
		object vModel= _Model;
		// Passes the model stored by the last ShowDialog, so ShowDialog must run before this
		// button can be clicked.
		this.UIController.doPkMatchToWeChatFunc(vModel);
	}

	private void SetContinueButtonCallBackFunction(bool isWeiChar=false){
		
		// Without the button message component, the button keeps whatever target it already had.
		if(	ContinueMatchButtonMessage == null ){
			Debug.LogError("[MCCDialogManagement][SetContinueButtonCallBackFunction] ContinueMatchButtonMessage is null");
			return;
		}
		if(!isWeiChar){
			ContinueMatchButtonMessage.target = gameObject;
			ContinueMatchButtonMessage.functionName = "OnContinueMatchButtonClick";
		}else{
			ContinueMatchButtonMessage.target = SendMessageObject;
			ContinueMatchButtonMessage.functionName = SendMessageFunctionName;
		}
	}
	#endregion
}
