/*
 * Reads matchId as an int, playSkey and note as strings, and a nested AppGameFubenSceneModel under
 * scene, after the base MyModel fill.
 */
using LitJson;

public class PKMatchDetailModel : MyModel{
	public int matchId;
	public string playSkey;
	public string note;
	public AppGameFubenSceneModel scene;
	public PKMatchDetailModel()
	{
	}

	public override void fillWithJsonData(JsonData jData)
	{
		base.fillWithJsonData(jData);
		setFieldFromJsonData<int>("matchId", jData);
		setFieldFromJsonData<string>("playSkey", jData);
		setFieldFromJsonData<string>("note", jData);
		setModelFieldFromJsonData<AppGameFubenSceneModel>("scene", jData);
	}
}
