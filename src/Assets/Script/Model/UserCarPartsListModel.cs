/*
 * Wraps list, whose elements are requested as MyCarPartModel; cast each one when reading the
 * untyped ArrayList.
 */
using System.Collections;
using LitJson;

/// <summary>
/// 用户配件列表领域层模型
/// </summary>
public class UserCarPartsListModel : MyModel
{
	public ArrayList list = null;
	public UserCarPartsListModel ()
	{
		
	}
	
	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setArrayModelFromJsonData <MyCarPartModel > ("list", jData);
	}
}
