/*
 * Implements IDataService by passing each path straight through to SaveSystem for loading, saving
 * and deleting.
 */
using FenteRa.Data.Api;

namespace FenteRa.Data.Implementation
{
    public class FileService : IDataService
    {
        public T GetData<T>(string path)
        {
            // A missing path yields default(T), which is null for reference types, without
            // attempting a load.
            if (SaveSystem.SaveSystem.Exists(path) == false)
                return default;

            var data = SaveSystem.SaveSystem.Load<T>(path);
            
            if(data == null)
                return default;
            
            return data;
        }
        
        public void SaveData<T>(T data, string path)
        {
            SaveSystem.SaveSystem.Save(data, path);
        }
        
        public void Delete(string path)
        {
            SaveSystem.SaveSystem.Delete(path);
        }
    }
}
