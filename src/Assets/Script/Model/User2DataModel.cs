/*
 * Adds a type string to UserInfoModel; the base call fills every user field before type is read.
 */
using LitJson;

/// <summary>
/// 交换时返回的玩家详细信息
/// </summary>
public class User2DataModel : UserInfoModel
{
	public string type = null;

	public User2DataModel ()
	{
		
	}
	
	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<string> ("type", jData);
	}
}
