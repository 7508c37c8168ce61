// Stand-in for the Unity engine: PlayerPrefs, kept in the text file PlayerPrefs.txt under Application.persistentDataPath.
// One entry a line: type letter (i, f or s), a tab, the key, a tab, the value; backslash escapes \\ \t \n \r in keys and strings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string error) : base(error)
        {
        }
    }

    public static class PlayerPrefs
    {
        static readonly object s_Lock = new object();
        static Dictionary<string, object> s_Values;
        static string s_LoadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null || s_LoadedFrom != FilePath)
                    Load();
                return s_Values;
            }
        }

        internal static void Reload()
        {
            lock (s_Lock)
                s_Values = null;
        }

        static void Load()
        {
            s_Values = new Dictionary<string, object>();
            s_LoadedFrom = FilePath;
            if (!File.Exists(s_LoadedFrom))
                return;
            foreach (string line in File.ReadAllLines(s_LoadedFrom, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Unescape(parts[1]);
                switch (parts[0])
                {
                    case "i":
                        int i;
                        if (int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                            s_Values[key] = i;
                        break;
                    case "f":
                        float f;
                        if (float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                            s_Values[key] = f;
                        break;
                    case "s":
                        s_Values[key] = Unescape(parts[2]);
                        break;
                }
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            lock (s_Lock)
                Values[key] = value;
        }

        static T Get<T>(string key, T defaultValue)
        {
            if (key == null)
                return defaultValue;
            lock (s_Lock)
            {
                object v;
                if (Values.TryGetValue(key, out v) && v is T)
                    return (T)v;
                return defaultValue;
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
        public static string GetString(string key) { return Get(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        public static bool HasKey(string key)
        {
            lock (s_Lock)
                return key != null && Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                if (key != null)
                    Values.Remove(key);
            }
        }

        public static void DeleteAll()
        {
            lock (s_Lock)
                Values.Clear();
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                Dictionary<string, object> values = Values;
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, object> p in values)
                {
                    if (p.Value is int)
                        sb.Append("i\t").Append(Escape(p.Key)).Append('\t').Append(((int)p.Value).ToString(CultureInfo.InvariantCulture));
                    else if (p.Value is float)
                        sb.Append("f\t").Append(Escape(p.Key)).Append('\t').Append(((float)p.Value).ToString("R", CultureInfo.InvariantCulture));
                    else
                        sb.Append("s\t").Append(Escape(p.Key)).Append('\t').Append(Escape((string)p.Value));
                    sb.Append('\n');
                }
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(s_LoadedFrom));
                    File.WriteAllText(s_LoadedFrom, sb.ToString(), new UTF8Encoding(false));
                }
                catch (Exception e)
                {
                    Debug.LogWarning("PlayerPrefs.Save failed: " + e.Message);
                }
            }
        }
    }
}
