/*
 * Settings for slowed time: a time factor and a transition duration.
 */
using UnityEngine;

namespace Game.SlowTime.Config
{
    [CreateAssetMenu(fileName = "SlowTimeConfig", menuName = "Gameplay/Config/SlowTime/SlowTimeConfig")]
    public class SlowTimeConfig : ScriptableObject
    {
        public float slowTimeFactor = 0.6f;
        
        [Header("Animation")]
        public float transitionDuration = 0.3f;
    }
}
