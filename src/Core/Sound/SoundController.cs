using System;
using System.Collections.Generic;
using SELNOMEX.Audio.API;
using UnityEngine;

namespace Core.Sound
{
    /// <summary>
    /// Child of App that maps each SoundType to its clip and plays it through HAudio.
    /// </summary>
    public class SoundController : MonoBehaviour
    {
        [SerializeField] private List<SoundClip> sounds = new List<SoundClip>();
        [SerializeField] private AudioClip summaryMusic;

        public void PlaySound(SoundType type)
        {
            // A type without a clip (None included) plays nothing.
            var sound = sounds.Find(s => s.type == type);
            if (sound != null && sound.clip != null)
            {
                HAudio.Sound.Play(sound.clip, sound.volume);
            }
        }

        public void PlaySummaryMusic()
        {
            HAudio.Music.Play(summaryMusic);
        }

        [Serializable]
        public class SoundClip
        {
            public SoundType type;
            public AudioClip clip;
            public float volume = 1f;
        }
    }
}
