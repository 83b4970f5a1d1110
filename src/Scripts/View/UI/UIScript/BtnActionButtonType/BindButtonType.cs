using UnityEngine;
using AppServices;
using AppActions;

public class BindButtonType : MonoBehaviour {

    public CurrentBindButtonType CurrentBindType;
}
