/*
 * Stores objects as JSON text files in Unity's persistent data folder, one file per name. Save,
 * Load, Delete and SaveExists all build the path through GetPath, so a name always maps to the
 * same file. DeleteAll removes the extensionless files in that folder.
 */
namespace FenteRa.SaveSystem
{
    using System;
    using System.IO;
    using System.Linq;
    using UnityEngine;

    internal class BinarySave : ISave
    {
        public void Save<T>(T obj, string fileName)
        {
            // FileMode.Create truncates an existing file, so each Save replaces the whole previous
            // content.
            FileStream stream = new FileStream(GetPath(fileName), FileMode.Create);
            StreamWriter writer = new StreamWriter(stream);

            // Only ArgumentException from serialization is caught; any other exception still
            // closes the writer in finally and then reaches the caller.
            try
            {
                writer.Write(JsonUtility.ToJson(obj));
            }
            catch (ArgumentException e)
            {
                Debug.LogError($"[SaveSystem] Save failed. Error: {e.Message}");
            }
            finally
            {
                // Closing the writer flushes the JSON and also closes the underlying FileStream.
                writer.Close();
            }
        }

        public T Load<T>(string fileName)
        {
            string path = GetPath(fileName);
            
            // FileMode.Open throws when the file is missing; this is outside the try, so that
            // exception reaches the caller.
            FileStream stream = new FileStream(path, FileMode.Open);
            StreamReader reader = new StreamReader(stream);

            T data = default(T);
            
            try
            {
                data = JsonUtility.FromJson<T>(reader.ReadToEnd());
            }
            catch (ArgumentException e)
            {
                Debug.LogWarning($"[SaveSystem] Load failed. Error: {e.Message}");
            }
            finally
            {
                reader.Close();
            }

            // If parsing throws ArgumentException, the default of T is returned, which is null for
            // class types.
            return data;
        }

        public void Delete(string fileName)
        {
            if (!SaveExists(fileName))
            {
                Debug.LogError($"Save does not exists");
                return;
            }
            
            File.Delete(GetPath(fileName));
        }
        
        public bool SaveExists(string fileName)
        {
            return File.Exists(GetPath(fileName));
        }

        public void DeleteAll()
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(GetPath(string.Empty));
            
            // Only files with no extension are selected: a file named "player" is deleted, but
            // "player.json" is kept.
            var fileInfo = directoryInfo.GetFiles().Where(p => string.IsNullOrEmpty(p.Extension)).ToArray();

            foreach (var file in fileInfo)
            {
                try
                {
                    // Resetting attributes to Normal lets read-only files be deleted.
                    file.Attributes = FileAttributes.Normal;
                    File.Delete(file.FullName);
                }
                catch (System.Exception e)
                {
                    Debug.LogWarning($"[SaveSystem] Load failed. Error: {e.Message}");
                    // The loop stops at the first file that fails, and the later files are kept;
                    // the completion log still runs afterwards.
                    break;
                }
            }

            Debug.Log("All saves deleted!");
        }

        public string GetPath(string fileName)
        {
            // For example, "player" becomes persistentDataPath, then the separator, then "player".
            // An empty name gives the folder path with a trailing separator, which DeleteAll uses.
            return Application.persistentDataPath + Path.DirectorySeparatorChar + fileName;
        }
    }
}
