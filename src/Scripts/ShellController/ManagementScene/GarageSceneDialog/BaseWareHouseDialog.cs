/*
 * Builds a row of star icons in a UIGrid for a warehouse dialog and tears it down. ShowStar clones
 * StarCount star prefabs, bright first then dark, and records every clone in ListCloneObject.
 * DataRecovery destroys those clones and drops the list, which ShowStar recreates on its next
 * call.
 */
using UnityEngine;
using System.Collections.Generic;
using AppServices;

public class BaseWareHouseDialog : BaseItem_WareHouse
{

    public UIGrid CloneItemInGrid;
    public GameObject BrightStarPrefabObject;
    public  GameObject DarkStarPrefabObject;
    private List<GameObject> ListCloneObject = new List<GameObject>();

    public int StarCount = 5;

    public void ShowStar(int BrightStar, float fStarScale = 1)
    {
        if (CloneItemInGrid == null)
        {
            Debug.LogError("[BaseItem_Copilot][ShowStar] is Null!!!");
            return;
        }
        if (BrightStar == 0)
        {
            Debug.LogError("[BaseItem_Copilot][ShowStar] BrightStar count is 0!!!");
            return;
        }
        if(ListCloneObject == null)
        {
            ListCloneObject = new List<GameObject>();
        }
        int CacheBrightStar = BrightStar;
        // With StarCount 5 and BrightStar 3, the grid gets 3 bright and 2 dark stars; a BrightStar
        // above StarCount gives all bright. Earlier clones are not removed here.
        for (int i = 0; i < this.StarCount; i++)
        {
            GameObject TempStarPrefabObject = null;
            if (i < BrightStar)
            {
                TempStarPrefabObject = Instantiate(BrightStarPrefabObject) as GameObject;
            }
            else
            {
                TempStarPrefabObject = Instantiate(DarkStarPrefabObject) as GameObject;
            }
            this.CloneItemInGrid.transform.localScale = new Vector3(fStarScale, fStarScale, 1f);
            TempStarPrefabObject.transform.parent = this.CloneItemInGrid.transform;
            TempStarPrefabObject.GetComponent<UISprite>().MakePixelPerfect();
            ListCloneObject.Add(TempStarPrefabObject);
        }

        // Asks the grid to lay out its new children.
        CloneItemInGrid.repositionNow = true;
    }
    public void DataRecovery()
    {
        if(this.ListCloneObject != null)
        {
            for(int i = 0,Max = ListCloneObject.Count; i < Max ;i++)
            {
                Destroy(ListCloneObject[i]);
            }
            ListCloneObject.Clear();
            ListCloneObject = null;
        }
        CloneItemInGrid.repositionNow = true;
        
    }
}
