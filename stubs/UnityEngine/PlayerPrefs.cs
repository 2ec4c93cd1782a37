// Stand-in for Unity's PlayerPrefs: typed values in memory, loaded lazily from and saved to a JSON file (env PLAYERPREFS_PATH or <app dir>/playerprefs.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;

        static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                return string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "playerprefs.json") : p;
            }
        }

        // File layout: { "int": {key: n}, "float": {key: x}, "string": {key: s} }.
        static Dictionary<string, object> D
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return data;
                using (var doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
                    foreach (var section in doc.RootElement.EnumerateObject())
                        foreach (var p in section.Value.EnumerateObject())
                            data[p.Name] = section.Name == "int" ? p.Value.GetInt32()
                                : section.Name == "float" ? (object)p.Value.GetSingle() : p.Value.GetString();
                return data;
            }
        }

        internal static void engClear() => data = new Dictionary<string, object>();

        public static bool HasKey(string key) => D.ContainsKey(key);
        public static void DeleteAll() => D.Clear();

        public static int GetInt(string key) => D.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => D.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => D.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => D[key] = value;
        public static void SetFloat(string key, float value) => D[key] = value;
        public static void SetString(string key, string value) => D[key] = value ?? "";

        /// <summary>
        /// Save is the only write to the JSON file. Unity also writes preferences when the
        /// application quits, which this stub never does, so values set without a Save are lost
        /// when the process ends.
        /// </summary>
        public static void Save()
        {
            var o = new Dictionary<string, Dictionary<string, object>>
            {
                ["int"] = new Dictionary<string, object>(), ["float"] = new Dictionary<string, object>(), ["string"] = new Dictionary<string, object>()
            };
            foreach (var kv in D) o[kv.Value is int ? "int" : kv.Value is float ? "float" : "string"][kv.Key] = kv.Value;
            string dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(o,
                new JsonSerializerOptions { WriteIndented = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals }));
        }
    }
}
