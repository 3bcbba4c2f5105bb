using UnityEngine;

namespace Game.Leveling.Config
{
    [CreateAssetMenu(fileName = "ExperienceConfig", menuName = "Gameplay/Config/Leveling/ExperienceConfig")]
    public class ExperienceConfig : ScriptableObject
    {
        /// <summary>
        /// Experience given per point of distance score at the end of a run.
        /// </summary>
        public float scoreToExperienceFactor;
    }
}
