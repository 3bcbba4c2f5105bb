/*
 * Serialized settings for local save encryption, an on/off switch and a game-wide key, which code
 * reads only through getter properties.
 */
using SELNOMEX.Utils.Attributes;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace SELNOMEX.Save.Implementation
{
    [CreateAssetMenu(
        menuName = "SELNOMEX/Save/" + nameof(LocalSaveEncryptionConfig),
        fileName = nameof(LocalSaveEncryptionConfig) + ".asset")]
    public class LocalSaveEncryptionConfig : AbstractConfig
    {
        /// <summary>
        /// New assets start with encryption switched on.
        /// </summary>
        [SerializeField] private bool isEnabled = true;

        [ReadOnly]
        [SerializeField] private string gameGlobalKey;

        public bool IsEnabled => isEnabled;
        public string GameGlobalKey => gameGlobalKey;
    }
}
