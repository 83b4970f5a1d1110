/*
 * Holds a gem list model and the fixed file name shop_gemlist.txt; no loading or saving is defined
 * here.
 */
using LitJson;

using UnityEngine;

public class AppShopGemList {

    protected AppShopGemListModel listModel;

	public AppShopGemList() {
	}

    protected string _getFilename() {
        string filename = "shop_gemlist.txt";
        return filename;
    }

}
