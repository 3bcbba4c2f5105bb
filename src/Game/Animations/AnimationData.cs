/*
 * Asset describing a sprite animation: an id, frame sprites, a loop count, a frame rate and a
 * speed curve that defaults to a constant 1 over 0 to 1. An inspector button sorts the sprites by
 * name. Because reverseSort starts false, the first press sorts ascending, and each later press
 * flips the direction.
 */
using System.Collections.Generic;
using System.Linq;
using SELNOMEX.Utils.Configs.API;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Game.Animations
{
    [CreateAssetMenu(fileName = "animation_data", menuName = "Animations/New Animation")]
    public class AnimationData : AbstractConfig
    {
        public string id;
        public List<Sprite> sprites = new List<Sprite>();
        public int loops;
        public float FPS;
        public AnimationCurve speedScale = AnimationCurve.Constant(0f, 1f, 1f);

        private bool reverseSort;

        [Button("Sort", ButtonStyle.Box)]
        private void Sort()
        {
            if (reverseSort)
            {
                sprites = sprites.OrderByDescending(x => x.name).ToList();
            }
            else
            {
                sprites = sprites.OrderBy(x => x.name).ToList();
            }

            reverseSort = !reverseSort;
        }
    }
}
