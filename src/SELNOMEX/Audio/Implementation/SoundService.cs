/*
 * Plays one-shot clips through a growing pool of AudioSources made by AudioSourceFactory. An idle
 * source is reused before a new one is made. The shared volume and mute state are applied to
 * pooled sources and to every new play.
 */
using System.Linq;
using UnityEngine;

namespace SELNOMEX.Audio.Implementation
{
    public class SoundService : API.IAudioService
    {
        private const string SOURCE_NAME = "Sound";
        private readonly string logPrefix;
        public bool IsMuted { get; private set; }

        public float TotalVolume
        {
            get => totalVolume;
            set
            {
                // Out-of-range values are clamped and a warning is logged; for example, 1.5
                // becomes 1.
                totalVolume = Mathf.Clamp01(value);
                if (!Mathf.Approximately(totalVolume, value))
                    Debug.LogWarning(
                        $"[{logPrefix}] Attempt to set {nameof(TotalVolume)}={value}, clamped to [0, 1]");
                // Only playing sources are updated here. Idle ones receive the volume when
                // GetAudioSource hands them out again.
                UpdateVolume();
            }
        }

        private readonly System.Collections.Generic.List<AudioSource> sources = new System.Collections.Generic.List<AudioSource>();
        private float totalVolume = 1f;


        public SoundService() => logPrefix = GetType().Name;

        public AudioSource Play(AudioClip clip, float volume = 1f)
        {
            var source = GetAudioSource();
            // The per-play volume is PlayOneShot's scale on top of source.volume. With TotalVolume
            // 0.5 and volume 0.8, the source is set to 0.5 and the clip plays at scale 0.8.
            var cappedVolume = Mathf.Clamp01(volume);
            source.mute = IsMuted;
            source.PlayOneShot(clip, cappedVolume);
            if (!Mathf.Approximately(cappedVolume, volume))
                Debug.LogWarning($"[{logPrefix}] Attempt to Play with {nameof(volume)}={volume}, clamped to [0, 1]");
            return source;
        }

        private void UpdateVolume()
        {
            foreach (AudioSource source in sources)
                if (source.isPlaying)
                    source.volume = TotalVolume;
        }

        public void SetMute(bool state)
        {
            // The stored state is also applied to sources handed out later by Play.
            IsMuted = state;
            foreach (AudioSource source in sources)
                source.mute = state;
        }

        public void Stop()
        {
            foreach (AudioSource source in sources)
                if (source.isPlaying)
                    source.Stop();
        }

        /// <summary>
        /// Returns the first source that is not playing, or creates one and adds it to the pool.
        /// The pool grows with overlapping sounds, and nothing here removes sources. Volume and
        /// pitch are reset on each handout.
        /// </summary>
        private AudioSource GetAudioSource()
        {
            AudioSource source = null;

            if (sources.Count > 0)
                source = sources.FirstOrDefault(x => !x.isPlaying);

            if (source == null)
            {
                source = AudioSourceFactory.Instance.CreateAudioSourceObject(SOURCE_NAME);
                sources.Add(source);
            }

            source.volume = TotalVolume;
            source.pitch = 1f;
            return source;
        }
    }
}
