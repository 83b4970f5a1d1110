/*
 * Drives the announcement-and-task panel, which has two tabs. The task tab sends an
 * AppActions.GetTaskList request and passes the returned list to UserTaskListController. The
 * announcement tab starts HttpService_GetAnnouncement, which calls back by method name, and
 * rebuilds one grid row per announcement. ShowTab opens the panel if needed and shows exactly one
 * tab's content. While the task request runs, UIController shows a wait dialog; on failure that
 * dialog becomes an alert. OnPanelStartPoint opens the panel through
 * BaseStackSequences_Controller, so OnBackButtonClick closes it through the same stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 公告与任务面板的消息中心：任务标签拉取任务列表，公告标签拉取公告列表
public class MessageCenter_AnnouncementAndMission : MonoBehaviour
{
	public UIController UIController;
	public GameObject AnnouncementAndMissionPanel;

	public UserTaskListController UserTaskListController;

	public HttpService_GetAnnouncement HttpService_GetAnnouncement;
	public UIGrid AnnouncementGrid;
	public GameObject AnnouncementItemPrefab;

	/// <summary>
	/// Holds the rows spawned by the last announcement load, so the next load can destroy them
	/// before adding new ones.
	/// </summary>
	private List<GameObject> announcementItems = new List<GameObject> ();

	// 主界面的任务按钮
	public void OnPanelStartPoint ()
	{
		BaseStackSequences_Controller.DoShowObjectStatic (this.AnnouncementAndMissionPanel);
		// The panel always opens on the task tab, which also starts the task request.
		OnTaskButtonClick ();
	}

	public void OnTaskButtonClick ()
	{
		ShowTab (true);
		// Shows a button-less waiting dialog for as long as the request runs; GetTaskListFail
		// hides it before it shows its alert.
		this.UIController.showCheckingUI ("", UIController.CheckingBtnMode.none, UIController.CheckingDateMode.dataWait, null, "");

		AppActions.GetTaskList action = new AppActions.GetTaskList (this);
		action.request = new AppServiceGetTaskListRequest ();
		action.successCallBackFunc = GetTaskListSuccess;
		action.failCallBackFunc = GetTaskListFail;
		action.run ();
	}

	public void OnAnnouncementButtonClick ()
	{
		ShowTab (false);
		GameObject callBackObject = this.gameObject;
		// The callback is given as a string, so renaming OnLoadAnnouncementListFinish without
		// changing this string breaks the link.
		this.HttpService_GetAnnouncement.InitHttpGetAnnouncementRequest (ref callBackObject, "OnLoadAnnouncementListFinish");
		this.HttpService_GetAnnouncement.OnRunHttpService ();
	}

	public void OnBackButtonClick ()
	{
		BaseStackSequences_Controller.DoCloseObjectStatic (true);
	}

	private void ShowTab (bool isTask)
	{
		// The panel is activated here as well, so either tab button works even when the panel was
		// hidden.
		if (!this.AnnouncementAndMissionPanel.activeSelf) {
			this.AnnouncementAndMissionPanel.SetActive (true);
		}
		this.UserTaskListController.gameObject.SetActive (isTask);
		this.AnnouncementGrid.gameObject.SetActive (!isTask);
	}

	void GetTaskListSuccess (MyControllerAction action)
	{
		AppServiceGetTaskListRespone result = action.resultObj as AppServiceGetTaskListRespone;
		this.UserTaskListController.initUserTaskList (result.list);
	}

	void GetTaskListFail (MyControllerAction action)
	{
		this.UIController.hideCheckingUI ();
		AppServiceGetTaskListRespone result = action.resultObj as AppServiceGetTaskListRespone;
		// Both the retry and exit buttons only close the alert; the task request is not sent
		// again.
		this.UIController.retryCheckingBtnActionEvent = onRetryActionWhenError;
		this.UIController.exitCheckingBtnActionEvent = onRetryActionWhenError;
		// The server's own _msg is used when present; a missing result or an empty message falls
		// back to the localized text.
		string msg = (result != null && !string.IsNullOrEmpty (result._msg)) ? result._msg : XMLTools.ReadItemText ("LaunchSceneErrorStr/GetGameInfoErrorStr");
		this.UIController.showCheckingUI (msg, UIController.CheckingBtnMode.alert, UIController.CheckingDateMode.buttonWait, new string[1]{ "Ok" });
	}

	void onRetryActionWhenError ()
	{
		this.UIController.hideCheckingUI ();
	}

	// HttpService_GetAnnouncement 的回调：一条公告一个 AnnouncementItem
	private void OnLoadAnnouncementListFinish (object vObject)
	{
		// Old rows are destroyed first, so reopening the tab does not stack a second copy of the
		// list.
		foreach (GameObject go in this.announcementItems) {
			Destroy (go);
		}
		this.announcementItems.Clear ();

		CCAnnouncementItem list = (CCAnnouncementItem)vObject;
		for (int i = 0; i < list.ListCount; i++) {
			GameObject go = (GameObject)Instantiate (this.AnnouncementItemPrefab);
			go.name = "AnnouncementItem_" + i;
			// Setting transform.parent keeps the world scale, so localScale is reset to one to
			// match the grid's own scale.
			go.transform.parent = this.AnnouncementGrid.transform;
			go.transform.localScale = Vector3.one;
			go.SetActive (true);
			go.GetComponent<AnnouncementItem> ().InitAnnouncementItem (list.ListGetAnnouncementListModel [i]);
			this.announcementItems.Add (go);
		}
		// Asks the NGUI grid to lay out the new children again on its next update.
		this.AnnouncementGrid.repositionNow = true;
	}
}
