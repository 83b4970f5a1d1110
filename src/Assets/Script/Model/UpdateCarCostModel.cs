/*
 * Three int amounts, gold, gem and carparts, each starting at 0 before fillWithJsonData requests
 * it by name.
 */
using LitJson;

public class UpdateCarCostModel : MyModel
{
	public int gold = 0;
	public int gem = 0;
	public int carparts = 0;
	
	public UpdateCarCostModel () : base ()
	{}

	public override void fillWithJsonData (JsonData jData)
	{
		base.fillWithJsonData (jData);
		setFieldFromJsonData<int> ("gold", jData);
		setFieldFromJsonData<int> ("gem", jData);
		setFieldFromJsonData<int> ("carparts", jData);
	}
}
