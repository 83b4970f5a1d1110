/*
 * Fills a warehouse-style list item with one task's title, note, progress, prize count, picture
 * and tag. On click, it passes the stored task to the shared dialog manager, which either claims
 * the finished task or opens the task dialog. InitTaskItem must run before a click, since the
 * click handler reads the model that InitTaskItem stores.
 */
using UnityEngine;
using System;
using ASGameCore;

public class UserTaskItem : BaseItem_WareHouse
{
    public UILabel TaskNote;
    public UILabel TaskTitle;
    public UILabel CurrentProgressLabelValue;
    public UILabel Number;
    public UILabel TagLable;
    public UISprite TaskPic;
    public UISprite TagPic;
	
    public InCommonUseDialogManagement InCommonUseDialogManagement;

    private TaskModel _model;

    public void InitTaskItem(object vObject)
    {
        _model = new TaskModel();
        _model = null;
        // A null argument passes this cast and is caught by the check below, but a non-null object
        // of another type makes the cast throw.
        _model = (TaskModel)vObject;

        if (_model == null)
        {
            Debug.LogError("[UserTaskItem][InitTaskItem] model is Null!!!");
            return;
        }

        _baseFunction_SetLabelText(ref TaskTitle, _model.taskTitle);
        _baseFunction_SetLabelText(ref TaskNote, _model.taskNote);
        SetUserTaskProgress(ref CurrentProgressLabelValue, _model);
        _baseFunction_SetLabelText(ref Number, String.Format("x {0}", _model.prizeNum));

        SetPicBackGround(ref TaskPic, _model);
        SetTaskTag(ref TagPic, ref TagLable, _model);
    }

    //按钮事件
    private void OnTaskItemClick()
    {
        if (InCommonUseDialogManagement == null)
        {
            Debug.LogError("[UserTaskItem][OnTaskItemClick] InCommonUseDialogManagement is Null!!");
            return;
        }

        object mObject = _model;
        // The model is saved before branching so that both the finish call and the dialog can read
        // the current task.
        InCommonUseDialogManagement.SaveObject(mObject);

		// A finished task skips the dialog entirely; an unfinished one makes the dialog object
		// visible and shows it in task mode with an empty message.
		if(IsFinishTask(_model))
		{
			InCommonUseDialogManagement.GetBoundByUserFinish(true);
		}
		else
		{
	        BaseStackSequences_Controller.DoShowObjectStatic(InCommonUseDialogManagement.gameObject);
	        InCommonUseDialogManagement.gameObject.SetActive(true);
	        InCommonUseDialogManagement.ShowDialog4Task(false,string.Empty);
		}
    }

}
