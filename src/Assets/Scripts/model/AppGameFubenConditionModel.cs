/*
 * Victory settings for a fuben, both kept as raw strings read from the JSON keys coinCount and
 * killCar.
 */
using LitJson;


public class AppGameFubenConditionModel : MyModel
{
    public string coinCount;//默认Coin数量 2-10个随机
    public string killCar;//第二关打败哪个车辆  id-定式
	public AppGameFubenConditionModel()
    {

    }

    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<string>("coinCount", jData);
        setFieldFromJsonData<string>("killCar", jData);
    }
}
