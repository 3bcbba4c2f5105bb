namespace FenteRa.SaveSystem
{
    internal interface ISave
    {
        /// <summary>
        /// A save is addressed by fileName alone; Load gets the type from T.
        /// </summary>
        void Save<T>(T obj, string fileName);
        T Load<T>(string fileName);
        void Delete(string fileName);
        bool SaveExists(string fileName);
        void DeleteAll();
    }
}
