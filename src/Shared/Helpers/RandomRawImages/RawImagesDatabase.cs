/*
 * An asset holding a list of textures, each paired with a position and a size stored as 2D
 * vectors.
 */
using UnityEngine;

namespace Shared.Helpers.RandomRawImages
{
    [CreateAssetMenu(fileName = "RawImagesDatabase", menuName = "Hub/Data/RawImagesDatabase")]
    public class RawImagesDatabase : ScriptableObject
    {
        public RawImageData[] images;
    }
    [System.Serializable]
    public class RawImageData
    {
        public Texture2D texture;
        public Vector2 positioning;
        public Vector2 size;
    }
}
