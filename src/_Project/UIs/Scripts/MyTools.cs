/*
 * Holds shared delegate signatures, one static object slot and two enums used across the UI. It
 * has no behaviour of its own.
 */
using UnityEngine;
using System.Collections;

public class MyTools {
	public static UnityEngine.Object Start1SceneDThreeCarHouse;
	
	public delegate string MyDelegateVoidStr();
    public delegate void MyDelegateVoidVoid();
    /// <summary>
    /// Signature of the parameterless button handlers that MyAlert stores and clears after each
    /// call.
    /// </summary>
    public delegate void btnActionDelegate();
    public delegate void MyDelegateBoolVoid(bool b);
    public delegate void MyDelegateIntVoid(int i);
    public delegate void MyDelegateFloatVoid(float f);
    public delegate float MyDelegateVoidFloat();
    public delegate void MyDelegateVecVoid(Vector3 v);

	public delegate bool GetItemDelegate(string str);
	public delegate ArrayList GetListDelegate();
	public enum MyCollisionDirection{
        Error,
        Forward,
		Behind,
        Left,
        Right,
        ForwardLeft,
        ForwardRight,
		BehindLeft,
		BehindRight
    }
	public enum ItemClickType{ CompititionFinish, CompititionMine, Daoju }
	
}
