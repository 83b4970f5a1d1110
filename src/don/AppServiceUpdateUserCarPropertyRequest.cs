/*
 * Request to change one property of a user's car: userId, carId, type and val are read as strings
 * from same-named JSON keys after the base fields.
 */
using UnityEngine;
using LitJson;

public class AppServiceUpdateUserCarPropertyRequest : AppServiceRequest {
	
	/// <summary>
	/// Candidate values for type; fillWithJsonData stores whatever string arrives and does not
	/// compare it with these.
	/// </summary>
	public const string TYPE_hp_Level = "hp_level";
	public const string TYPE_speed_Level = "speed_level";
	public const string TYPE_attack_Level = "attack_level";
	
	public string userId;
	public string carId;
	public string type;
	public string val;

	public AppServiceUpdateUserCarPropertyRequest()
	{
	}
	
	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData (jData);
		
		setFieldFromJsonData<string>("userId", jData);
		setFieldFromJsonData<string>("carId", jData);
		setFieldFromJsonData<string>("type", jData);
		setFieldFromJsonData<string>("val", jData);
	}
}
