/*
 * Data models for a car and its numeric properties, filled from LitJson data by keys named like
 * the fields, with the nested property object parsed as its own model.
 */
using UnityEngine;

public class CarModel:MyModel
{
	public string id;
	public string pk;
	public int level;

	public string name;
	public int price;
	public int gem;
	/// <summary>
	/// rank starts at 1 before any JSON is applied.
	/// </summary>
	public int rank = 1;
	public int minLevel;
	public int maxLevel;
	public int hpLevel;
	public int speedLevel;
	public int attackLevel;
	public string prefabName;
	public int gaizhuangLevel;//改装等级	
	
	public CarPropertyModel property;
	
	public CarModel ()
	{
	}
	
	/// <summary>
	/// Runs the base parse first, then reads each field; the nested property object goes through
	/// setModelFieldFromJsonData so it becomes a CarPropertyModel rather than a plain value.
	/// </summary>
	public override void fillWithJsonData (LitJson.JsonData jData)
	{
		base.fillWithJsonData (jData);
		this.setFieldFromJsonData<string> ("id", jData);
		this.setFieldFromJsonData<string> ("pk", jData);
		this.setFieldFromJsonData<int> ("level", jData);
		this.setFieldFromJsonData<string> ("name", jData);
		this.setFieldFromJsonData<int> ("price", jData);
		this.setFieldFromJsonData<int> ("gem", jData);
		this.setFieldFromJsonData<int> ("rank", jData);
		this.setFieldFromJsonData<int> ("minLevel", jData);
		this.setFieldFromJsonData<int> ("maxLevel", jData);
		this.setFieldFromJsonData<int> ("hpLevel", jData);
		this.setFieldFromJsonData<int> ("speedLevel", jData);
		this.setFieldFromJsonData<int> ("attackLevel", jData);
		this.setFieldFromJsonData<string> ("prefabName", jData);
		this.setFieldFromJsonData<int> ("gaizhuangLevel", jData);
		
		this.setModelFieldFromJsonData<CarPropertyModel> ("property", jData);
	}
}

/// <summary>
/// Serializable lets Unity's serializer store this type when it appears as a serialized field, for
/// example in the inspector.
/// </summary>
[System.Serializable]
public class CarPropertyModel:MyModel
{
	public int level;
	public int hp;
	public int attack;
	public int defense;
	public int maxSpeed;
	public int acceleration;
	public int agility;
	public int power;
	
	public int price;
	public int jingyan;
	public int nextlevelJingyan;

	public CarPropertyModel ()
	{
	}
	
	/// <summary>
	/// Reads every declared field from the key of the same name; unlike CarModel it has no nested
	/// models.
	/// </summary>
	public override void  fillWithJsonData (LitJson.JsonData jData)
	{
		base.fillWithJsonData (jData);
		this.setFieldFromJsonData<int> ("level", jData);
		this.setFieldFromJsonData<int> ("maxSpeed", jData);
		this.setFieldFromJsonData<int> ("acceleration", jData);
		this.setFieldFromJsonData<int> ("hp", jData);
		this.setFieldFromJsonData<int> ("jingyan", jData);
		this.setFieldFromJsonData<int> ("nextlevelJingyan", jData);
		this.setFieldFromJsonData<int> ("agility", jData);
		this.setFieldFromJsonData<int> ("power", jData);
		this.setFieldFromJsonData<int> ("attack", jData);
		this.setFieldFromJsonData<int> ("defense", jData);
		this.setFieldFromJsonData<int> ("price", jData);
	}
}
