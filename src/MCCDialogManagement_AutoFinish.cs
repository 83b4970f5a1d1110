/*
 * Shows the dialog for an automatically finished match. It stores the model, turns on either the
 * bonus object or the fail object, and picks the title and note by whether anyone joined. The
 * enter handler hides both objects, closes the top stacked object, reports the match as read by
 * its id and notifies UIController. Claiming the bonus goes through UIController and then returns
 * to the enter flow.
 */
using UnityEngine;

public class MCCDialogManagement_AutoFinish : MCCDialogManagement {
	public GameObject FaileObject;
	public GameObject GetBonusObject;
	public HttpService_SetPKMatchInformationRead HttpService_SetPKMatchInformationRead;
	private CompititionMatchItemModel _Model;
	
	[HideInInspector]
	public string XML_PATH_AutoFinishTitle = "MenuSceneStr/AutoFinishTitle";
	[HideInInspector]
	public string XML_PATH_AutoFinishNote = "MenuSceneStr/AutoFinishNote";
	[HideInInspector]
	public string XML_PATH_AutoFinishTitle_NoJoinUserTitle = "MenuSceneStr/NoJoinUser_AutoFinishTitle";
	[HideInInspector]
	public string XML_PATH_AutoFinishNote_NoJoinUserContent = "MenuSceneStr/NoJoinUser_AutoFinishNote";
	#region public 
	public void ShowDialogAutoFinish(ref CompititionMatchItemModel vModel ,bool isCurrentUserWin = true){
		// Order matters, because SetNoteAndTitle reads the model stored here.
		initModel(ref vModel);
		SetObjectActive(ref vModel ,isCurrentUserWin);
		SetNoteAndTitle();
	}
	#endregion
	
	#region private
	
	private void OnEnterButtonClick(){
		// SetObjectActive only ever turns objects on, so both are turned off here before the next
		// show.
		Re_SetGameObjectVisable();
		BaseStackSequences_Controller.DoCloseObjectStatic(true);
		this.HttpService_SetPKMatchInformationRead.OnRunHttpService(_Model.id.ToString());
		if(this.UIController != null){
			this.UIController.OnCompititionClose();
		}	
	}
	private void OnGetBonusButtonClick(){
		// The callback is passed by name as a string, so renaming
		// OnGetBonusButtonClick_CallBackFunction breaks the reply from UIController.
		this.UIController.OnGetPKMatchReward(_Model,gameObject,"OnGetBonusButtonClick_CallBackFunction");
	}
	private void OnGetBonusButtonClick_CallBackFunction(){
		MySound.mySound.playActionMusic(6);
		// Marks the reward as taken on the shared model before refreshing the challenge list and
		// closing.
		_Model.winnerReward = "Y";
		this.UIController.myChallengeBtnOnClick(null);
		OnEnterButtonClick();

	}
	private void initModel(ref CompititionMatchItemModel vModel){
		_Model = new CompititionMatchItemModel();
		_Model = null;
		_Model = vModel;		
	}
	private void Re_SetGameObjectVisable(){
		FaileObject.SetActive(false);
		GetBonusObject.SetActive(false);
	}
	private void SetObjectActive(ref CompititionMatchItemModel vModel ,bool isCurrentUserWin = true){
		
		BaseItem _BaseItem = new BaseItem();
		// A win shows the bonus object only if the user can still get the bonus. A loss, or a win
		// without a bonus, shows the fail object.
		if(isCurrentUserWin){
			
			if(_BaseItem.IsCurrentUserCanGetBonus(vModel)){
				GetBonusObject.SetActive(true);
			}else{
				FaileObject.SetActive(true);
			}	
		}else{
			FaileObject.SetActive(true);
		}
	}
	private void SetNoteAndTitle(){
		
		BaseItem _BaseItem = new BaseItem();
		if(_BaseItem.IsMatchFinishAndNoPlayerJoin(_Model)){
			_BaseItem._baseFunction_SetLabelText(ref NoteLabelTitle,
												XMLTools.ReadItemText(XML_PATH_AutoFinishTitle_NoJoinUserTitle)
												);
			_BaseItem._baseFunction_SetLabelText(ref NoteLabel,
												XMLTools.ReadItemText(XML_PATH_AutoFinishNote_NoJoinUserContent)
												);
			
		}else{
			_BaseItem._baseFunction_SetLabelText(ref NoteLabelTitle,
												XMLTools.ReadItemText(XML_PATH_AutoFinishTitle)
												);
			_BaseItem._baseFunction_SetLabelText(ref NoteLabel,
												XMLTools.ReadItemText(XML_PATH_AutoFinishNote)
												);
		}
	}
	#endregion
}
