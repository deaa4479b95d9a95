// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in memory and in prefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Data
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static Data data;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

        static Data Prefs
        {
            get
            {
                if (data == null)
                    data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(FilePath), options) : new Data();
                return data;
            }
        }

        public static bool HasKey(string key)
        {
            return Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0) { return Prefs.ints.TryGetValue(key, out var v) ? v : defaultValue; }

        public static float GetFloat(string key, float defaultValue = 0f) { return Prefs.floats.TryGetValue(key, out var v) ? v : defaultValue; }

        public static string GetString(string key, string defaultValue = "") { return Prefs.strings.TryGetValue(key, out var v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            DeleteKey(key);
            Prefs.ints[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKey(key);
            Prefs.floats[key] = value;
        }

        public static void SetString(string key, string value)
        {
            DeleteKey(key);
            Prefs.strings[key] = value;
        }

        public static void DeleteKey(string key)
        {
            Prefs.ints.Remove(key);
            Prefs.floats.Remove(key);
            Prefs.strings.Remove(key);
        }

        public static void DeleteAll() { data = new Data(); }

        /// <summary>
        /// Unity writes to the platform's own preference store rather than a JSON file; here the
        /// whole in-memory set replaces the file in one write.
        /// </summary>
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs, options)); }

        internal static void Drop() { data = null; }

        internal static void DeleteFile()
        {
            File.Delete(FilePath);
        }
    }
}
