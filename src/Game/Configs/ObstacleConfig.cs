/*
 * Track object config for obstacles, adding whether the obstacle explodes and its list of warning
 * indicators.
 */
using System.Collections.Generic;
using Game.Obstacles.Indicators;
using UnityEngine;

namespace Game.Configs
{
    [CreateAssetMenu(fileName = "ObstacleConfig", menuName = "Gameplay/Config/Agents/ObstacleConfig")]
    public class ObstacleConfig : TrackObjectConfig
    {
        public bool shouldExplode;
        
        public List<WarningIndicator> warningIndicators;
    }
}
