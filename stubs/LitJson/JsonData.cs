// Stand-in for the LitJson plug-in: JsonData, a JSON value (object, array, string, number, bool) that is
// read with JsonMapper.ToObject and written with ToJson.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;

namespace LitJson
{
    public enum JsonType { None, Object, Array, String, Int, Long, Double, Boolean }

    public class JsonData : IList, IOrderedDictionary, IEquatable<JsonData>
    {
        JsonType type;
        object value;
        List<JsonData> list;
        List<KeyValuePair<string, JsonData>> entries;
        Dictionary<string, JsonData> dict;

        public JsonData() { }
        public JsonData(bool boolean) { type = JsonType.Boolean; value = boolean; }
        public JsonData(int number) { type = JsonType.Int; value = number; }
        public JsonData(long number) { type = JsonType.Long; value = number; }
        public JsonData(double number) { type = JsonType.Double; value = number; }
        public JsonData(string str) { type = JsonType.String; value = str; }
        /// <summary>
        /// A null argument leaves the value uninitialized (None), where LitJson throws
        /// ArgumentException.
        /// </summary>
        public JsonData(object obj)
        {
            if (obj is bool b) { type = JsonType.Boolean; value = b; }
            else if (obj is int i) { type = JsonType.Int; value = i; }
            else if (obj is long l) { type = JsonType.Long; value = l; }
            else if (obj is double d) { type = JsonType.Double; value = d; }
            else if (obj is float f) { type = JsonType.Double; value = (double)f; }
            else if (obj is string s) { type = JsonType.String; value = s; }
            else if (obj != null) throw new ArgumentException("Unable to wrap the given object with JsonData");
        }

        public bool IsArray { get { return type == JsonType.Array; } }
        public bool IsObject { get { return type == JsonType.Object; } }
        public bool IsString { get { return type == JsonType.String; } }
        public bool IsInt { get { return type == JsonType.Int; } }
        public bool IsLong { get { return type == JsonType.Long; } }
        public bool IsDouble { get { return type == JsonType.Double; } }
        public bool IsBoolean { get { return type == JsonType.Boolean; } }
        public JsonType GetJsonType() { return type; }

        public void SetJsonType(JsonType t)
        {
            if (type == t) return;
            type = t;
            value = null;
            list = null;
            entries = null;
            dict = null;
            if (t == JsonType.Array) list = new List<JsonData>();
            else if (t == JsonType.Object) { entries = new List<KeyValuePair<string, JsonData>>(); dict = new Dictionary<string, JsonData>(); }
            else if (t == JsonType.Int) value = 0;
            else if (t == JsonType.Long) value = 0L;
            else if (t == JsonType.Double) value = 0.0;
            else if (t == JsonType.Boolean) value = false;
            else if (t == JsonType.String) value = string.Empty;
        }

        List<JsonData> AsList()
        {
            if (type == JsonType.None) SetJsonType(JsonType.Array);
            if (type != JsonType.Array) throw new InvalidOperationException("Instance of JsonData is not a list");
            return list;
        }

        Dictionary<string, JsonData> AsDict()
        {
            if (type == JsonType.None) SetJsonType(JsonType.Object);
            if (type != JsonType.Object) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            return dict;
        }

        static JsonData Wrap(object v) { return v as JsonData ?? (v == null ? null : new JsonData(v)); }

        public int Count
        {
            get
            {
                if (type == JsonType.Array) return list.Count;
                if (type == JsonType.Object) return entries.Count;
                throw new InvalidOperationException("Instance of JsonData is not a collection");
            }
        }

        /// <summary>
        /// Returns a new list in insertion order, so keys added later don't show up in it; LitJson
        /// hands back the live key collection of its dictionary.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                AsDict();
                var keys = new List<string>();
                foreach (KeyValuePair<string, JsonData> e in entries) keys.Add(e.Key);
                return keys;
            }
        }

        /// <summary>
        /// Answers false for an array or an uninitialized value without changing it, where LitJson
        /// first turns an uninitialized value into an object and throws for any other non-object.
        /// </summary>
        public bool ContainsKey(string key) { return type == JsonType.Object && dict.ContainsKey(key); }

        public JsonData this[string prop_name]
        {
            get
            {
                JsonData v;
                if (!AsDict().TryGetValue(prop_name, out v)) throw new KeyNotFoundException("The given key '" + prop_name + "' was not present in the dictionary.");
                return v;
            }
            set
            {
                Dictionary<string, JsonData> d = AsDict();
                if (d.ContainsKey(prop_name))
                {
                    int i = entries.FindIndex(e => e.Key == prop_name);
                    entries[i] = new KeyValuePair<string, JsonData>(prop_name, value);
                }
                else entries.Add(new KeyValuePair<string, JsonData>(prop_name, value));
                d[prop_name] = value;
            }
        }

        public JsonData this[int index]
        {
            get
            {
                if (type == JsonType.Object) return entries[index].Value;
                return AsList()[index];
            }
            set
            {
                if (type == JsonType.Object) this[entries[index].Key] = value;
                else AsList()[index] = value;
            }
        }

        public int Add(object v)
        {
            AsList().Add(Wrap(v));
            return list.Count - 1;
        }

        public void Clear()
        {
            if (type == JsonType.Array) list.Clear();
            else if (type == JsonType.Object) { entries.Clear(); dict.Clear(); }
        }

        public bool Remove(object obj)
        {
            if (type == JsonType.Object && obj is string key)
            {
                entries.RemoveAll(e => e.Key == key);
                return dict.Remove(key);
            }
            return AsList().Remove(Wrap(obj));
        }

        public static implicit operator JsonData(bool data) { return new JsonData(data); }
        public static implicit operator JsonData(int data) { return new JsonData(data); }
        public static implicit operator JsonData(long data) { return new JsonData(data); }
        public static implicit operator JsonData(double data) { return new JsonData(data); }
        public static implicit operator JsonData(string data) { return new JsonData(data); }

        public static explicit operator bool(JsonData data)
        {
            if (data.type != JsonType.Boolean) throw new InvalidCastException("Instance of JsonData doesn't hold a boolean");
            return (bool)data.value;
        }
        /// <summary>
        /// An Int or Long value is widened to double here, where LitJson throws
        /// InvalidCastException unless the value already holds a double.
        /// </summary>
        public static explicit operator double(JsonData data)
        {
            if (data.type == JsonType.Int) return (int)data.value;
            if (data.type == JsonType.Long) return (long)data.value;
            if (data.type != JsonType.Double) throw new InvalidCastException("Instance of JsonData doesn't hold a double");
            return (double)data.value;
        }
        public static explicit operator int(JsonData data)
        {
            if (data.type != JsonType.Int) throw new InvalidCastException("Instance of JsonData doesn't hold an int");
            return (int)data.value;
        }
        public static explicit operator long(JsonData data)
        {
            if (data.type == JsonType.Int) return (int)data.value;
            if (data.type != JsonType.Long) throw new InvalidCastException("Instance of JsonData doesn't hold a long");
            return (long)data.value;
        }
        /// <summary>
        /// A null JsonData gives null here instead of the NullReferenceException that LitJson
        /// raises.
        /// </summary>
        public static explicit operator string(JsonData data)
        {
            if (data == null) return null;
            if (data.type != JsonType.String) throw new InvalidCastException("Instance of JsonData doesn't hold a string");
            return (string)data.value;
        }

        /// <summary>
        /// Numbers are formatted with the invariant culture here, where LitJson's ToString uses the
        /// current culture.
        /// </summary>
        public override string ToString()
        {
            switch (type)
            {
                case JsonType.Array: return "JsonData array";
                case JsonType.Object: return "JsonData object";
                case JsonType.Boolean: return ((bool)value) ? "True" : "False";
                case JsonType.Double: return ((double)value).ToString(CultureInfo.InvariantCulture);
                case JsonType.None: return "Uninitialized JsonData";
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        public string ToJson()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        internal void Write(StringBuilder sb)
        {
            switch (type)
            {
                case JsonType.None: sb.Append("null"); break;
                case JsonType.Boolean: sb.Append((bool)value ? "true" : "false"); break;
                case JsonType.Int:
                case JsonType.Long: sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture)); break;
                // A whole double is written without a fraction, so 2.0 becomes "2" and reads back
                // as an Int; LitJson's writer appends ".0" so that it stays a double.
                case JsonType.Double: sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture)); break;
                case JsonType.String: JsonWriter.WriteString(sb, (string)value); break;
                case JsonType.Array:
                    sb.Append('[');
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        if (list[i] == null) sb.Append("null"); else list[i].Write(sb);
                    }
                    sb.Append(']');
                    break;
                case JsonType.Object:
                    sb.Append('{');
                    for (int i = 0; i < entries.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        JsonWriter.WriteString(sb, entries[i].Key);
                        sb.Append(':');
                        if (entries[i].Value == null) sb.Append("null"); else entries[i].Value.Write(sb);
                    }
                    sb.Append('}');
                    break;
            }
        }

        public bool Equals(JsonData x)
        {
            if (x == null || x.type != type) return false;
            if (type == JsonType.Array || type == JsonType.Object) return ReferenceEquals(this, x);
            return Equals(value, x.value);
        }
        public override bool Equals(object obj) { return obj is JsonData d && Equals(d); }
        public override int GetHashCode() { return value != null ? value.GetHashCode() : base.GetHashCode(); }

        // IList
        object IList.this[int index] { get { return this[index]; } set { this[index] = Wrap(value); } }
        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }
        bool IList.Contains(object v) { return AsList().Contains(Wrap(v)); }
        int IList.IndexOf(object v) { return AsList().IndexOf(Wrap(v)); }
        void IList.Insert(int index, object v) { AsList().Insert(index, Wrap(v)); }
        void IList.Remove(object v) { Remove(v); }
        void IList.RemoveAt(int index)
        {
            if (type == JsonType.Object) Remove(entries[index].Key); else AsList().RemoveAt(index);
        }

        // ICollection
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        void ICollection.CopyTo(Array array, int index)
        {
            if (type == JsonType.Object) { foreach (KeyValuePair<string, JsonData> e in entries) array.SetValue(new DictionaryEntry(e.Key, e.Value), index++); }
            else ((ICollection)AsList()).CopyTo(array, index);
        }

        // IDictionary
        object IDictionary.this[object key] { get { return this[(string)key]; } set { this[(string)key] = Wrap(value); } }
        ICollection IDictionary.Keys { get { return (ICollection)Keys; } }
        ICollection IDictionary.Values
        {
            get
            {
                AsDict();
                var values = new List<JsonData>();
                foreach (KeyValuePair<string, JsonData> e in entries) values.Add(e.Value);
                return values;
            }
        }
        bool IDictionary.IsFixedSize { get { return false; } }
        bool IDictionary.IsReadOnly { get { return false; } }
        void IDictionary.Add(object key, object v) { this[(string)key] = Wrap(v); }
        bool IDictionary.Contains(object key) { return AsDict().ContainsKey((string)key); }
        void IDictionary.Remove(object key) { Remove((string)key); }
        IDictionaryEnumerator IDictionary.GetEnumerator() { return ((IOrderedDictionary)this).GetEnumerator(); }

        // IOrderedDictionary
        object IOrderedDictionary.this[int idx] { get { return this[idx]; } set { this[idx] = Wrap(value); } }
        IDictionaryEnumerator IOrderedDictionary.GetEnumerator()
        {
            AsDict();
            var h = new OrderedDictionary();
            foreach (KeyValuePair<string, JsonData> e in entries) h.Add(e.Key, e.Value);
            return h.GetEnumerator();
        }
        void IOrderedDictionary.Insert(int idx, object key, object v)
        {
            AsDict();
            string k = (string)key;
            entries.Insert(idx, new KeyValuePair<string, JsonData>(k, Wrap(v)));
            dict[k] = Wrap(v);
        }
        void IOrderedDictionary.RemoveAt(int idx) { Remove(entries[idx].Key); }

        // IEnumerable: the values of an array, the key/value entries of an object.
        IEnumerator IEnumerable.GetEnumerator()
        {
            // An object yields DictionaryEntry items in insertion order, so a loop written for
            // LitJson with KeyValuePair<string, JsonData> as its item type throws
            // InvalidCastException here; an uninitialized value is turned into an empty array,
            // where LitJson throws.
            if (type == JsonType.Object) return ((IOrderedDictionary)this).GetEnumerator();
            return AsList().GetEnumerator();
        }
    }
}
