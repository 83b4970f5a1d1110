/*
 * Item definition models. DaojuModel carries an item's pk, name and skin, plus plist, a list of
 * DaojuPropertyModel entries that each give a type, name, changeValue, effectType and effectTime.
 * Every scalar in both classes is a string.
 */
using System;
using System.Collections;
using LitJson;

public class DaojuModel:MyModel
{
	public String pk;
	public String name;
	public String skin;
	public ArrayList plist;
	
	public DaojuModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("pk", jData);
		setFieldFromJsonData<string>("name", jData);
		setFieldFromJsonData<string>("skin", jData);
		// plist elements are DaojuPropertyModel objects in an untyped ArrayList, so they must be
		// cast when read.
		setArrayModelFromJsonData<DaojuPropertyModel>("plist", jData);
	}
}

public class DaojuPropertyModel:MyModel
{
	public String type;
	public String name;
	public String changeValue;
	public String effectType;
	public String effectTime;
	
	public DaojuPropertyModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("type", jData);
		setFieldFromJsonData<string>("name", jData);
		setFieldFromJsonData<string>("changeValue", jData);
		setFieldFromJsonData<string>("effectType", jData);
		setFieldFromJsonData<string>("effectTime", jData);
	}
}
