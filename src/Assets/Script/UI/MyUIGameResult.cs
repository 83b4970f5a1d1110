/*
 * In Awake, hides each direct child that has MyUIResultItemProperty and adds it to resultItems in
 * hierarchy order, so the list is ready before any Start method runs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 结算界面获得物品的列表项：子物体中带MyUIResultItemProperty的项，由MyUIRallyResult取用并显示
/// </summary>
public class MyUIGameResult : MonoBehaviour
{
    public ArrayList resultItems = new ArrayList();

    void Awake()
    {
        foreach (Transform child in transform)
        {
            if (child.GetComponent<MyUIResultItemProperty>() != null)
            {
                child.gameObject.SetActive(false);
                resultItems.Add(child.gameObject);
            }
        }
    }
}
