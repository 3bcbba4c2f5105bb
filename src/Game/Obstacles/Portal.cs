/*
 * A stationary track object: it uses StaticMovement and ignores collisions through an empty
 * override. Everything else comes unchanged from TrackObject.
 */
using System;
using DG.Tweening;
using Game.Agents;
using Game.Configs;
using Game.Movement;
using Game.Movement.Implementation;
using Game.Worlds.Portals;
using UnityEngine;

namespace Game.Obstacles
{
    public class Portal : Agents.TrackObject
    {
        protected override Type GetMovementType()
        {
            return typeof(StaticMovement);
        }

        protected override void OnCollisionEnter2D(Collision2D other)
        {
            
        }

        
    }
}
