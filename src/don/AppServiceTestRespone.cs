/*
 * Minimal response that reads the base result fields, then the single "msg" string.
 */
using UnityEngine;

public class AppServiceTestRespone : AppServiceRespone
{

	public string msg;
	
	public AppServiceTestRespone ()
	{
	}

	protected override void fillWithResultData (LitJson.JsonData jData)
	{
		base.fillWithResultData (jData);
		
		setFieldFromJsonData<string> ("msg", jData);
	}
}
