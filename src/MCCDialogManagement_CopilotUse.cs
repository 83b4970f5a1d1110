/*
 * Fills a copilot-use confirmation dialog and forwards its buttons to the
 * CopilotCharacterDialogView on ParentObject. ShowDialog caches that view, then writes the note
 * for the given type and the shared title. The cancel and use handlers rely on the cached view, so
 * ShowDialog must run first.
 */
using UnityEngine;

public class MCCDialogManagement_CopilotUse : MonoBehaviour {
	public UILabel NoteLabel;
	public UILabel NoteLabelTitle;
	[HideInInspector]
	public GameObject ParentObject;
	private CopilotCharacterDialogView CopilotCharacterDialogView;
	
	[HideInInspector]
	public string XML_PATH_CopilotUseDialogTitle = "MenuSceneStr/CopilotUseDialogTitle";
	[HideInInspector]
	public string XML_PATH_CopilotUseDialogNote = "MenuSceneStr/CopilotUseDialogNote";
	[HideInInspector]
	public string XML_PATH_CopilotUseDialogNormalAlarmNote = "MenuSceneStr/CopilotUseDialogNoteNormalAlarm";
	#region public
	public void ShowDialog(MyCopilotItemListModel vModel ,UseCopilotType vType = UseCopilotType.Conflict){
		this.CopilotCharacterDialogView = ParentObject.GetComponent<CopilotCharacterDialogView>();
		SetNoteAndTitle(vModel,vType);
	}
	#endregion
	
	#region private
	private void OnCancelButtonClick(){
		this.CopilotCharacterDialogView.OnCloseDialog();
	}
	private void OnUseButtonClick(){
		// The use action closes the top stacked object before the view handles the item. Cancel
		// only asks the view to close.
		BaseStackSequences_Controller.DoCloseObjectStatic(true);
		this.CopilotCharacterDialogView.OnUserItemDialog();	
	}
	private void SetNoteAndTitle(MyCopilotItemListModel vModel ,UseCopilotType vType){
		
		BaseItem_Copilot _BaseItem = new BaseItem_Copilot();
		string Title = string.Empty;
		string Note = string.Empty;
		string bindingCarName = string.Empty;
		string curCarName = _BaseItem.GetCurrentCarName();
		
		// Conflict fills {0} with the car the copilot is bound to and {1} with the current car.
		// NormalAlarm fills only {0}, with the current car. Any other type leaves the note
		// unchanged, while the title is set in every case.
		switch(vType){
			
			case UseCopilotType.Conflict :
											Note = XMLTools.ReadItemText(XML_PATH_CopilotUseDialogNote);
											
											bindingCarName = _BaseItem.GetCurrentCopilotBindingCarName(vModel);
											_BaseItem._baseFunction_SetLabelText(ref NoteLabel,
																				string.Format(
																				Note,
																				bindingCarName,
																				curCarName)
																				);
											break;
											
			case UseCopilotType.NormalAlarm :
											Note = XMLTools.ReadItemText(XML_PATH_CopilotUseDialogNormalAlarmNote);
											
											_BaseItem._baseFunction_SetLabelText(ref NoteLabel,
																				string.Format(
																				Note,
																				curCarName)
																				);
											break;
		}
		
		Title = XMLTools.ReadItemText(XML_PATH_CopilotUseDialogTitle);
		_BaseItem._baseFunction_SetLabelText(ref NoteLabelTitle,
																		Title
																		);
	}
	#endregion
	
}
