/*
 * Scene settings for a fuben; every value is kept as a raw string from the JSON key of the same
 * name. The field comments describe the encodings, but this class does not parse or check them.
 */
using LitJson;


public class AppGameFubenSceneModel : MyModel
{
    public string difficultFactor;//难度系数
    public string coinCount;//默认Coin数量”
    public string sceneMake;//这一个数组个数场景编号是5位数的。0=无建筑物，1=内环，2=内环外开出口，3=外环，4=外环内开出口，5=外环外开出口。个位数表示l位置，十位数表示远近距离排列  12345，开始数列。idx=5
    public string endPoint;//“;   一个单独数字表示需要到达的位置编号。数字=场景编号  2
    public string checkPoint;//“；    1
    public string gemInfo;//’玩家A位置：gem类型2‘玩家A位置：gem类型
    public string prizeInfo;// trophy_重量

	public AppGameFubenSceneModel()
    {

    }

    public override void fillWithJsonData(JsonData jData)
    {
        base.fillWithJsonData(jData);
        // Numeric-looking values such as difficultFactor and coinCount stay strings, so readers
        // must convert them themselves.
        setFieldFromJsonData<string>("difficultFactor", jData);
        setFieldFromJsonData<string>("coinCount", jData);
        setFieldFromJsonData<string>("sceneMake", jData);
        setFieldFromJsonData<string>("endPoint", jData);
        setFieldFromJsonData<string>("checkPoint", jData);
        setFieldFromJsonData<string>("gemInfo", jData);
        setFieldFromJsonData<string>("prizeInfo", jData);
    }
}
