/*
 * An asset that maps icon ids to sprites; SpriteSetter queries it by id through TryGetSprite.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Shared.Helpers.IconManager
{
    [System.Serializable]
    public class SpritesData
    {
        public string iconId;
        public Sprite sprite;
    }
    
    [CreateAssetMenu(fileName = "SpritesDatabase", menuName = "Hub/Data/SpritesDatabase")]
    public class SpritesDatabase : ScriptableObject
    {
        [SerializeField]
        private List<SpritesData> iconsDatabase;

        public bool TryGetSprite(string id, out Sprite icon)
        {
            icon = null;
            
            if (iconsDatabase == null)
                return false;

            // A linear search, so with duplicate ids the first entry wins. A null list or an
            // unknown id returns false.
            var iconData = iconsDatabase.FirstOrDefault(p => p.iconId == id);
            
            if (iconData == null)
                return false;

            icon = iconData.sprite;
            // An entry that is found but has no sprite assigned counts as a miss.
            return icon != null;
        }
    }
}
