using JetBrains.Annotations;
using SELNOMEX.Save.Implementation;

namespace SELNOMEX.Save.API
{
    public static class HSave
    {
        /// <summary>
        /// Key-value store on this device.
        /// </summary>
        [PublicAPI]
        public static LocalSave Local { get; } = new LocalSave();
    }
}
