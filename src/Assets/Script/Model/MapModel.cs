/*
 * Holds one map's pk, name, desc and group, all strings, requested by their field names after the
 * base MyModel call.
 */
using System;
using LitJson;

public class MapModel:MyModel
{
	public String pk;
	public String name;
	public String desc;
	public String group;
	
	public MapModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("pk", jData);
		setFieldFromJsonData<string>("name", jData);
		setFieldFromJsonData<string>("desc", jData);
		setFieldFromJsonData<string>("group", jData);
	}
}
