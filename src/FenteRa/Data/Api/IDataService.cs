namespace FenteRa.Data.Api
{
    /// <summary>
    /// Keyed storage of serializable objects; GetData returns default when nothing is saved.
    /// </summary>
    public interface IDataService
    {
        T GetData<T>(string path);
        void SaveData<T>(T data, string path);
    }
}
