/*
 * Creates named child GameObjects that carry an AudioSource, all parented under one object renamed
 * to "HAudio" on Awake. Grouping them this way keeps them together in the scene hierarchy.
 */
using SELNOMEX.Utils;
using UnityEngine;

namespace SELNOMEX.Audio.Implementation
{
    public class AudioSourceFactory : HSingleton<AudioSourceFactory>
    {
        private const string PARENT_GO_NAME = "HAudio";
        
        private void Awake()
        {
            name = PARENT_GO_NAME;
        }

        public AudioSource CreateAudioSourceObject(string targetName)
        {
            var target = new GameObject(targetName);
            // Parenting to the factory's transform means that destroying the factory object also
            // destroys every source created here.
            target.transform.SetParent(transform);

            return target.AddComponent<AudioSource>();
        }
    }
}
