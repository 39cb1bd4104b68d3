// Stand-in for UnityEngine.PlayerPrefs: values held in memory; Save writes them to <Application.dataPath>/PlayerPrefs.txt,
// which the first access after start (or after EngineLoop.Reset) reads back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Path.Combine(Application.dataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath)) Read(File.ReadAllLines(FilePath));
                }
                return values;
            }
        }

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();

        // One line a value: type letter, key and value, tab-separated and escaped.
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(value)).Append('\n');
            }
            Directory.CreateDirectory(Application.dataPath);
            // Unity also writes preferences to disk when the application quits, but this stub
            // writes the file only when Save is called, so values set after the last Save are gone
            // on the next start.
            File.WriteAllText(FilePath, sb.ToString());
        }

        static void Read(string[] lines)
        {
            foreach (string line in lines)
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Uri.UnescapeDataString(parts[1]), value = Uri.UnescapeDataString(parts[2]);
                switch (parts[0])
                {
                    case "i":
                        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i;
                        break;
                    case "f":
                        if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) values[key] = f;
                        break;
                    default:
                        values[key] = value;
                        break;
                }
            }
        }

        internal static void Reset() => values = null;
    }
}
