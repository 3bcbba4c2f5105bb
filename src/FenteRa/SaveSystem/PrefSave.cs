using SELNOMEX.Save.API;
using UnityEngine;

namespace FenteRa.SaveSystem
{
    /// <summary>
    /// Saves through SELNOMEX local storage and moves data left in PlayerPrefs under the same key into
    /// it on load.
    /// </summary>
    internal class PrefSave : ISave
    {
        /// <summary>
        /// If the old value parses, it is removed from PlayerPrefs and rewritten to SELNOMEX storage; if
        /// parsing throws, the old value stays.
        /// </summary>
        private void TryConvert<T>(string key)
        {
            var newKey = GetPath(key);
            
            if (!PlayerPrefs.HasKey(newKey))
                return;
            
            string oldData = PlayerPrefs.GetString(newKey);
            try
            {
                T data = JsonUtility.FromJson<T>(oldData);
                PlayerPrefs.DeleteKey(newKey);
                PlayerPrefs.Save();
                
                Save(data, newKey);
            }
            catch
            {
                
            }
        }

        public void Save<T>(T obj, string fileName)
        {
            string path = GetPath(fileName);
            var data = JsonUtility.ToJson(obj);
            HSave.Local.SetString(path, data);
        }

        public T Load<T>(string fileName)
        {
            TryConvert<T>(fileName);
            
            // Checks both stores, so a PlayerPrefs value that failed to move still counts as
            // present and is read from SELNOMEX storage.
            if (!SaveExists(fileName))
            {
                Debug.LogError($"Save does not exists");
                return default;
            }

            string path = GetPath(fileName);
            return JsonUtility.FromJson<T>(HSave.Local.GetString(path));
        }

        public void Delete(string fileName)
        {
            if (!SaveExists(fileName))
            {
                Debug.LogError($"Save does not exists");
                return;
            }

            HSave.Local.DeleteKey(GetPath(fileName));
            PlayerPrefs.DeleteKey(GetPath(fileName));
            PlayerPrefs.Save();
        }
        
        public string GetPath(string fileName)
        {
            return fileName;
        }

        public bool SaveExists(string fileName)
        {
            // True if either the new or old store holds the key.
            return HSave.Local.HasKey(GetPath(fileName)) || PlayerPrefs.HasKey(GetPath(fileName));
        }

        /// <summary>
        /// Clears only SELNOMEX local storage; PlayerPrefs keys are kept.
        /// </summary>
        public void DeleteAll()
        {
            HSave.Local.DeleteAll();
 
            Debug.Log("All saves deleted!");
        }

        /// <summary>
        /// Never called; it names the generic instantiations so AOT builds generate them, and it
        /// throws if run.
        /// </summary>
        void AOTFix()
        {
            Save<int>(0, "");
            Save<AOTFixClass>(new AOTFixClass(), "");

            Load<int>("");
            Load<AOTFixClass>("");
            
            var prefSave = new PrefSave();
            
            prefSave.Save<int>(0, "");
            prefSave.Save<AOTFixClass>(new AOTFixClass(), "");

            prefSave.Load<int>("");
            prefSave.Load<AOTFixClass>("");
            
            throw new System.InvalidOperationException(
                "This method is used for AOT code generation only. Do not call it at runtime.");
        }


        class AOTFixClass { }
    }
}
