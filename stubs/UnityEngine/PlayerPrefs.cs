// Stand-in for UnityEngine.PlayerPrefs: kept in memory and, where a file is set (the host sets one
// in the working folder), written through to it so a second run reads the prefs back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string file;

        /// <summary>Stand-in only: reads the prefs from this file and writes every change back to it.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                string key = Uri.UnescapeDataString(parts[0]);
                string text = Uri.UnescapeDataString(parts[2]);
                values[key] = parts[1] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : (object)text;
            }
        }

        internal static void Clear()
        {
            file = null;
            values.Clear();
        }

        public static void Save()
        {
            if (file == null)
            {
                return;
            }
            File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t"
                + (kv.Value is int ? "i" : "s") + "\t"
                + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }

        private static void Set(string key, object value)
        {
            values[key] = value;
            // Unlike Unity, which keeps changes in memory until Save or quit, this stub writes the
            // file again on every change.
            Save();
        }

        private static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);

        public static void SetString(string key, string value) => Set(key, value);

        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }
}
