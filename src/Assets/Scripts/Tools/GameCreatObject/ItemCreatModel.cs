/*
 * Holds the item entries and car entries, with two ways to fill them from JSON: fillWithJsonData
 * through the base helpers, or SetDataFromJsonString, which builds both arrays directly.
 */
using System;
using LitJson;

[Serializable]
public class ItemCreatModel:MyModel
{
    public ItemModel[] itemModels;

    public ItemCarModel[] itemCarModels;
	public override void fillWithJsonData(LitJson.JsonData jData)
	{
		base.fillWithJsonData(jData);
		setArrayModelFromJsonData<ItemModel>("itemModels", jData);
        setArrayModelFromJsonData<ItemCarModel>("itemCarModels", jData);
	}
    
    /// <summary>
    /// The JSON must hold both "itemModels" and "itemCarModels" as arrays. Both fields get new
    /// arrays sized from those counts, so three items and no cars give lengths 3 and 0.
    /// </summary>
    public void SetDataFromJsonString(JsonData jData)
    {
        int mlen = jData["itemModels"].Count;
        int clen = jData["itemCarModels"].Count;
        itemModels = new ItemModel[mlen];
        itemCarModels = new ItemCarModel[clen];
        for (int i = 0; i < mlen; i++)
        {
            itemModels[i] = modelWithJsonData<ItemModel>(jData["itemModels"][i]);
        }

        for (int i = 0; i < clen; i++)
        {
            itemCarModels[i] = modelWithJsonData<ItemCarModel>(jData["itemCarModels"][i]);
        }
    }
}
