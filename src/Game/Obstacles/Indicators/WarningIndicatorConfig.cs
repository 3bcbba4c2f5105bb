/*
 * Asset that holds a warning marker's settings. Show and hide distances are measured as target y
 * minus marker y; there is also the marker's fixed y row and the tween duration used for both
 * scaling in and out.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Game.Obstacles.Indicators
{
    [CreateAssetMenu(fileName = "WarningIndicatorConfig", menuName = "Gameplay/Config/Warnings/WarningIndicatorConfig")]
    public class WarningIndicatorConfig : ScriptableObject
    {
        public float showDistance;
        public float hideDistance;
        public float yPosition;
        public float showTime = 0.5f;


    }
}
