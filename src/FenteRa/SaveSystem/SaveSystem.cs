namespace FenteRa.SaveSystem
{
    using UnityEngine;

    public static class SaveSystem
    {
#if FENTERA_OLD_SAVE
        private static readonly ISave implementation = new PrefSaveOld();
#else
        private static readonly ISave implementation = new PrefSave();
#endif

        public static void Save<T>(T obj, string fileName)
        {
            implementation.Save(obj, fileName);
        }

        public static T Load<T>(string fileName)
        {
            return implementation.Load<T>(fileName);
        }
        
        public static void Delete(string fileName)
        {
            implementation.Delete(fileName);
        }

        public static bool Exists(string fileName)
        {
            return implementation.SaveExists(fileName);
        }

        public static void DeleteAll()
        {   
            implementation.DeleteAll();
        }
    }
}
