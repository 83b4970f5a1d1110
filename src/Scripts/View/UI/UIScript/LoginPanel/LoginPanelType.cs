/*
 * Tags a login panel GameObject with an EnumLoginPanelType value set in the Inspector.
 */
using UnityEngine;



public class LoginPanelType : MonoBehaviour {

    public EnumLoginPanelType PanelType;
}
