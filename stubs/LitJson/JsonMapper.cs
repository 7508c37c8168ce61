// Stand-in for LitJson: JsonMapper, JSON text to JsonData or typed objects and back (public fields and properties, case-sensitive names); Newtonsoft.Json parses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public static class JsonMapper
    {
        static JToken Parse(JsonReader reader)
        {
            try
            {
                // Empty input gives null, as LitJson does.
                if (reader.m_Json.TokenType == Newtonsoft.Json.JsonToken.None && !reader.m_Json.Read())
                    return null;
                return JToken.ReadFrom(reader.m_Json);
            }
            catch (Newtonsoft.Json.JsonException e)
            {
                throw new JsonException("Invalid JSON text: " + e.Message, e);
            }
        }

        public static JsonData ToObject(string json) { return ToObject(new JsonReader(json)); }
        public static JsonData ToObject(TextReader reader) { return ToObject(new JsonReader(reader)); }
        public static JsonData ToObject(JsonReader reader) { return ToData(Parse(reader)); }

        public static T ToObject<T>(string json) { return (T)ToObject(json, typeof(T)); }
        public static T ToObject<T>(TextReader reader) { return (T)Convert(Parse(new JsonReader(reader)), typeof(T)); }
        public static T ToObject<T>(JsonReader reader) { return (T)Convert(Parse(reader), typeof(T)); }
        public static object ToObject(string json, Type convertType) { return Convert(Parse(new JsonReader(json)), convertType); }

        public static JsonData ToWrapper(string json) { return ToObject(json); }

        public static string ToJson(object obj)
        {
            StringBuilder sb = new StringBuilder();
            JsonWriter writer = new JsonWriter(sb);
            WriteValue(obj, writer, 0);
            writer.Flush();
            return sb.ToString();
        }

        public static void ToJson(object obj, JsonWriter writer)
        {
            WriteValue(obj, writer, 0);
            writer.Flush();
        }

        static JsonData ToData(JToken token)
        {
            if (token == null)
                return null;
            switch (token.Type)
            {
                case JTokenType.Object:
                    {
                        JsonData d = new JsonData();
                        d.SetJsonType(JsonType.Object);
                        foreach (JProperty p in ((JObject)token).Properties())
                            d[p.Name] = ToData(p.Value);
                        return d;
                    }
                case JTokenType.Array:
                    {
                        JsonData d = new JsonData();
                        d.SetJsonType(JsonType.Array);
                        foreach (JToken item in (JArray)token)
                            ((IList)d).Add(ToData(item));
                        return d;
                    }
                case JTokenType.Integer:
                    {
                        object v = ((JValue)token).Value;
                        if (v is long)
                        {
                            long l = (long)v;
                            return l >= int.MinValue && l <= int.MaxValue ? new JsonData((int)l) : new JsonData(l);
                        }
                        return new JsonData(System.Convert.ToDouble(v, CultureInfo.InvariantCulture));
                    }
                case JTokenType.Float: return new JsonData(System.Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture));
                case JTokenType.Boolean: return new JsonData((bool)((JValue)token).Value);
                case JTokenType.Null:
                case JTokenType.Undefined: return null;
                default: return new JsonData(System.Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture));
            }
        }

        // Maps a JSON value onto a value of type t, as LitJson does: public fields and writable properties by exact name.
        static object Convert(JToken token, Type t)
        {
            if (t == typeof(JsonData))
                return ToData(token);
            if (token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
            {
                if (t.IsValueType && Nullable.GetUnderlyingType(t) == null)
                    throw new JsonException("Can't assign null to an instance of type " + t);
                return null;
            }
            Type under = Nullable.GetUnderlyingType(t);
            if (under != null)
                t = under;
            if (t == typeof(object))
                return ToData(token);

            JValue jv = token as JValue;
            if (jv != null)
                return ConvertScalar(jv, t);

            if (token.Type == JTokenType.Array)
            {
                JArray arr = (JArray)token;
                if (t.IsArray)
                {
                    Type elem = t.GetElementType();
                    Array result = Array.CreateInstance(elem, arr.Count);
                    for (int i = 0; i < arr.Count; i++)
                        result.SetValue(Convert(arr[i], elem), i);
                    return result;
                }
                if (typeof(IList).IsAssignableFrom(t))
                {
                    IList list = (IList)Activator.CreateInstance(t);
                    Type elem = ElementType(t);
                    foreach (JToken item in arr)
                        list.Add(Convert(item, elem));
                    return list;
                }
                throw new JsonException(string.Format("Type {0} can't act as an array", t));
            }

            JObject obj = (JObject)token;
            if (typeof(IDictionary).IsAssignableFrom(t))
            {
                IDictionary dict = (IDictionary)Activator.CreateInstance(t);
                Type keyType = typeof(string), valueType = typeof(object);
                if (t.IsGenericType && t.GetGenericArguments().Length == 2)
                {
                    keyType = t.GetGenericArguments()[0];
                    valueType = t.GetGenericArguments()[1];
                }
                foreach (JProperty p in obj.Properties())
                {
                    object key = keyType == typeof(string) ? p.Name : ConvertScalar(new JValue(p.Name), keyType);
                    dict[key] = Convert(p.Value, valueType);
                }
                return dict;
            }

            object instance = Activator.CreateInstance(t);
            // A JSON member with no matching public field or writable property is dropped silently
            // here, whatever the reader's SkipNonMembers holds; LitJson throws a JsonException for
            // such a member when SkipNonMembers is false.
            foreach (JProperty p in obj.Properties())
            {
                FieldInfo f = t.GetField(p.Name, BindingFlags.Public | BindingFlags.Instance);
                if (f != null && !f.IsInitOnly && !f.IsLiteral)
                {
                    f.SetValue(instance, Convert(p.Value, f.FieldType));
                    continue;
                }
                PropertyInfo prop = t.GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance);
                if (prop != null && prop.CanWrite && prop.GetIndexParameters().Length == 0)
                    prop.SetValue(instance, Convert(p.Value, prop.PropertyType), null);
            }
            return instance;
        }

        static Type ElementType(Type listType)
        {
            foreach (Type i in listType.GetInterfaces())
            {
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
                    return i.GetGenericArguments()[0];
            }
            return typeof(object);
        }

        static object ConvertScalar(JValue jv, Type t)
        {
            object v = jv.Value;
            if (t.IsEnum)
            {
                if (v is string)
                    return Enum.Parse(t, (string)v);
                return Enum.ToObject(t, System.Convert.ChangeType(v, Enum.GetUnderlyingType(t), CultureInfo.InvariantCulture));
            }
            if (t == typeof(string))
            {
                if (v is string)
                    return v;
                throw new JsonException(string.Format("Can't assign value '{0}' (type {1}) to type {2}", v, v.GetType(), t));
            }
            if (t == typeof(char) && v is string && ((string)v).Length == 1)
                return ((string)v)[0];
            if (t == typeof(DateTime) && v is string)
                return DateTime.Parse((string)v, CultureInfo.InvariantCulture);
            if (v is string || (t == typeof(bool)) != (v is bool))
                throw new JsonException(string.Format("Can't assign value '{0}' (type {1}) to type {2}", v, v.GetType(), t));
            try
            {
                // ChangeType converts between any numeric types, so a fractional JSON number bound
                // to an int is rounded to the nearest even value (2.5 gives 2, 3.5 gives 4);
                // LitJson instead throws a JsonException for a double assigned to an int.
                return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                throw new JsonException(string.Format("Can't assign value '{0}' (type {1}) to type {2}", v, v.GetType(), t), e);
            }
        }

        static void WriteValue(object obj, JsonWriter writer, int depth)
        {
            if (depth > 100)
                throw new JsonException("Max allowed object depth reached while trying to export from type " + (obj != null ? obj.GetType().ToString() : "null"));
            if (obj == null) { writer.WriteNull(); return; }
            JsonData data = obj as JsonData;
            if (data != null) { data.WriteTo(writer); return; }
            if (obj is string) { writer.Write((string)obj); return; }
            if (obj is double) { writer.Write((double)obj); return; }
            if (obj is float) { writer.Write((double)(float)obj); return; }
            if (obj is int) { writer.Write((int)obj); return; }
            if (obj is bool) { writer.Write((bool)obj); return; }
            if (obj is long) { writer.Write((long)obj); return; }
            if (obj is ulong) { writer.Write((ulong)obj); return; }
            if (obj is decimal) { writer.Write((decimal)obj); return; }
            if (obj is byte || obj is sbyte || obj is short || obj is ushort || obj is uint)
            {
                writer.Write(System.Convert.ToInt64(obj, CultureInfo.InvariantCulture));
                return;
            }
            if (obj is char) { writer.Write(obj.ToString()); return; }
            if (obj is DateTime) { writer.Write(((DateTime)obj).ToString("s", CultureInfo.InvariantCulture)); return; }
            if (obj is Enum)
            {
                writer.Write(System.Convert.ToInt64(obj, CultureInfo.InvariantCulture));
                return;
            }
            IDictionary dict = obj as IDictionary;
            if (dict != null)
            {
                writer.WriteObjectStart();
                foreach (DictionaryEntry e in dict)
                {
                    writer.WritePropertyName(System.Convert.ToString(e.Key, CultureInfo.InvariantCulture));
                    WriteValue(e.Value, writer, depth + 1);
                }
                writer.WriteObjectEnd();
                return;
            }
            IEnumerable list = obj as IEnumerable;
            if (list != null)
            {
                writer.WriteArrayStart();
                foreach (object item in list)
                    WriteValue(item, writer, depth + 1);
                writer.WriteArrayEnd();
                return;
            }
            Type t = obj.GetType();
            writer.WriteObjectStart();
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0)
                    continue;
                writer.WritePropertyName(p.Name);
                WriteValue(p.GetValue(obj, null), writer, depth + 1);
            }
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                writer.WritePropertyName(f.Name);
                WriteValue(f.GetValue(obj), writer, depth + 1);
            }
            writer.WriteObjectEnd();
        }
    }
}
