/*
 * Tags a button GameObject with a CurrentBindButtonType value set in the Inspector.
 */
using UnityEngine;
using AppServices;
using static AppActions;

public class BindButtonType : MonoBehaviour {

    public CurrentBindButtonType CurrentBindType;
}
