/*
 * Base for objects on the track. Enabling one registers it with the object manager and marks it
 * alive; disabling it marks it dead, stops its coroutines and unregisters it. SetConfig stores the
 * config, attaches the movement the subclass picks and starts the sound coroutine. Die drops loot,
 * spawns the death effect, plays the destroy sound and despawns the object.
 */
using System;
using System.Collections;
using DG.Tweening;
using Game.Agents.Commands;
using Game.Configs;
using Game.Core;
using Game.Effects.Api;
using Game.Movement.Implementation;
using Game.Utils;
using Game.Utils.Commands;
using UnityEngine;

namespace Game.Agents
{
    public abstract class TrackObject : MonoBehaviour
    {
        /// <summary>
        /// Serialized team; a subclass can override TeamId so this value is ignored, as PlayerAgent
        /// does.
        /// </summary>
        [SerializeField] private Team teamId;

        protected TrackObjectConfig config;
        protected MovementBase Movement;
        private int laneId;

        protected abstract Type GetMovementType();
        protected abstract void OnCollisionEnter2D(Collision2D other);

        public virtual Team TeamId
        {
            get => teamId;
            set => teamId = value;
        }

        public int LaneId
        {
            get => laneId;
            // Every assignment, even of the same lane, calls OnLaneChangedHandler with the new
            // value.
            set
            {
                laneId = value;
                OnLaneChangedHandler(value);
            }
        }

        public virtual bool IsAlive { get; set; }

        public virtual void SetConfig(TrackObjectConfig cfg)
        {
            config = cfg;
            SetMovement();
            StartCoroutine(WaitToShow());
        }

        public virtual void TweenSpeed(float time, float maxSpeed)
        {
            Movement.TweenSpeed(time, maxSpeed);
        }

        /// <summary>
        /// Plays the off-screen sound 0.75 seconds after configuration. It then waits frame by
        /// frame until the object is at or below the camera's top screen edge, and plays the show
        /// sound if the object is still alive.
        /// </summary>
        private IEnumerator WaitToShow()
        {
            DOVirtual.DelayedCall(0.75f, PlayDelayedAudio);

            while (IsAlive && transform.position.y > GameplayCore.CameraController.TopScreenWorldPosition.y)
            {
                yield return null;
            }

            if (IsAlive)
            {
                global::Core.Application.App.Sound.PlaySound(config.showSound);
            }
        }
        
        private void PlayDelayedAudio()
        {
            // The delayed call is a tween, not part of the coroutine, so StopAllCoroutines does
            // not cancel it; this check keeps a dead object silent.
            if (IsAlive)
            {
                global::Core.Application.App.Sound.PlaySound(config.offScreenSound);
            }
        }

        protected virtual void OnEnable()
        {
            Register();
            IsAlive = true;
        }

        protected virtual void OnDisable()
        {
            IsAlive = false;
            StopAllCoroutines();
            Unregister();
        }

        protected virtual void Awake()
        {
        }

        public virtual void Kill()
        {
            Die();
        }

        protected virtual void Die()
        {
            DropLoot();
            SpawnDeathEffect();
            global::Core.Application.App.Sound.PlaySound(config.destroySound);
            
            GameplayCore.Spawner.Despawn(gameObject);
            IsAlive = false;
        }

        private void SpawnDeathEffect()
        {
            // None spawns nothing, and Custom spawns the config's own prefab through the spawner.
            // Any other type goes to the effects controller as a particle.
            if (config.destroyEffect == VisualEffectType.None) return;

            if (config.destroyEffect == VisualEffectType.Custom)
            {
                GameplayCore.Spawner.Spawn(config.customDestroyEffect, transform.position);
                return;
            }

            GameplayCore.EffectsController.SpawnParticle(
                config.destroyEffect,
                transform.position);
        }

        private void DropLoot()
        {
            CommandManager.Fire(new OnAgentDropLootCommand(config.lootTable, transform.position));
        }

        private void SetMovement()
        {
            var movementType = GetMovementType();

            // A null type from the subclass means no movement component is added or configured.
            if (movementType != null)
            {
                Movement = gameObject.GetOrAddComponent<MovementBase>(movementType);
                Movement.SetConfig(config.movementData);
            }
        }

        protected virtual void OnLaneChangedHandler(int laneId)
        {
        }

        private void Register()
        {
            // Registration is skipped when no object manager exists.
            GameplayCore.ObjectManager?.Register(this);
        }

        private void Unregister()
        {
            GameplayCore.ObjectManager?.Unregister(this);
        }
    }
}
