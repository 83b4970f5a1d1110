/*
 * Pairs a userId string with list, whose elements are requested as CarModel and must be cast when
 * read from the ArrayList.
 */
using System;
using LitJson;
using System.Collections;

public class UserCarListModel : MyModel
{
	public String userId = null;
    public ArrayList list = null;

    public UserCarListModel()
		: base()
	{
	}

    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<string>("userId", jData);
        setArrayModelFromJsonData<CarModel>("list", jData);
    }
}
