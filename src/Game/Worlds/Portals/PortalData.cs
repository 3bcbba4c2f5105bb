using System;
using Game.Configs;
using UnityEngine;

namespace Game.Worlds.Portals
{
    /// <summary>
    /// One level set of a world: the portal that leads into it (unused for the first set) and its
    /// graphics.
    /// </summary>
    [Serializable]
    public class PortalData
    {
        public PortalConfig portal;
        public Sprite obstacleGraphic;
    }
}
