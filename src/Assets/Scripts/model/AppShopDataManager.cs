/*
 * Creates the shared shop car list on first access and loads it from disk. saveData writes it only
 * if it was ever created, so calling it before getCarList does nothing.
 */
using LitJson;

public static class AppShopDataManager {
  
    // 商品数据中 汽车列表
    public static AppShopCarList mAppShopDataManager_curAppShopCarList;

    public static AppShopCarList getCarList()
    {
        if (mAppShopDataManager_curAppShopCarList == null)
        {
            mAppShopDataManager_curAppShopCarList = new AppShopCarList();
            mAppShopDataManager_curAppShopCarList.reloadData();
        }

        return mAppShopDataManager_curAppShopCarList;
    }


    public static void saveData()
    {
        if (mAppShopDataManager_curAppShopCarList != null)
        {
            mAppShopDataManager_curAppShopCarList.saveData();
        }
    }
}
