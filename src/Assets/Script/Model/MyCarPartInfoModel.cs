/*
 * Display data for one car part: id, carPk, name and pic, all strings, requested under keys
 * spelled exactly like the fields.
 */
using System;
using LitJson;

public class MyCarPartInfoModel:MyModel
{
	public String id;
	public String carPk;
	public String name;
	public String pic;

	public MyCarPartInfoModel ():base()
	{
	}
	
	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("id", jData);
		setFieldFromJsonData<string>("carPk", jData);
		setFieldFromJsonData<string>("name", jData);
		setFieldFromJsonData<string>("pic", jData);
	}
}
