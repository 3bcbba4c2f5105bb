// Stands in for UnityEngine.PlayerPrefs: a JSON file (PlayerPrefs.json) in Application.persistentDataPath, re-read when that folder changes.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public partial class PlayerPrefs
    {
        static string s_File;
        static Dictionary<string, string> s_Values;

        static Dictionary<string, string> Values
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (file == s_File) return s_Values;
                s_File = file;
                s_Values = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                return s_Values;
            }
        }

        internal static void Reload() => s_File = null;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => Values[key] = value;

        /// <summary>
        /// Values reach the file only through Save, while Unity also writes them when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            var values = Values;
            File.WriteAllText(s_File, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }
}
