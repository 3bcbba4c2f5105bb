/*
 * Keeps each object as a JSON string in PlayerPrefs, stored under its file name, which GetPath
 * returns unchanged. Save flushes PlayerPrefs at once. Load and Delete check SaveExists first and
 * log an error when the key is missing.
 */
using UnityEngine;

namespace FenteRa.SaveSystem
{
    internal class PrefSaveOld : ISave
    {
        public void Save<T>(T obj, string fileName)
        {
            string path = GetPath(fileName);
            var data = JsonUtility.ToJson(obj);
            PlayerPrefs.SetString(path, data);
            PlayerPrefs.Save();
        }

        public T Load<T>(string fileName)
        {
            if (!SaveExists(fileName))
            {
                Debug.LogError($"Save does not exists");
                // When the key is missing, the result is the default of T, null for classes.
                return default;
            }
            
            return JsonUtility.FromJson<T>(PlayerPrefs.GetString(GetPath(fileName)));
        }

        public void Delete(string fileName)
        {
            if (!SaveExists(fileName))
            {
                Debug.LogError($"Save does not exists");
                return;
            }

            PlayerPrefs.DeleteKey(GetPath(fileName));
        }
        
        public string GetPath(string fileName)
        {
            return fileName;
        }

        public bool SaveExists(string fileName)
        {
            return PlayerPrefs.HasKey(GetPath(fileName));
        }

        public void DeleteAll()
        {
            // Wipes every PlayerPrefs key, not only the keys that Save wrote.
            PlayerPrefs.DeleteAll();
 
            Debug.Log("All saves deleted!");
        }

        /// <summary>
        /// Calls Save and Load for int and for a class, on this type and on PrefSave, so that
        /// ahead-of-time code generation emits those generic forms. The final throw means it is
        /// meant only for the build.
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
