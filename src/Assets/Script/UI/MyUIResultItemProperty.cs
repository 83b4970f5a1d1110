/*
 * Groups the icon sprite and the two labels of one result item view.
 */
using UnityEngine;

public class MyUIResultItemProperty : MonoBehaviour
{

    public UISprite icon;
    public UILabel label;
    public UILabel name;
}
