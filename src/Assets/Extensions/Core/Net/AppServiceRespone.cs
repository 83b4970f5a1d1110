/*
 * Reads the response envelope, taking stat and msg from the root object into _stat and _msg, then
 * passes the nested data object to fillWithResultData for subclasses to read their own fields.
 */
using System;
using LitJson;

public class AppServiceRespone : MyModel{
	public bool _success;
	public string _stat;
	public string _msg;
	public AppServiceRespone()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("_stat", jData, "stat");
		setFieldFromJsonData<string>("_msg", jData, "msg");
		// Subclass hooks receive the data object, not the root, and are skipped when the key is
		// absent.
		if(checkJsonDataContainsKey(jData, "data"))
		{
			JsonData jData2 = jData["data"];
			fillWithResultData(jData2);
		}
	}

	protected virtual void fillWithResultData(JsonData jData)
	{
	}

	/// <summary>
	/// Only the exact string "1" counts as success: "1" gives true, while "0", "true", an empty
	/// string or null give false.
	/// </summary>
	public bool isStatOk()
	{
		return !string.IsNullOrEmpty(_stat) && "1".Equals(_stat);
	}
	public bool isSuccess()
	{
		return isStatOk();
	}
	public string getMsg()
	{
		return _msg;
	}
}
