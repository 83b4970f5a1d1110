// Stand-in for LitJson's JsonData (not the real library): a JSON value (string, int, long, double,
// bool, array or object) with the indexers, casts and ToJson that the game's scripts use.
// Parsing and writing are handed on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LitJson
{
    public class JsonData : IDictionary, IList
    {
        enum Kind { None, Object, Array, String, Int, Long, Double, Boolean }

        Kind kind;
        string s;
        long l;
        double d;
        bool b;
        List<JsonData> list;
        OrderedDictionary<string, JsonData> obj;

        public JsonData() { }
        public JsonData(bool v) { kind = Kind.Boolean; b = v; }
        public JsonData(int v) { kind = Kind.Int; l = v; }
        public JsonData(long v) { kind = Kind.Long; l = v; }
        public JsonData(double v) { kind = Kind.Double; d = v; }
        public JsonData(string v) { kind = Kind.String; s = v; }

        public JsonData(object v)
        {
            switch (v)
            {
                case bool x: kind = Kind.Boolean; b = x; break;
                case int x: kind = Kind.Int; l = x; break;
                case long x: kind = Kind.Long; l = x; break;
                case double x: kind = Kind.Double; d = x; break;
                case float x: kind = Kind.Double; d = x; break;
                case string x: kind = Kind.String; s = x; break;
                default: throw new ArgumentException("Unable to wrap " + (v == null ? "null" : v.GetType().Name) + " with JsonData");
            }
        }

        public bool IsObject { get { return kind == Kind.Object; } }
        public bool IsArray { get { return kind == Kind.Array; } }
        public bool IsString { get { return kind == Kind.String; } }
        public bool IsInt { get { return kind == Kind.Int; } }
        public bool IsLong { get { return kind == Kind.Long; } }
        public bool IsDouble { get { return kind == Kind.Double; } }
        public bool IsBoolean { get { return kind == Kind.Boolean; } }

        OrderedDictionary<string, JsonData> EnsureObject()
        {
            if (kind == Kind.None) { kind = Kind.Object; obj = new OrderedDictionary<string, JsonData>(); }
            if (kind != Kind.Object) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            return obj;
        }

        List<JsonData> EnsureArray()
        {
            if (kind == Kind.None) { kind = Kind.Array; list = new List<JsonData>(); }
            if (kind != Kind.Array) throw new InvalidOperationException("Instance of JsonData is not a list");
            return list;
        }

        static JsonData Wrap(object v)
        {
            if (v == null) return null;
            JsonData j = v as JsonData;
            return j ?? new JsonData(v);
        }

        public JsonData this[string prop_name]
        {
            get { return EnsureObject()[prop_name]; }
            set { EnsureObject()[prop_name] = value; }
        }

        public JsonData this[int index]
        {
            get
            {
                if (kind == Kind.Object) return obj.GetAt(index).Value;
                return EnsureArray()[index];
            }
            set
            {
                if (kind == Kind.Object) obj.SetAt(index, value);
                else EnsureArray()[index] = value;
            }
        }

        public int Count
        {
            get
            {
                if (kind == Kind.Object) return obj.Count;
                if (kind == Kind.Array) return list.Count;
                throw new InvalidOperationException("Instance of JsonData is not a collection");
            }
        }

        public ICollection<string> Keys { get { return EnsureObject().Keys; } }

        public bool ContainsKey(string key) { return EnsureObject().ContainsKey(key); }

        public int Add(object value)
        {
            List<JsonData> a = EnsureArray();
            a.Add(Wrap(value));
            return a.Count - 1;
        }

        public static implicit operator JsonData(bool data) { return new JsonData(data); }
        public static implicit operator JsonData(int data) { return new JsonData(data); }
        public static implicit operator JsonData(long data) { return new JsonData(data); }
        public static implicit operator JsonData(double data) { return new JsonData(data); }
        public static implicit operator JsonData(string data) { return new JsonData(data); }

        public static explicit operator string(JsonData data)
        {
            // A null JsonData casts to a null string in this stub; LitJson's cast has no null
            // check and throws.
            if (data == null) return null;
            if (data.kind != Kind.String) throw new InvalidCastException("Instance of JsonData doesn't hold a string");
            return data.s;
        }

        public static explicit operator int(JsonData data)
        {
            if (data == null || data.kind != Kind.Int) throw new InvalidCastException("Instance of JsonData doesn't hold an int");
            return (int)data.l;
        }

        public static explicit operator long(JsonData data)
        {
            if (data == null || (data.kind != Kind.Long && data.kind != Kind.Int)) throw new InvalidCastException("Instance of JsonData doesn't hold a long");
            return data.l;
        }

        public static explicit operator double(JsonData data)
        {
            if (data == null || data.kind != Kind.Double) throw new InvalidCastException("Instance of JsonData doesn't hold a double");
            return data.d;
        }

        public static explicit operator bool(JsonData data)
        {
            if (data == null || data.kind != Kind.Boolean) throw new InvalidCastException("Instance of JsonData doesn't hold a boolean");
            return data.b;
        }

        public override string ToString()
        {
            switch (kind)
            {
                case Kind.Object: return "JsonData object";
                case Kind.Array: return "JsonData array";
                case Kind.String: return s;
                case Kind.Int:
                case Kind.Long: return l.ToString(CultureInfo.InvariantCulture);
                case Kind.Double: return d.ToString(CultureInfo.InvariantCulture);
                case Kind.Boolean: return b.ToString();
                default: return "Uninitialized JsonData";
            }
        }

        internal static JsonData NewObject() { JsonData j = new JsonData(); j.EnsureObject(); return j; }
        internal static JsonData NewArray() { JsonData j = new JsonData(); j.EnsureArray(); return j; }

        // ---- reading and writing through System.Text.Json ----

        internal static JsonData Parse(string json)
        {
            // JsonDocument rejects comments and single-quoted strings, which LitJson's reader
            // accepts by default, and bad text throws System.Text.Json's JsonException rather than
            // LitJson's own JsonException.
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return FromElement(doc.RootElement);
            }
        }

        static JsonData FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonData o = NewObject();
                    foreach (JsonProperty p in e.EnumerateObject()) o.obj[p.Name] = FromElement(p.Value);
                    return o;
                case JsonValueKind.Array:
                    JsonData a = NewArray();
                    foreach (JsonElement x in e.EnumerateArray()) a.list.Add(FromElement(x));
                    return a;
                case JsonValueKind.String: return new JsonData(e.GetString());
                case JsonValueKind.Number:
                    int i; long n;
                    if (e.TryGetInt32(out i)) return new JsonData(i);
                    if (e.TryGetInt64(out n)) return new JsonData(n);
                    return new JsonData(e.GetDouble());
                case JsonValueKind.True: return new JsonData(true);
                case JsonValueKind.False: return new JsonData(false);
                default: return null;
            }
        }

        public string ToJson()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    Write(w, this);
                }
                return System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        static void Write(Utf8JsonWriter w, JsonData j)
        {
            if (j == null) { w.WriteNullValue(); return; }
            switch (j.kind)
            {
                case Kind.Object:
                    w.WriteStartObject();
                    foreach (KeyValuePair<string, JsonData> p in j.obj) { w.WritePropertyName(p.Key); Write(w, p.Value); }
                    w.WriteEndObject();
                    break;
                case Kind.Array:
                    w.WriteStartArray();
                    foreach (JsonData x in j.list) Write(w, x);
                    w.WriteEndArray();
                    break;
                case Kind.String: w.WriteStringValue(j.s); break;
                case Kind.Int:
                case Kind.Long: w.WriteNumberValue(j.l); break;
                case Kind.Double:
                    // NaN and infinity become 0 here, and a whole double such as 2.0 is written as
                    // 2, which reads back as an int; LitJson writes the number's own text and adds
                    // .0 to whole values.
                    if (double.IsNaN(j.d) || double.IsInfinity(j.d)) w.WriteNumberValue(0); else w.WriteNumberValue(j.d);
                    break;
                case Kind.Boolean: w.WriteBooleanValue(j.b); break;
                default: w.WriteNullValue(); break;
            }
        }

        // ---- IDictionary / IList, as the scripts use them through those interfaces ----

        object IDictionary.this[object key]
        {
            get { return EnsureObject()[(string)key]; }
            set { EnsureObject()[(string)key] = Wrap(value); }
        }
        ICollection IDictionary.Keys { get { return new List<string>(EnsureObject().Keys); } }
        ICollection IDictionary.Values { get { return new List<JsonData>(EnsureObject().Values); } }
        bool IDictionary.IsFixedSize { get { return false; } }
        bool IDictionary.IsReadOnly { get { return false; } }
        void IDictionary.Add(object key, object value) { EnsureObject().Add((string)key, Wrap(value)); }
        void IDictionary.Clear() { EnsureObject().Clear(); }
        bool IDictionary.Contains(object key) { return EnsureObject().ContainsKey((string)key); }
        void IDictionary.Remove(object key) { EnsureObject().Remove((string)key); }

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            System.Collections.Specialized.OrderedDictionary h = new System.Collections.Specialized.OrderedDictionary();
            foreach (KeyValuePair<string, JsonData> p in EnsureObject()) h[p.Key] = p.Value;
            return h.GetEnumerator();
        }

        object IList.this[int index] { get { return this[index]; } set { this[index] = Wrap(value); } }
        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }
        void IList.Clear() { EnsureArray().Clear(); }
        /// <summary>
        /// This stub defines no value equality, so Contains, IndexOf and Remove match only the same
        /// instance and a newly wrapped value never matches; LitJson's JsonData compares the held
        /// values.
        /// </summary>
        bool IList.Contains(object value) { return EnsureArray().Contains(Wrap(value)); }
        int IList.IndexOf(object value) { return EnsureArray().IndexOf(Wrap(value)); }
        void IList.Insert(int index, object value) { EnsureArray().Insert(index, Wrap(value)); }
        void IList.Remove(object value) { EnsureArray().Remove(Wrap(value)); }
        void IList.RemoveAt(int index) { EnsureArray().RemoveAt(index); }

        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        void ICollection.CopyTo(Array array, int index)
        {
            if (kind == Kind.Object) { foreach (KeyValuePair<string, JsonData> p in obj) array.SetValue(p, index++); }
            else ((ICollection)EnsureArray()).CopyTo(array, index);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            if (kind == Kind.Object) return ((IDictionary)this).GetEnumerator();
            return EnsureArray().GetEnumerator();
        }
    }
}
