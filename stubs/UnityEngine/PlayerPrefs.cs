// Stand-in for the Unity engine's PlayerPrefs: int, float and string values by key, kept in
// <Application.persistentDataPath>/playerprefs.json. Every change is written through at once, so
// the values survive the run however it ends.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Holds each key in exactly one of three typed dictionaries, loaded lazily from the JSON file
    /// by Current and written back whole by Save, which every setter, every deletion that removed
    /// something, and DeleteAll call; unlike Unity, which keeps these values in a platform store
    /// such as the Windows registry.
    /// </summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        // Loads the file on first use, and again whenever the persistent folder has moved.
        private static Store Current
        {
            get
            {
                string path = FilePath;
                if (store == null || loadedFrom != path)
                {
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                    loadedFrom = path;
                }
                return store;
            }
        }

        private static void Put<T>(Dictionary<string, T> into, string key, T value)
        {
            Store s = Current;
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings.Remove(key);
            into[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) { Put(Current.ints, key, value); }
        public static void SetFloat(string key, float value) { Put(Current.floats, key, value); }
        public static void SetString(string key, string value) { Put(Current.strings, key, value ?? ""); }

        /// <summary>The int kept under key, or defaultValue when there is none or it is of another type.</summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return Current.ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float v;
            return Current.floats.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Current.strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            Store s = Current;
            return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Store s = Current;
            if (s.ints.Remove(key) | s.floats.Remove(key) | s.strings.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            loadedFrom = FilePath;
            Save();
        }

        public static void Save()
        {
            Store s = Current;
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(s));
        }
    }
}
