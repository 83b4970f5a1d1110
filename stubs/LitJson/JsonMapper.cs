// Stand-in for LitJson's JsonMapper (not the real library): JSON text to JsonData, and an object's
// public instance fields to JSON text. The work is handed on to System.Text.Json through JsonData.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace LitJson
{
    public class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            return JsonData.Parse(json);
        }

        public static T ToObject<T>(string json)
        {
            if (typeof(T) != typeof(JsonData)) throw new NotSupportedException("JsonMapper stand-in only maps to JsonData");
            return (T)(object)JsonData.Parse(json);
        }

        public static string ToJson(object obj)
        {
            JsonData j = ToJsonData(obj);
            return j == null ? "null" : j.ToJson();
        }

        // An object as JsonData: numbers, strings, bools and enums as values, dictionaries as objects,
        // lists and arrays as arrays, any other object as an object of its public instance fields.
        static JsonData ToJsonData(object v)
        {
            if (v == null) return null;
            if (v is JsonData) return (JsonData)v;
            if (v is string) return new JsonData((string)v);
            if (v is bool) return new JsonData((bool)v);
            if (v is Enum) return new JsonData(Convert.ToInt32(v));
            if (v is int || v is short || v is byte || v is sbyte || v is ushort) return new JsonData(Convert.ToInt32(v));
            if (v is long || v is uint || v is ulong) return new JsonData(Convert.ToInt64(v));
            if (v is float) return new JsonData(double.Parse(((float)v).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
            if (v is double || v is decimal) return new JsonData(Convert.ToDouble(v));
            if (v is char || v is DateTime) return new JsonData(v.ToString());
            JsonData j;
            if (v is IDictionary)
            {
                j = JsonData.NewObject();
                foreach (DictionaryEntry e in (IDictionary)v) j[e.Key.ToString()] = ToJsonData(e.Value);
                return j;
            }
            if (v is IEnumerable)
            {
                j = JsonData.NewArray();
                foreach (object x in (IEnumerable)v) j.Add(ToJsonData(x));
                return j;
            }
            j = JsonData.NewObject();
            foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                j[f.Name] = ToJsonData(f.GetValue(v));
            }
            return j;
        }
    }
}
