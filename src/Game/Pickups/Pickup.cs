/*
 * A track object moved by physics that grants a resource when Use is called. Use fires the one
 * command that matches the config's resource type, passing its amount or boost type, and then
 * removes the pickup through Die. Its own collision handler is empty, so the effect only happens
 * through a call to Use.
 */
using System;
using DG.Tweening;
using Game.Core;
using Game.Pickups.Commands;
using Game.Configs;
using Game.Movement;
using Game.Movement.Implementation;
using Game.Utils.Commands;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

namespace Game.Pickups
{
    public class Pickup : Agents.TrackObject
    {
        /// <summary>
        /// "as" yields null when the config is not a PickupConfig, and Use would then throw before
        /// firing anything.
        /// </summary>
        private Configs.PickupConfig Config => config as PickupConfig;
        private Movement.Implementation.MovementBase movement;
        
        /// <summary>
        /// Apply pickup's action when contacts with player
        /// </summary>
        public void Use()
        {
            // Each resource type maps to exactly one command. Health, experience and both
            // currencies receive resourceAmount, Boost receives boostType, and Companion takes no
            // data.
            switch (Config.pickupResourceType)
            {
                case PickupResourceType.Health:
                    CommandManager.Fire(new HealthPickupCommand(Config.resourceAmount));
                    break;
                case PickupResourceType.Experience:
                    CommandManager.Fire(new ExperiencePickupCommand(Config.resourceAmount));
                    break;
                case PickupResourceType.HardCurrency:
                    CommandManager.Fire(new HardCurrencyPickupCommand(Config.resourceAmount));
                    break;
                case PickupResourceType.SoftCurrency:
                    CommandManager.Fire(new SoftCurrencyPickupCommand(Config.resourceAmount));
                    break;
                case PickupResourceType.Boost:
                    CommandManager.Fire(new BoostPickupCommand(Config.boostType));
                    break;
                case PickupResourceType.Companion:
                    CommandManager.Fire(new CompanionPickupCommand());
                    break;
                default:
                    // An unlisted resource type throws here, before Die, so the pickup stays in
                    // play.
                    throw new ArgumentOutOfRangeException();
            }
        
            // Die runs only after the matching command has been fired.
            Die();
        }

        protected override System.Type GetMovementType()
        {
            return typeof(PhysicsMovement);
        }

        protected override void OnCollisionEnter2D(Collision2D other)
        {
            
        }
    }
}
