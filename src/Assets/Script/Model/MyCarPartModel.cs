/*
 * One car part held by the player: the part id, its type pk, an int count num, and carpartsInfo,
 * which is requested as a nested MyCarPartInfoModel.
 */
using System;
using LitJson;

public class MyCarPartModel : MyModel
{
	public String id;
	/// <summary>
	/// 配件类型pk
	/// </summary>
	public String carPk;
	public int num;
	public MyCarPartInfoModel carpartsInfo;

	public MyCarPartModel () : base ()
	{}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string>("id", jData);
		setFieldFromJsonData<string>("carPk", jData);
		setFieldFromJsonData<int>("num", jData);
		setModelFieldFromJsonData<MyCarPartInfoModel>("carpartsInfo", jData);
	}
}
