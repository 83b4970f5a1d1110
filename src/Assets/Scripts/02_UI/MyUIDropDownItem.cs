/*
 * Holds the label and separator sprite for one drop-down row.
 */
using UnityEngine;

public class MyUIDropDownItem : MonoBehaviour
{
    public UILabel text;

    public UISprite sep;
}
