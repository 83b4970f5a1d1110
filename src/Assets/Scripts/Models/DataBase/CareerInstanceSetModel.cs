/*
 * Describes one record filled from JSON: arrays of checkpoint entries (time, len), item entries
 * (pk, number) and goods-scrap entries (ID, number), plus the getCoinNumber and crahCarNumber
 * counts. Each fillWithJsonData override calls the base version first and then reads keys spelled
 * exactly like its fields, so renaming a field means renaming its JSON key too.
 */
using System;
using LitJson;

[Serializable]
public class CareerInstanceSetModel : MyModel
{
	[Serializable]
	public class CISCheckPointModel : MyModel
	{
		public string time;
		public string len;
		public override void fillWithJsonData ( JsonData jData )
		{
			base.fillWithJsonData ( jData );
			setFieldFromJsonData<string> ( "time" , jData );
			setFieldFromJsonData<string> ( "len" , jData );
		}
	}

	[Serializable]
	public class CISItemModel : MyModel
	{
		public string pk;
		public int number;
		public override void fillWithJsonData ( JsonData jData )
		{
			base.fillWithJsonData ( jData );
			setFieldFromJsonData<string> ( "pk" , jData );
			setFieldFromJsonData<int> ( "number" , jData );
		}
	}

	[Serializable]
	public class CISGoodsScrapModel : MyModel
	{
		public string ID;
		public int number;
		public override void fillWithJsonData ( JsonData jData )
		{
			base.fillWithJsonData ( jData );
			setFieldFromJsonData<string> ( "ID" , jData );
			setFieldFromJsonData<int> ( "number" , jData );
		}
	}

	public CISCheckPointModel[] arrCheckPoint;
	public int getCoinNumber;
	public int crahCarNumber;
	public CISItemModel[] arrGetItem;
	public CISGoodsScrapModel[] arrGoodsScrap;
	public override void fillWithJsonData ( JsonData jData )
	{
		base.fillWithJsonData ( jData );
		setArrayModelFromJsonData<CISCheckPointModel> ( "arrCheckPoint" , jData );
		setFieldFromJsonData<int> ( "getCoinNumber" , jData );
		setFieldFromJsonData<int> ( "crahCarNumber" , jData );
		setArrayModelFromJsonData<CISItemModel> ( "arrGetItem" , jData );
		setArrayModelFromJsonData<CISGoodsScrapModel> ( "arrGoodsScrap" , jData );
	}
}
