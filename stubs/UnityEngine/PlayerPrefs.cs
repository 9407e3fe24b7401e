// Stand-in for UnityEngine.PlayerPrefs (Unity 4 API): typed key/value settings kept in
// <Application.persistentDataPath>/playerprefs.json. The file is read on first use and again
// whenever persistentDataPath changes; every change is written through at once.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Values are stored with a type tag: "i:12", "f:0.5", "s:text".
        private static Dictionary<string, string> s_Values;
        private static string s_LoadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (s_Values == null || s_LoadedFrom != path)
                {
                    s_LoadedFrom = path;
                    s_Values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }

        private static void Set(string key, string tagged)
        {
            Values[key] = tagged;
            Save();
        }

        private static string Get(string key, char tag)
        {
            string tagged;
            return Values.TryGetValue(key, out tagged) && tagged.Length >= 2 && tagged[0] == tag ? tagged.Substring(2) : null;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            Set(key, "s:" + value);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string s = Get(key, 'i');
            return s == null ? defaultValue : int.Parse(s, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string s = Get(key, 'f');
            return s == null ? defaultValue : float.Parse(s, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key)
        {
            return Get(key, 's') ?? string.Empty;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Dictionary<string, string> values = Values;
            Directory.CreateDirectory(Path.GetDirectoryName(s_LoadedFrom));
            File.WriteAllText(s_LoadedFrom, JsonSerializer.Serialize(values));
        }

        /// <summary>
        /// Not part of Unity's PlayerPrefs: drops the cached values and path so the next access
        /// loads the file again.
        /// </summary>
        internal static void Reset()
        {
            s_Values = null;
            s_LoadedFrom = null;
        }
    }
}
