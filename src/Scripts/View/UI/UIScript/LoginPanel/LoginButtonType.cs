/*
 * Tags a login button GameObject with a CurrentLoginButtonType value set in the Inspector.
 */
using UnityEngine;
using AppServices;
using static AppActions;

public class LoginButtonType : MonoBehaviour {

    public CurrentLoginButtonType CurrentButtonType;
}
