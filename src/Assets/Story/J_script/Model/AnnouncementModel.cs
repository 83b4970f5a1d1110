/*
 * Announcement model that fills its title and content strings from JSON after the base class has
 * read its own fields.
 */
using LitJson;

//公告
public class AnnouncementModel : MyModel{
	public string title;
	public string content;
	public AnnouncementModel()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<string>("title", jData);
		setFieldFromJsonData<string>("content", jData);
	}
}
