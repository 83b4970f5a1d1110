// CItem 的值要设置到哪里
public enum enum_CItemPrefabValue_Type
{
	/// <summary>
	/// None is 0, the value an unset field of this type holds.
	/// </summary>
	None,
	LabelString,
	SpriteName
}

public enum enum_Vector3Struct_Type
{
}
