/*
 * Asset for the leveling circle: levels per page (10), plus the radii in UI units for reward icons
 * (200) and level labels (150).
 */
using UnityEngine;

namespace HUB.Scripts.Widgets.LevelingCircle
{
    [CreateAssetMenu(fileName = "LevelingCircleConfig", menuName = "Hub/Config/Leveling/LevelingCircleConfig")]
    public class LevelingCircleConfig : ScriptableObject
    {
        public int levelsToShow = 10;
        public float rewardsRadius = 200f;
        public float rewardLevelRadius = 150f;
    }
}
