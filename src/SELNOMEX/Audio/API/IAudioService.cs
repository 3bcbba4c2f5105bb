/*
 * Contract for playing clips under a total volume and a mute state; Play returns an AudioSource.
 */
using UnityEngine;

namespace SELNOMEX.Audio.API
{
    public interface IAudioService
    {
        float TotalVolume { get; set; }
        bool IsMuted { get; }
        AudioSource Play(AudioClip clip, float volume = 1f);
        void SetMute(bool state);
        void Stop();
    }
}
