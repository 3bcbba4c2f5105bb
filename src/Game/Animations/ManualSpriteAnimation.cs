/*
 * Shows one frame of an AnimationData on this object's SpriteRenderer, chosen by the public index.
 * Update applies any change to index, and SetIndex ignores values that are out of range.
 */
using UnityEngine;

namespace Game.Animations
{
    public class ManualSpriteAnimation : MonoBehaviour
    {
        public AnimationData animationData;
        public int index;

        private int currentIndex;

        private SpriteRenderer spriteRenderer;
        /// <summary>
        /// Looks up the renderer on first use and caches it.
        /// </summary>
        private SpriteRenderer SpriteRenderer =>
            spriteRenderer != null ? spriteRenderer : spriteRenderer = GetComponent<SpriteRenderer>();

        public void SetIndex(int index)
        {
            // An out-of-range index leaves the sprite and currentIndex unchanged, so Update
            // retries it every frame.
            if (index >= 0 && animationData.sprites.Count > index)
            {
                SpriteRenderer.sprite = animationData.sprites[index];
                currentIndex = index;
            }
        }

        public void Refresh()
        {
            SetIndex(index);
        }

        public void SetXScale(float newScale)
        {
            transform.localScale = new Vector3(newScale, 1f, 1f);
        }

        private void Update()
        {
            if (index != currentIndex)
            {
                SetIndex(index);
            }
        }
    }
}
