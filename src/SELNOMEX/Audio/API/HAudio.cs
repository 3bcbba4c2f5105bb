/*
 * Creates one HSound and one HMusic on first access, each wrapping its own service, and returns
 * those same instances afterward.
 */
using JetBrains.Annotations;

namespace SELNOMEX.Audio.API
{
    public static class HAudio
    {
        private static HSound sound;

        [PublicAPI]
        public static HSound Sound
            => sound ?? (sound = new HSound(new Implementation.SoundService()));

        private static HMusic music;

        [PublicAPI]
        public static HMusic Music
            => music ?? (music = new HMusic(new Implementation.MusicService()));
    }
}
