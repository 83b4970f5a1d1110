/*
 * Holds one FuBen entry read by fillWithJsonData. tili and missionState are read as int and every
 * other field as a string, and each is requested under its own field name after the base MyModel
 * call.
 */
using System;
using LitJson;

public class FuBenInfoModel:MyModel
{
	public String pk;
	public String skey;
	public String title;
	public String mapGroup;
	public String mapPk;
	public int tili;
	public int missionState;
	public String detailSkey;
	public String note;
	
	public FuBenInfoModel ():base()
	{
	}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("pk", jData);
		setFieldFromJsonData<string>("skey", jData);
		setFieldFromJsonData<string>("title", jData);
		setFieldFromJsonData<string>("mapGroup", jData);
		setFieldFromJsonData<string>("mapPk", jData);
		setFieldFromJsonData<int>("tili", jData);
		setFieldFromJsonData<int>("missionState", jData);
		setFieldFromJsonData<string>("detailSkey", jData);
		setFieldFromJsonData<string>("note", jData);
	}
}
