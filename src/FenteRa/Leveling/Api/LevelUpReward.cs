/*
 * Base asset for level-up rewards; each subclass defines what claiming a given count grants.
 */
using System;
using UnityEngine;

namespace FenteRa.Leveling.Api
{
    [Serializable]
    public abstract class LevelUpReward : ScriptableObject
    {
        public Sprite icon;
        
        public abstract void Claim(int count);
    }
}
