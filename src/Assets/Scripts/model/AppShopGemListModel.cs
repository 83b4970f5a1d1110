/*
 * Gem shop data read from JSON: a version string plus a list whose entries are built as
 * ShopItemListModel objects.
 */
using LitJson;

using System.Collections;

public class AppShopGemListModel:MyModel {
    public string version;
    public ArrayList list;

    public AppShopGemListModel() {
        
    }

    public override void fillWithJsonData(JsonData jData) {
        base.fillWithJsonData(jData);
        setFieldFromJsonData<string>("version", jData);
        setArrayModelFromJsonData<ShopItemListModel>("list", jData);
    }
 }
