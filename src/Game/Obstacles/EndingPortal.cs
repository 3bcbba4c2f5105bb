/*
 * Marks the end of a track with a portal. Its movement is PortalMovement, and IsOnPosition reports
 * that movement's arrival flag. The empty collision override means contacts with it trigger
 * nothing here.
 */
using System;
using Game.Agents;
using Game.Movement;
using Game.Movement.Implementation;
using Game.Obstacles.Indicators;
using Game.Obstacles.Commands;
using Game.Configs;
using Game.Utils.Commands;
using Game.Worlds.Portals;
using UnityEngine;


namespace Game.Obstacles
{
    public class EndingPortal : Agents.TrackObject
    {
        /// <summary>
        /// The cast relies on the Movement instance actually being a PortalMovement.
        /// </summary>
        public bool IsOnPosition => ((PortalMovement) Movement).IsOnTargetPosition;
        
        protected override Type GetMovementType()
        {
            return typeof(PortalMovement);
        }

        protected override void OnCollisionEnter2D(Collision2D other)
        {
        
        }

        
    }
}
