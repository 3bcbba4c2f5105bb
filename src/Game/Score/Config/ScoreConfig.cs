/*
 * Asset holding the factor that ScoreManager multiplies travelled distance by when it computes
 * distance points.
 */
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace Game.Score.Config
{
    [CreateAssetMenu(fileName = "ScoreConfig", menuName = "Gameplay/Config/Score/ScoreConfig")]
    public class ScoreConfig : AbstractConfig
    {
        public float distanceToPointsFactor = 1;
    }
}
