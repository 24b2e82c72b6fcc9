// Engine stand-in: PlayerPrefs, a dictionary saved to persistentDataPath/PlayerPrefs.txt (one "type key value" line per entry).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps int, float and string values in memory and rewrites a text file under
    /// persistentDataPath on every Set, DeleteKey and DeleteAll, unlike Unity, which keeps them in
    /// platform storage and writes them on Save or quit. The file is read again whenever
    /// persistentDataPath changes.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        static string _loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        // Loaded on first use and again whenever persistentDataPath changes.
        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (_loadedFrom == path)
                    return _values;
                _loadedFrom = path;
                _values.Clear();
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3)
                            continue;
                        string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        _values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
                    }
                }
                return _values;
            }
        }

        static void Set(string key, object value)
        {
            lock (_values)
            {
                Values[key] = value;
                Save();
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (_values)
                return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static bool HasKey(string key) { lock (_values) return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            lock (_values)
            {
                if (Values.Remove(key))
                    Save();
            }
        }

        public static void DeleteAll()
        {
            lock (_values)
            {
                Values.Clear();
                Save();
            }
        }

        public static void Save()
        {
            lock (_values)
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, object> e in Values)
                {
                    string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
                    string v = Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                    sb.Append(type).Append('\t').Append(Uri.EscapeDataString(e.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
                }
                File.WriteAllText(FilePath, sb.ToString());
            }
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
    }
}
