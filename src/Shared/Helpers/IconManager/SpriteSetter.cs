/*
 * Shows a sprite looked up by id in a SpritesDatabase asset on the Image of the same object. Awake
 * applies the serialized id unless a sprite was already set in code, because every Set marks the
 * setter as manually assigned. An empty id clears the image and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shared.Helpers.IconManager
{
    [RequireComponent(typeof(Image))]
    public class SpriteSetter : MonoBehaviour
    {
        [SerializeField]
        private string id;
        [SerializeField]
        private SpritesDatabase database;
        private Image image;
        private bool manualSpriteAssigned;
        
        public Image Image
        {
            get
            {
                // Looked up lazily so that Set works even when it is called before Awake.
                if (image == null)
                {
                    image = GetComponent<Image>();
                }

                return image;
            }
        }

        private void Awake()
        {
            if(!manualSpriteAssigned)
                Set(id);
        }

        public void Set(string spriteID)
        {
            if (string.IsNullOrEmpty(spriteID))
            {
                Set((Sprite) null);
                return;
            }
            
            // An unknown id or a missing database leaves both the current sprite and the stored id
            // unchanged.
            if (database == null || !database.TryGetSprite(spriteID, out var sprite))
                return;

            id = spriteID;
            
            Set(sprite);
        }

        public void Set(Sprite sprite)
        {
            Image.sprite = sprite;
            // Disabling the Image when it is cleared stops it from drawing a blank rectangle.
            Image.enabled = sprite != null;

            manualSpriteAssigned = true;
        }
    }
}
