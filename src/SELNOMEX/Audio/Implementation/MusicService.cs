/*
 * Plays one looping music clip through a single AudioSource that the shared factory creates lazily
 * on first use. Each call to Play reuses that source and replaces its clip. The effective volume
 * is the per-play volume times a global TotalVolume, and it is recomputed whenever either changes.
 * Mute state is kept separately, so it survives later Play calls.
 */
using SELNOMEX.Audio.API;
using SELNOMEX.Utils;
using UnityEngine;

namespace SELNOMEX.Audio.Implementation
{
    public class MusicService : IAudioService
    {
        private const string SOURCE_NAME = "Music";

        private readonly string logPrefix;

        private float targetVolume;
        /// <summary>
        /// Starts at 1, so the effective volume equals the per-play volume until TotalVolume is
        /// set.
        /// </summary>
        private float totalVolume = 1;
        private AudioSource source;

        public MusicService()
        {
            logPrefix = GetType().Name;
        }

        public AudioSource Play(AudioClip clip, float volume = 1)
        {
            targetVolume = Mathf.Clamp01(volume);
            
            Source.clip = clip;
            Source.loop = true;
            
            UpdateVolume();
            
            Source.mute = IsMuted;
            Source.Play();

            // The clamped value is compared with the request, so volume 1.5 plays at 1 and logs a
            // warning.
            if (!Mathf.Approximately(targetVolume, volume))
            {
                Debug.LogWarning($"[{logPrefix}] Attempt to Play with volume={volume}, clamped to [0, 1]");
            }

            // The backing field can be returned directly because the Source getter above has
            // already ensured it exists.
            return source;
        }

        private AudioSource Source
        {
            get
            {
                // Unity's overloaded null check is also true for a destroyed source, so a
                // destroyed source gets re-created here.
                if (source == null)
                {
                    source = HSingleton<AudioSourceFactory>.Instance.CreateAudioSourceObject(SOURCE_NAME);
                }

                return source;
            }
        }
        
        public float TotalVolume
        {
            get => totalVolume;
            set
            {
                totalVolume = Mathf.Clamp01(value);
                if (!Mathf.Approximately(totalVolume, value))
                {
                    Debug.LogWarning($"[{logPrefix}] Attempt to set TotalVolume={value}, clamped to [0, 1]");
                }

                UpdateVolume();
            }
        }

        private void UpdateVolume()
        {
            // For example, a per-play volume of 0.5 with a TotalVolume of 0.8 sets the source
            // volume to 0.4.
            Source.volume = targetVolume * TotalVolume;
        }

        public bool IsMuted { get; private set; }

        public void SetMute(bool state)
        {
            // IsMuted is stored so that the next Play call reapplies it to the source.
            IsMuted = state;
            Source.mute = state;
        }

        public void Stop()
        {
            Source.Stop();
        }
    }
}
