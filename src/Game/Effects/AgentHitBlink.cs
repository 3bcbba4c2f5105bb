/*
 * Flashes the agent's sprites toward blinkColor on each hit and stops the flash on death, reusing
 * one tween per renderer. The handlers are attached to the agent's health events in OnEnable and
 * detached in OnDisable. Awake must size the tween array to match renderersToBlink before any hit
 * arrives.
 */
using DG.Tweening;
using Game.Agents;
using UnityEngine;
using DG.Tweening.Core.Enums;

namespace Game.Effects
{
    [RequireComponent(typeof(Agent))]
    public class AgentHitBlink : MonoBehaviour
    {
        [SerializeField] private Color blinkColor = Color.yellow;
        [SerializeField] private float blinkDuration = .05f;
        [SerializeField] private SpriteRenderer[] renderersToBlink;

        private Agent agent;
        /// <summary>
        /// Looks up the Agent component on first use and caches it; RequireComponent ensures one is
        /// present.
        /// </summary>
        private Agent Agent
        {
            get
            {
                if (agent != null) return agent;
                return agent = GetComponent<Agent>();
            }
        }

        /// <summary>
        /// Holds one tween per entry in renderersToBlink at the same index; a null slot means no
        /// tween has been built yet.
        /// </summary>
        private Tweener[] blinkSeq;

        private void Awake()
        {
            blinkSeq = new Tweener[renderersToBlink.Length];
        }

        private void OnEnable()
        {
            Agent.Health.OnHit += Blink;
            Agent.Health.OnDeath += KillBlink;
        }

        private void Blink()
        {
            for (var i = 0; i < renderersToBlink.Length; i++)
            {
                if (blinkSeq[i] != null)
                {
                    blinkSeq[i].Restart();
                }
                else
                {
                    // Ease.Flash with two flashes goes to the colour and back within
                    // blinkDuration, so the sprite ends on its starting colour. Auto-kill is off
                    // so the same tween can be restarted on later hits.
                    blinkSeq[i] = renderersToBlink[i].DOColor(blinkColor, blinkDuration)
                        .SetEase(Ease.Flash, 2f, 0f)
                        .SetAutoKill(false);
                }
            }
        }

        private void KillBlink()
        {
            for (var i = 0; i < blinkSeq.Length; i++)
            {
                // Kill(true) completes the tween before killing it. The slot is cleared so the
                // first hit after the agent is reused builds a new tween.
                blinkSeq[i]?.Kill(true);
                blinkSeq[i] = null;
            }
        }

        private void OnDisable()
        {
            Agent.Health.OnHit -= Blink;
            Agent.Health.OnDeath -= KillBlink;
        }
    }
}
