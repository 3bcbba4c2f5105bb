using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Game.Animations;
using Game.Core;
using Game.Effects.Api;
using UnityEngine;

namespace Game.Effects
{
    /// <summary>
    /// Places pooled one-off effects in the world: particles, sprite animations and floating
    /// texts, and runs the death slow motion.
    /// </summary>
    public class EffectsController : MonoBehaviour
    {
        [System.Serializable]
        public class ParticleEffect
        {
            public VisualEffectType type;
            public GameObject prefab;
        }

        [SerializeField] private List<ParticleEffect> particleEffects = new List<ParticleEffect>();
        [SerializeField] private float particleLifetime = 2f;
        /// <summary>
        /// A prefab with a SpriteRenderer and a ManualSpriteAnimation.
        /// </summary>
        [SerializeField] private GameObject spriteAnimationPrefab;
        [SerializeField] private GameObject floatingTextPrefab;
        [SerializeField] private TextInfoController textInfos;

        public TextInfoController TextInfos => textInfos;

        /// <summary>
        /// The text returns itself to the pool at the end of its animation.
        /// </summary>
        public void SpawnFloatingTextEffect(string text, Vector3 position)
        {
            GameplayCore.Spawner.Spawn<FloatingText>(floatingTextPrefab, position).Set(text);
        }

        /// <summary>
        /// Types without a particle prefab show nothing.
        /// </summary>
        public void SpawnParticle(VisualEffectType type, Vector3 position)
        {
            var effect = particleEffects.FirstOrDefault(x => x.type == type);
            if (effect == null) return;

            var particles = GameplayCore.Spawner.Spawn<ParticleSystem>(effect.prefab, position);
            particles.Play(true);
            DOVirtual.DelayedCall(particleLifetime, () => GameplayCore.Spawner?.Despawn(particles.gameObject), false);
        }

        /// <summary>
        /// Plays the frames at the animation's FPS, loops times (at least once), then despawns.
        /// </summary>
        public void SpawnSpriteAnimationEffect(AnimationData animation, Vector3 position)
        {
            var player = GameplayCore.Spawner.Spawn<ManualSpriteAnimation>(spriteAnimationPrefab, position);
            player.animationData = animation;
            player.index = 0;
            player.Refresh();

            var lastFrame = animation.sprites.Count - 1;
            DOTween.To(() => player.index, x => player.index = x, lastFrame, animation.sprites.Count / animation.FPS)
                .SetEase(Ease.Linear)
                .SetLoops(Mathf.Max(1, animation.loops))
                .OnComplete(() => GameplayCore.Spawner?.Despawn(player.gameObject));
        }

        /// <summary>
        /// Slows time to timeScale over fadeTime, holds it for duration (both in real time), then
        /// brings time back to normal.
        /// </summary>
        public void EnableDeathSlowmoEffect(float timeScale, float fadeTime, float duration)
        {
            GameplayCore.TimeController.SetTimeScale(timeScale, fadeTime);
            DOVirtual.DelayedCall(fadeTime + duration, () => GameplayCore.TimeController?.TweenTimeScale(false));
        }
    }
}
