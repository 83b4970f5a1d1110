/*
 * A shop entry for car parts: id, title, carPk and note as strings, the amounts gold, gem and
 * carparts as ints, and carInfo as a nested CarModel. All are requested after the base MyModel
 * call.
 */
using System;
using LitJson;

public class MyCarPartShopModel:MyModel
{
	public String id;
	public String title;
	public String carPk;
	public int gold;
	public int gem;
	public int carparts;
	public String note;
	public CarModel carInfo;
	
	public MyCarPartShopModel ():base()
	{
	}
	
	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("id", jData);
		setFieldFromJsonData<string>("title", jData);
		setFieldFromJsonData<string>("carPk", jData);
		setFieldFromJsonData<int>("gold", jData);
		setFieldFromJsonData<int>("gem", jData);
		setFieldFromJsonData<int>("carparts", jData);
		setFieldFromJsonData<string>("note", jData);
		setModelFieldFromJsonData<CarModel>("carInfo", jData);
	}
}
