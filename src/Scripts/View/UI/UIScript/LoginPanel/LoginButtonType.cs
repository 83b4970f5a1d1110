using UnityEngine;
using AppServices;
using AppActions;

public class LoginButtonType : MonoBehaviour {

    public CurrentLoginButtonType CurrentButtonType;
}
