/*
 * Level table for player progression: an experience threshold for each level, optional rewards per
 * level, and an editor button that fills the thresholds from a formula. A level missing from the
 * table gets a threshold interpolated from its nearest listed neighbours. The queries only read
 * the lists; Generate is the one method that rewrites them.
 */
using System.Collections.Generic;
using System.Linq;
using FenteRa.Leveling.Api;
using SELNOMEX.Utils.Configs.API;
using Sirenix.OdinInspector;
using UnityEngine;

namespace FenteRa.Leveling.Implementation.Configs
{
    [CreateAssetMenu(fileName = "PlayerLevelingConfig", menuName = "Meta/Config/Player/PlayerLevelingConfig")]
    public class PlayerLevelingConfig : AbstractConfig
    {
        [SerializeField] private List<LevelingData> experienceLevels;
        [SerializeField] private List<LevelingRewardData> rewards;
        [SerializeField] private float level2Exp;
        [SerializeField] private int levelToChangeAdditiveToMultiply;
        [SerializeField] private float multiplyFactor;
        [SerializeField] private float additiveFactor;
        [SerializeField] private float rounding;

        public bool TryGetRewardForLevelUp(int level, out LevelingRewardData reward)
        {
            // With a null or empty reward list, the out value is a fresh empty reward; otherwise
            // it is null when no entry matches the level.
            reward = new LevelingRewardData();
            if (rewards == null || !rewards.Any())
            { return false; }

            // If several entries share a level, the first one in list order wins.
            reward = rewards.FirstOrDefault(p => p.level == level);
            
            return reward != null;
        }
        
        public LevelingRewardData[] GetLevelingRewards(int min,int max)
        {
            // Both bounds are inclusive, and the entries keep their list order.
            return rewards.Where(p => p.level >= min && p.level <= max).ToArray();
        }
        
        public float GetExperienceForLevel(int level)
        {
            // SingleOrDefault throws if two entries share a level; a level with no entry falls
            // back to interpolation.
            var levelData = experienceLevels.SingleOrDefault(p => p.level == level);
            if (levelData == null)
            {
                return GetExperienceLerped(level);
            }
            return levelData.experience;
        }

        public float GetMaxExperience()
        {
            // This is the largest threshold, not necessarily the last entry's; Max throws on an
            // empty table.
            return experienceLevels.Max(p => p.experience);
        }

        public int GetMaxLevel()
        {
            return experienceLevels.Max(p => p.level);
        }
        
        private float GetExperienceLerped(int level)
        {
            // The nearest listed levels below and above.
            var below = experienceLevels.Where(p => p.level <= level).OrderBy(p => p.level).LastOrDefault();
            var above = experienceLevels.Where(p => p.level >= level).OrderBy(p => p.level).FirstOrDefault();
            float minExp = below?.experience ?? 0f;
            float maxExp = above?.experience ?? minExp;
            // The blend factor is the level's position between them: with levels 2 (100) and 4
            // (400), level 3 gives 250. Below the first listed level the result is 0; past the
            // last, that level's experience.
            return below == null || above == null ? minExp : Mathf.Lerp(minExp, maxExp, (float)(level - below.level) / (above.level - below.level));
        }

        [Button("Generate", ButtonStyle.Box)]
        private void Generate()
        {
            // Odin editor button: it renumbers the entries 1..n in list order and overwrites every
            // threshold. The running value starts at level2Exp, so level 2 gets level2Exp plus 2
            // times additiveFactor, not level2Exp itself.
            float previous = level2Exp;
            
            int i = 1;
            foreach (var data in experienceLevels)
            {
                data.level = i;

                if(data.level == 1) 
                {
                    data.experience = 0f;
                }
                else if (data.level != 1 && data.level > levelToChangeAdditiveToMultiply)
                {
                    // Multiplied thresholds are rounded down to a multiple of rounding, while the
                    // running value keeps its fraction.
                    data.experience = previous - previous % rounding;
                    previous *= multiplyFactor;
                   
                }
                else if (data.level != 1 && data.level <= levelToChangeAdditiveToMultiply)
                {
                    // With level2Exp 100, additiveFactor 10, switch level 3, multiplyFactor 1.5
                    // and rounding 10: level 2 gets 120 and level 3 gets 150, then the running
                    // value becomes 225, so level 4 gets 220 and level 5 gets 330 (337.5 rounded
                    // down).
                    data.experience = previous + i * additiveFactor;
                    previous += i * additiveFactor;

                    if (data.level == levelToChangeAdditiveToMultiply)
                    {
                        // Scaling once at the switch level makes the first multiplied level start
                        // from the scaled total rather than repeat the last additive value.
                        previous *= multiplyFactor;
                    }
                }
                i++;
            }
        }
    }
}
