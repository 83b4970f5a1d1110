/*
 * Item property values jinbi and lockSpeed, both kept as strings read from same-named JSON keys
 * after the base fields.
 */
using UnityEngine;

public class LevelItemPropertyModel : MyModel {
	
	public string jinbi;
	public string lockSpeed;
	
	public LevelItemPropertyModel()
	{
	}
	
	override public void fillWithJsonData (LitJson.JsonData jData)
	{
		base.fillWithJsonData (jData);
		
		setFieldFromJsonData<string> ("jinbi", jData);
		setFieldFromJsonData<string> ("lockSpeed", jData);
	}
}
