/*
 * Request with userId, carId and val strings read from same-named JSON keys after the base fields;
 * unlike the car-property request, it has no type field.
 */
using UnityEngine;
using LitJson;

public class AppServiceUpdateUserCarRequest : AppServiceRequest {
	public string userId;
	public string carId;
	public string val;
	
	public AppServiceUpdateUserCarRequest()
	{
	}
	
	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData (jData);
		
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("carId", jData);
		setFieldFromJsonData<string>("val", jData);
	}
}
