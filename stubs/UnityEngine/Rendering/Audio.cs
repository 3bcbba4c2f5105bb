// Stands in for UnityEngine.AudioClip and AudioSource: keep their settings and playing state; no sound is made.
namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        /// <summary>Clip length in seconds; 0 when unknown.</summary>
        public float length;
    }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public float pitch = 1f;

        private bool playing;
        private float playEnd = float.PositiveInfinity;
        private float oneShotEnd;

        /// <summary>True after Play until Stop (a non-looping clip of known length also ends by itself), or while a one-shot lasts.</summary>
        public bool isPlaying =>
            playing && (loop || Time.unscaledTime < playEnd) || Time.unscaledTime < oneShotEnd;

        public void Play()
        {
            playing = true;
            playEnd = clip != null && clip.length > 0f ? Time.unscaledTime + clip.length / Mathf.Abs(pitch) : float.PositiveInfinity;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            oneShotEnd = Mathf.Max(oneShotEnd, Time.unscaledTime + clip.length / Mathf.Abs(pitch));
        }

        public void Stop()
        {
            playing = false;
            oneShotEnd = 0f;
        }
    }
}
