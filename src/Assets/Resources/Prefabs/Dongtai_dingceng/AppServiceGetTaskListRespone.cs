/*
 * Reads the "list" entry of the data object into an ArrayList of TaskModel items, leaving the
 * envelope to the base class.
 */
using System.Collections;
using LitJson;

public class AppServiceGetTaskListRespone : AppServiceRespone{
	public ArrayList list;
	public AppServiceGetTaskListRespone()
	{
	}

	protected override void fillWithResultData(JsonData jData)
	{
		base.fillWithResultData(jData);
		setArrayModelFromJsonData<TaskModel>("list", jData);
	}
}
