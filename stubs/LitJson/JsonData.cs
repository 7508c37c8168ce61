// Stand-in for LitJson: JsonData, a JSON value (object, array, string, number or boolean) that can be read like a dictionary or a list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LitJson
{
    public enum JsonType
    {
        None,
        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }

    public class JsonException : ApplicationException
    {
        public JsonException() { }
        public JsonException(string message) : base(message) { }
        public JsonException(string message, Exception inner) : base(message, inner) { }
    }

    public class JsonData : IDictionary, IList, IEquatable<JsonData>
    {
        JsonType m_Type;
        bool m_Bool;
        double m_Double;
        int m_Int;
        long m_Long;
        string m_String;
        List<JsonData> m_List;
        Dictionary<string, JsonData> m_Dict;
        List<string> m_Order;

        public JsonData() { }
        public JsonData(bool boolean) { m_Type = JsonType.Boolean; m_Bool = boolean; }
        public JsonData(double number) { m_Type = JsonType.Double; m_Double = number; }
        public JsonData(int number) { m_Type = JsonType.Int; m_Int = number; }
        public JsonData(long number) { m_Type = JsonType.Long; m_Long = number; }
        public JsonData(string str) { m_Type = JsonType.String; m_String = str; }

        public JsonData(object obj)
        {
            if (obj is bool) { m_Type = JsonType.Boolean; m_Bool = (bool)obj; }
            else if (obj is double) { m_Type = JsonType.Double; m_Double = (double)obj; }
            else if (obj is float) { m_Type = JsonType.Double; m_Double = (float)obj; }
            else if (obj is int) { m_Type = JsonType.Int; m_Int = (int)obj; }
            else if (obj is long) { m_Type = JsonType.Long; m_Long = (long)obj; }
            else if (obj is string) { m_Type = JsonType.String; m_String = (string)obj; }
            else if (obj != null)
                throw new ArgumentException("Unable to wrap the given object with JsonData");
        }

        public static implicit operator JsonData(bool data) { return new JsonData(data); }
        public static implicit operator JsonData(double data) { return new JsonData(data); }
        public static implicit operator JsonData(int data) { return new JsonData(data); }
        public static implicit operator JsonData(long data) { return new JsonData(data); }
        public static implicit operator JsonData(string data) { return new JsonData(data); }

        public static explicit operator bool(JsonData data)
        {
            if (data.m_Type != JsonType.Boolean) throw new InvalidCastException("Instance of JsonData doesn't hold a boolean");
            return data.m_Bool;
        }

        public static explicit operator double(JsonData data)
        {
            if (data.m_Type != JsonType.Double) throw new InvalidCastException("Instance of JsonData doesn't hold a double");
            return data.m_Double;
        }

        public static explicit operator int(JsonData data)
        {
            if (data.m_Type != JsonType.Int && data.m_Type != JsonType.Long) throw new InvalidCastException("Instance of JsonData doesn't hold an int");
            return data.m_Type == JsonType.Int ? data.m_Int : (int)data.m_Long;
        }

        public static explicit operator long(JsonData data)
        {
            if (data.m_Type != JsonType.Int && data.m_Type != JsonType.Long) throw new InvalidCastException("Instance of JsonData doesn't hold a long");
            return data.m_Type == JsonType.Long ? data.m_Long : data.m_Int;
        }

        public static explicit operator string(JsonData data)
        {
            if (data == null) return null;
            if (data.m_Type != JsonType.String) throw new InvalidCastException("Instance of JsonData doesn't hold a string");
            return data.m_String;
        }

        public bool IsArray { get { return m_Type == JsonType.Array; } }
        public bool IsBoolean { get { return m_Type == JsonType.Boolean; } }
        public bool IsDouble { get { return m_Type == JsonType.Double; } }
        public bool IsInt { get { return m_Type == JsonType.Int; } }
        public bool IsLong { get { return m_Type == JsonType.Long; } }
        public bool IsObject { get { return m_Type == JsonType.Object; } }
        public bool IsString { get { return m_Type == JsonType.String; } }

        public JsonType GetJsonType() { return m_Type; }

        public void SetJsonType(JsonType type)
        {
            if (m_Type == type) return;
            m_Type = type;
            m_List = null;
            m_Dict = null;
            m_Order = null;
            if (type == JsonType.Array) m_List = new List<JsonData>();
            else if (type == JsonType.Object) { m_Dict = new Dictionary<string, JsonData>(); m_Order = new List<string>(); }
        }

        void EnsureObject()
        {
            if (m_Type == JsonType.Object) return;
            if (m_Type != JsonType.None) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            SetJsonType(JsonType.Object);
        }

        void EnsureList()
        {
            if (m_Type == JsonType.Array) return;
            if (m_Type != JsonType.None) throw new InvalidOperationException("Instance of JsonData is not a list");
            SetJsonType(JsonType.Array);
        }

        public int Count
        {
            get
            {
                if (m_Type == JsonType.Array) return m_List.Count;
                if (m_Type == JsonType.Object) return m_Dict.Count;
                throw new InvalidOperationException("Instance of JsonData is not a list or a dictionary");
            }
        }

        public ICollection<string> Keys
        {
            get
            {
                EnsureObject();
                return m_Order.ToArray();
            }
        }

        public bool ContainsKey(string key)
        {
            EnsureObject();
            return m_Dict.ContainsKey(key);
        }

        public JsonData this[string propName]
        {
            get
            {
                EnsureObject();
                JsonData v;
                if (!m_Dict.TryGetValue(propName, out v))
                    throw new KeyNotFoundException("The given key '" + propName + "' was not present in the dictionary.");
                return v;
            }
            set
            {
                EnsureObject();
                if (!m_Dict.ContainsKey(propName))
                    m_Order.Add(propName);
                m_Dict[propName] = value;
            }
        }

        public JsonData this[int index]
        {
            get
            {
                if (m_Type == JsonType.Object) return m_Dict[m_Order[index]];
                EnsureList();
                return m_List[index];
            }
            set
            {
                if (m_Type == JsonType.Object) { m_Dict[m_Order[index]] = value; return; }
                EnsureList();
                m_List[index] = value;
            }
        }

        public int Add(object value)
        {
            EnsureList();
            m_List.Add(ToJsonData(value));
            return m_List.Count - 1;
        }

        public void Clear()
        {
            if (m_Type == JsonType.Object) { m_Dict.Clear(); m_Order.Clear(); }
            else if (m_Type == JsonType.Array) m_List.Clear();
        }

        public bool Remove(object obj)
        {
            if (m_Type == JsonType.Object)
            {
                string key = obj as string;
                if (key == null || !m_Dict.Remove(key)) return false;
                m_Order.Remove(key);
                return true;
            }
            EnsureList();
            return m_List.Remove(ToJsonData(obj));
        }

        static JsonData ToJsonData(object obj)
        {
            if (obj == null) return null;
            JsonData d = obj as JsonData;
            return d ?? new JsonData(obj);
        }

        public string ToJson()
        {
            StringBuilder sb = new StringBuilder();
            JsonWriter w = new JsonWriter(sb);
            w.Validate = false;
            WriteTo(w);
            w.Flush();
            return sb.ToString();
        }

        public void ToJson(JsonWriter writer)
        {
            bool old = writer.Validate;
            writer.Validate = false;
            WriteTo(writer);
            writer.Validate = old;
            writer.Flush();
        }

        internal void WriteTo(JsonWriter w)
        {
            switch (m_Type)
            {
                case JsonType.None: w.WriteNull(); break;
                case JsonType.Boolean: w.Write(m_Bool); break;
                case JsonType.Double: w.Write(m_Double); break;
                case JsonType.Int: w.Write(m_Int); break;
                case JsonType.Long: w.Write(m_Long); break;
                case JsonType.String: w.Write(m_String); break;
                case JsonType.Array:
                    w.WriteArrayStart();
                    foreach (JsonData d in m_List)
                    {
                        if (d == null) w.WriteNull();
                        else d.WriteTo(w);
                    }
                    w.WriteArrayEnd();
                    break;
                case JsonType.Object:
                    w.WriteObjectStart();
                    foreach (string k in m_Order)
                    {
                        w.WritePropertyName(k);
                        JsonData d = m_Dict[k];
                        if (d == null) w.WriteNull();
                        else d.WriteTo(w);
                    }
                    w.WriteObjectEnd();
                    break;
            }
        }

        public override string ToString()
        {
            switch (m_Type)
            {
                case JsonType.Array: return "JsonData array";
                case JsonType.Object: return "JsonData object";
                case JsonType.Boolean: return m_Bool.ToString();
                case JsonType.Double: return m_Double.ToString(CultureInfo.InvariantCulture);
                case JsonType.Int: return m_Int.ToString(CultureInfo.InvariantCulture);
                case JsonType.Long: return m_Long.ToString(CultureInfo.InvariantCulture);
                case JsonType.String: return m_String;
                default: return "Uninitialized JsonData";
            }
        }

        public bool Equals(JsonData x)
        {
            if (x == null || x.m_Type != m_Type) return false;
            switch (m_Type)
            {
                case JsonType.None: return true;
                case JsonType.Boolean: return m_Bool == x.m_Bool;
                case JsonType.Double: return m_Double == x.m_Double;
                case JsonType.Int: return m_Int == x.m_Int;
                case JsonType.Long: return m_Long == x.m_Long;
                case JsonType.String: return m_String == x.m_String;
                default: return ReferenceEquals(this, x);
            }
        }

        // The plain value (bool, double, int, long, string) or null for objects and arrays.
        internal object Scalar
        {
            get
            {
                switch (m_Type)
                {
                    case JsonType.Boolean: return m_Bool;
                    case JsonType.Double: return m_Double;
                    case JsonType.Int: return m_Int;
                    case JsonType.Long: return m_Long;
                    case JsonType.String: return m_String;
                    default: return null;
                }
            }
        }

        internal IEnumerable<JsonData> Items { get { EnsureList(); return m_List; } }

        // IDictionary and IList, as LitJson's JsonData offers them.
        object IDictionary.this[object key]
        {
            get { return this[(string)key]; }
            set { this[(string)key] = ToJsonData(value); }
        }

        ICollection IDictionary.Keys { get { EnsureObject(); return m_Order.ToArray(); } }

        ICollection IDictionary.Values
        {
            get
            {
                EnsureObject();
                List<JsonData> values = new List<JsonData>();
                foreach (string k in m_Order) values.Add(m_Dict[k]);
                return values;
            }
        }

        bool IDictionary.IsFixedSize { get { return false; } }
        bool IDictionary.IsReadOnly { get { return false; } }
        void IDictionary.Add(object key, object value) { this[(string)key] = ToJsonData(value); }
        void IDictionary.Clear() { Clear(); }
        bool IDictionary.Contains(object key) { EnsureObject(); return key is string && m_Dict.ContainsKey((string)key); }
        void IDictionary.Remove(object key) { Remove(key); }

        /// <summary>
        /// Enumerates a Hashtable copy of the entries, so they come in hash-table order rather than
        /// insertion order, and changes made while enumerating are not seen; LitJson enumerates an
        /// object's entries in insertion order.
        /// </summary>
        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            EnsureObject();
            Hashtable copy = new Hashtable();
            foreach (KeyValuePair<string, JsonData> kv in m_Dict) copy[kv.Key] = kv.Value;
            return copy.GetEnumerator();
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = ToJsonData(value); }
        }

        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }
        int IList.Add(object value) { return Add(value); }
        void IList.Clear() { Clear(); }
        bool IList.Contains(object value) { EnsureList(); return m_List.Contains(ToJsonData(value)); }
        int IList.IndexOf(object value) { EnsureList(); return m_List.IndexOf(ToJsonData(value)); }
        void IList.Insert(int index, object value) { EnsureList(); m_List.Insert(index, ToJsonData(value)); }
        void IList.Remove(object value) { Remove(value); }
        void IList.RemoveAt(int index) { if (m_Type == JsonType.Object) Remove(m_Order[index]); else { EnsureList(); m_List.RemoveAt(index); } }

        int ICollection.Count { get { return Count; } }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }

        void ICollection.CopyTo(Array array, int index)
        {
            if (m_Type == JsonType.Object)
            {
                foreach (string k in m_Order) array.SetValue(new DictionaryEntry(k, m_Dict[k]), index++);
            }
            else
            {
                EnsureList();
                foreach (JsonData d in m_List) array.SetValue(d, index++);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            if (m_Type == JsonType.Object)
                return ((IDictionary)this).GetEnumerator();
            EnsureList();
            return m_List.GetEnumerator();
        }
    }
}
