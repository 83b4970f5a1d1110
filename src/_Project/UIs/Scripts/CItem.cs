using UnityEngine;

/// <summary>
/// Serializable so Unity can store it in inspector fields. isEnable is kept alongside the vector
/// data.
/// </summary>
[System.Serializable]
public class Vector3Struct{
	public bool isEnable;
	public enum_Vector3Struct_Type StructType;
	public Vector3 Vec3Data;
}

/// <summary>
/// The private fields carry no SerializeField, so Unity does not store them. Only Key, transform
/// and ItemType are public.
/// </summary>
public class CItem {
	/// <summary>
	/// item key
	/// </summary>
	public int Key;
	/// <summary>
	/// item target transform target
	/// </summary>
	public Transform transform;
	/// <summary>
	/// item pos eu
	/// </summary>
	private Vector3Struct Pos;
	/// <summary>
	/// item scale eu
	/// </summary>
	private Vector3Struct Scale;
	/// <summary>
	/// item text
	/// </summary>
	private string NewValue;
	/// <summary>
	/// item hide
	/// </summary>
	private bool Hide;
	/// <summary>
	/// item type eu.
	/// </summary>
	public enum_CItemPrefabValue_Type ItemType;
	
	
}

[System.Serializable]
public class CItemLabel : CItem {
	
	/// <summary>
	/// item label.
	/// </summary>
	public UILabel m_label;
	
}
[System.Serializable]
public class CItemSprite : CItem {
	
	/// <summary>
	/// item sprite
	/// </summary>
	public UISprite m_Sprite;
	
}
