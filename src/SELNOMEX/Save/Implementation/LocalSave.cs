using System.IO;
using UnityEngine;

namespace SELNOMEX.Save.Implementation
{
    /// <summary>
    /// Keeps each value in its own file under the app's data folder, written at once, so nothing
    /// needs flushing and nothing shares a key with PlayerPrefs.
    /// </summary>
    public class LocalSave
    {
        private static string Folder => Path.Combine(Application.persistentDataPath, "HSave");

        private static string GetFilePath(string key) => Path.Combine(Folder, key);

        public void SetString(string key, string value)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(GetFilePath(key), value);
        }

        /// <summary>
        /// Null for a key that holds nothing.
        /// </summary>
        public string GetString(string key) => HasKey(key) ? File.ReadAllText(GetFilePath(key)) : null;

        public bool HasKey(string key) => File.Exists(GetFilePath(key));

        public void DeleteKey(string key) => File.Delete(GetFilePath(key));

        public void DeleteAll()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }
    }
}
