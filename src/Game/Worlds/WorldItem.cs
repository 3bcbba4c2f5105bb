using System;
using System.Collections.Generic;
using FenteRa.Leveling.Api;
using FenteRa.Upgrades.Api;
using Game.Configs;
using Game.Worlds.Portals;
using UnityEngine;

namespace Game.Worlds
{
    /// <summary>
    /// One world: the score that brings its boss, its level sets and the rewards for finishing it.
    /// </summary>
    [Serializable]
    public class WorldItem : Item
    {
        public string WorldName;
        public Sprite WorldIcon;
        public int FinishPoints;
        public BossConfig Boss;
        public PortalsConfig Portals;
        public List<LevelingRewardData> Rewards = new List<LevelingRewardData>();
    }
}
