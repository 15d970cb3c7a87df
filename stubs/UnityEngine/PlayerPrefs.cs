// Stand-in for the Unity engine's PlayerPrefs: typed values kept in memory.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        // A key saved as another type gives the default, as in Unity.
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }

        // Host side: one key's value with its type, e.g. "SoundVolume = 0.5 (float)".

        public static string Describe(string key)
        {
            if (!values.TryGetValue(key, out object v)) return key + ": (none)";
            string type = v is int ? "int" : v is float ? "float" : "string";
            return key + " = " + string.Format(CultureInfo.InvariantCulture, "{0}", v) + " (" + type + ")";
        }
    }
}
