/*
 * Serializable records for a level's experience threshold and for a reward granted at a level with
 * a count.
 */
using System;
using UnityEngine;

namespace FenteRa.Leveling.Api
{
    [Serializable]
    public class LevelingData
    {
        public int level;
        public float experience;
    }
    
    [Serializable]
    public class LevelingRewardData
    {
        public int level;
        public LevelUpReward reward;
        public int count;
        
        public void Claim()
        {
            // A missing reward makes Claim do nothing.
            reward?.Claim(count);
        }
        
        public Sprite GetIcon() => reward.icon;
    }
}
