/*
 * Wraps a task list; fillWithJsonData fills list with TaskModel elements, which callers must cast.
 */
using System.Collections;
using LitJson;

public class GetTaskListModel:MyModel
{
	public ArrayList list;
	
	public GetTaskListModel ():base()
	{
	}

	public override void fillWithJsonData(JsonData jData)
    {
		base.fillWithJsonData (jData);
		setArrayModelFromJsonData<TaskModel> ("list", jData);
    }
}
