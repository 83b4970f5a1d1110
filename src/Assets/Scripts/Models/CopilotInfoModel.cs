/*
 * Describes one copilot read from LitJson data: identity and display fields, drop prices as
 * strings, and a nested CopilotEffectModel whose e1 and e2 car properties
 * getCopilotPropertyByCarPk chooses between.
 */
using UnityEngine;


public class CopilotInfoModel:MyModel
{
	public string pk;
	public string name;
	public string head;
	public int color;
	public string star;
	public int level;
	public string note;
	public string dropPrice;
	public string dropGem;
	public CopilotEffectModel effect;
	
	//for my by client
	public string needUserLevel; // what level user can use it
	
	public CopilotInfoModel() {
	}
	
	public override void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		this.setFieldFromJsonData<string>("pk", jData);
		this.setFieldFromJsonData<string>("name", jData);
		this.setFieldFromJsonData<string>("head", jData);
		this.setFieldFromJsonData<int>("color", jData);
		this.setFieldFromJsonData<string>("star", jData);
		this.setFieldFromJsonData<int>("level", jData);
		this.setFieldFromJsonData<string>("note", jData);
		this.setFieldFromJsonData<string>("dropPrice", jData);
		this.setFieldFromJsonData<string>("dropGem", jData);
		
		// effect is parsed as a nested model, and needUserLevel is read from the same JSON object
		// as the server fields.
		this.setModelFieldFromJsonData<CopilotEffectModel>("effect", jData);
		this.setFieldFromJsonData<string>("needUserLevel", jData);
		
		
	}
}
