/*
 * Request carrying one name string, filled from JSON by the base fields and then the "name" key.
 */
using UnityEngine;
using LitJson;

public class AppServiceSetUserInfoRequest : AppServiceRequest
{

	public string name;

	public AppServiceSetUserInfoRequest ()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		
		setFieldFromJsonData<string> ("name", jData);
	}
}
