/*
 * Fills model objects from JSON parsed by LitJson and writes them back out. A subclass overrides
 * fillWithJsonData and calls the set…FromJsonData helpers once per field. Each helper finds the
 * field by name through fieldAndValue, converts the JSON value with convertJsonData or builds
 * nested models with modelWithJsonData, and stores the result with setFieldValue. An absent key
 * leaves a field untouched, and JSON null clears only reference fields. A value that cannot be
 * converted is logged or skipped rather than thrown, and copying between models goes through a
 * JSON round trip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using LitJson;
using UnityEngine;

//所有数据模型的基类: 用字段名读写 JSON (LitJson)
public class MyModel{
	public MyModel()
	{
	}

	//子类重写, 用 set*FromJsonData 取出自己的字段
	public virtual void fillWithJsonData(JsonData jData)
	{
	}

	/// <summary>
	/// Null or empty text and unparsable JSON both leave the model unchanged; bad JSON is logged,
	/// not thrown.
	/// </summary>
	public void fillWithJsonString(string jsonString)
	{
		if(string.IsNullOrEmpty(jsonString))
			return;
		JsonData jData = null;
		try {
			jData = JsonMapper.ToObject(jsonString);
		} catch (Exception e) {
			Debug.LogError("MyModel fillWithJsonString bad json: " + e.Message);
			return;
		}
		fillWithJsonData(jData);
	}

	//公有字段按字段名写成 JSON (与 JsonMapper.ToJson 相同)
	public string toJsonString()
	{
		return JsonMapper.ToJson(this);
	}

	/// <summary>
	/// Returns null only for null or empty text; bad JSON still yields a new T with default fields.
	/// </summary>
	public static T modelWithJsonString<T>(string jsonString) where T : MyModel, new()
	{
		if(string.IsNullOrEmpty(jsonString))
			return null;
		T model = new T();
		model.fillWithJsonString(jsonString);
		return model;
	}

	public static T modelWithJsonData<T>(JsonData jData) where T : MyModel, new()
	{
		if(jData == null)
			return null;
		T model = new T();
		model.fillWithJsonData(jData);
		return model;
	}

	//同名字段从另一个 model 复制过来 (经过 JSON)
	public void fillWithModel(MyModel model)
	{
		if(model == null)
			return;
		// Only what ToJson writes and what the target's fillWithJsonData reads carries over.
		fillWithJsonData(JsonMapper.ToObject(model.toJsonString()));
	}

	public static T modelWithModel<T>(MyModel model) where T : MyModel, new()
	{
		if(model == null)
			return null;
		T newModel = new T();
		newModel.fillWithModel(model);
		return newModel;
	}

	public bool checkJsonDataContainsKey(JsonData jData, string key)
	{
		return jData != null && jData.IsObject && jData.ContainsKey(key);
	}

	/// <summary>
	/// Returns 0 both for a missing value and for a failed conversion; for example, 300 overflows
	/// byte, so the result is 0.
	/// </summary>
	public byte fixJsonDataToByte(JsonData jData)
	{
		object v;
		if(jData != null && convertJsonData(jData, typeof(byte), out v))
			return (byte)v;
		return 0;
	}

	//jData[jsonKey] (默认同字段名) 转成 T 后设到字段 fieldName; 没有这个 key 时字段不变
	public void setFieldFromJsonData<T>(string fieldName, JsonData jData, string jsonKey = null)
	{
		JsonData value;
		FieldInfo field = fieldAndValue(fieldName, jData, jsonKey, out value);
		if(field == null)
			return;
		object v;
		if(value == null)
			setFieldValue(field, null);
		else if(convertJsonData(value, typeof(T), out v))
			setFieldValue(field, v);
		else
			Debug.LogWarning("MyModel " + GetType().Name + "." + fieldName + ": can not read " + value.ToJson() + " as " + typeof(T).Name);
	}

	public void setModelFieldFromJsonData<T>(string fieldName, JsonData jData, string jsonKey = null) where T : MyModel, new()
	{
		JsonData value;
		FieldInfo field = fieldAndValue(fieldName, jData, jsonKey, out value);
		if(field == null)
			return;
		// A value that is neither null nor an object leaves the field unchanged and logs no
		// warning.
		if(value == null)
			setFieldValue(field, null);
		else if(value.IsObject)
			setFieldValue(field, modelWithJsonData<T>(value));
	}

	//JSON 数组 -> 字段类型的列表 (ArrayList, T[] 或 List<T>), 每项是 T
	public void setArrayModelFromJsonData<T>(string fieldName, JsonData jData, string jsonKey = null) where T : MyModel, new()
	{
		JsonData value;
		FieldInfo field = fieldAndValue(fieldName, jData, jsonKey, out value);
		if(field == null)
			return;
		if(value == null) {
			setFieldValue(field, null);
			return;
		}
		if(value.IsObject && field.FieldType.IsAssignableFrom(typeof(T))) {
			setFieldValue(field, modelWithJsonData<T>(value));
			return;
		}
		if(!value.IsArray && !value.IsObject)
			return;
		ArrayList items = new ArrayList();
		// Non-object entries are dropped, so [{...}, 3, {...}] gives two models.
		for(int i = 0; i < value.Count; i++) {
			if(value[i] != null && value[i].IsObject)
				items.Add(modelWithJsonData<T>(value[i]));
		}
		// makeList yields null for a field type it cannot fill, and the field then stays as it
		// was.
		object list = makeList(field.FieldType, items);
		if(list != null)
			setFieldValue(field, list);
	}

	public void setStringArrayFromJsonData(string fieldName, JsonData jData)
	{
		JsonData value;
		FieldInfo field = fieldAndValue(fieldName, jData, null, out value);
		if(field == null)
			return;
		if(value == null || !value.IsArray) {
			if(value == null)
				setFieldValue(field, null);
			return;
		}
		ArrayList items = new ArrayList();
		for(int i = 0; i < value.Count; i++) {
			// Null, object and array entries become null entries, so positions still match the
			// JSON array.
			object s = null;
			if(value[i] != null)
				convertJsonData(value[i], typeof(string), out s);
			items.Add(s);
		}
		object list = makeList(field.FieldType, items);
		if(list != null)
			setFieldValue(field, list);
	}

	//JSON 对象 {key: {...}} -> 字典 key -> T
	public void setDictionaryModelFromJsonData<T>(string fieldName, JsonData jData) where T : MyModel, new()
	{
		JsonData value;
		FieldInfo field = fieldAndValue(fieldName, jData, null, out value);
		if(field == null)
			return;
		if(value == null || !value.IsObject) {
			if(value == null)
				setFieldValue(field, null);
			return;
		}
		IDictionary dict;
		// A field that accepts Dictionary<string, T> gets one; any other field type gets a
		// Hashtable.
		if(field.FieldType.IsAssignableFrom(typeof(Dictionary<string, T>)))
			dict = new Dictionary<string, T>();
		else
			dict = new Hashtable();
		foreach(string key in value.Keys) {
			JsonData item = value[key];
			if(item != null && item.IsObject)
				dict[key] = modelWithJsonData<T>(item);
		}
		setFieldValue(field, dict);
	}

	//----------------------------------

	protected FieldInfo fieldAndValue(string fieldName, JsonData jData, string jsonKey, out JsonData value)
	{
		value = null;
		string key = (jsonKey != null) ? jsonKey : fieldName;
		if(!checkJsonDataContainsKey(jData, key))
			return null;
		// Walks from the runtime type up through its bases with DeclaredOnly, so private fields
		// declared in a base class are found too. An absent key and an absent field both return
		// null, and callers then leave the field alone.
		for(Type t = GetType(); t != null; t = t.BaseType) {
			FieldInfo field = t.GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if(field != null) {
				value = jData[key];
				return field;
			}
		}
		return null;
	}

	protected void setFieldValue(FieldInfo field, object v)
	{
		Type ft = field.FieldType;
		if(v == null) {
			if(!ft.IsValueType)
				field.SetValue(this, null);
			return;
		}
		try {
			// Values of another type are converted: enums through a 64-bit integer, so the long 2
			// becomes the member with value 2, and other types through Convert.ChangeType, such as
			// a double into a float field. A failure is logged and the field keeps its value.
			if(!ft.IsInstanceOfType(v)) {
				if(ft.IsEnum)
					v = Enum.ToObject(ft, Convert.ToInt64(v, CultureInfo.InvariantCulture));
				else
					v = Convert.ChangeType(v, ft, CultureInfo.InvariantCulture);
			}
			field.SetValue(this, v);
		} catch (Exception) {
			Debug.LogWarning("MyModel " + GetType().Name + "." + field.Name + ": can not set " + v);
		}
	}

	//JSON 值转成 string, int, long, float, double, bool, byte ...
	protected static bool convertJsonData(JsonData j, Type t, out object v)
	{
		v = null;
		if(j.IsObject || j.IsArray)
			return false;
		if(t == typeof(string)) {
			v = j.IsString ? (string)j : j.ToString();
			return true;
		}
		if(t == typeof(bool)) {
			if(j.IsBoolean) {
				v = (bool)j;
				return true;
			}
			// Non-boolean JSON is read from its text: 1 or true gives true, and 0, empty or false
			// gives false, ignoring case; anything else fails.
			string s = j.ToString().Trim();
			if(s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase))
				v = true;
			else if(s == "0" || s == string.Empty || s.Equals("false", StringComparison.OrdinalIgnoreCase))
				v = false;
			return v != null;
		}
		try {
			object n;
			if(j.IsInt || j.IsLong)
				n = (long)j;
			else if(j.IsDouble)
				n = (double)j;
			else if(j.IsBoolean)
				n = (bool)j ? 1 : 0;
			else
				n = double.Parse(j.ToString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
			// Numbers go through long or double and then ChangeType, which rounds to the nearest
			// integer with halves to even. So "3.7" read as int gives 4 and 2.5 gives 2; text that
			// is not a number, or that overflows the target type, returns false.
			v = Convert.ChangeType(n, t, CultureInfo.InvariantCulture);
			return true;
		} catch (Exception) {
			return false;
		}
	}

	/// <summary>
	/// Arrays get exactly as many slots as there are items. A field type that ArrayList fits, such
	/// as IList or object, takes the ArrayList itself, and any other concrete IList is created and
	/// filled. Anything else gives null.
	/// </summary>
	protected static object makeList(Type listType, ArrayList items)
	{
		if(listType.IsArray) {
			Array arr = Array.CreateInstance(listType.GetElementType(), items.Count);
			items.CopyTo(arr);
			return arr;
		}
		if(listType.IsAssignableFrom(typeof(ArrayList)))
			return items;
		if(typeof(IList).IsAssignableFrom(listType) && !listType.IsAbstract && !listType.IsInterface) {
			IList list = (IList)Activator.CreateInstance(listType);
			foreach(object o in items)
				list.Add(o);
			return list;
		}
		return null;
	}
}
