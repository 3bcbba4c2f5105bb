/*
 * Public sound-effect facade that forwards every member to the IAudioService it is given; HAudio
 * supplies a SoundService.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace SELNOMEX.Audio.API
{
    public class HSound
    {
        private readonly IAudioService service;

        [PublicAPI]
        public float TotalVolume
        {
            get => service.TotalVolume;
            set => service.TotalVolume = value;
        }

        [PublicAPI]
        public bool IsMuted => service.IsMuted;

        public HSound(IAudioService service) => this.service = service;

        [PublicAPI]
        public AudioSource Play(AudioClip clip, float volume = 1f) =>
            service.Play(clip, volume);

        [PublicAPI]
        public void SetMute(bool state) => service.SetMute(state);

        [PublicAPI]
        public void Stop() => service.Stop();
    }
}
