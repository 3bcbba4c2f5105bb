/*
 * Asset with two tunables: a delta factor of 10 and a return time of 2 by default.
 */
using UnityEngine;

namespace HUB.Scripts.UIEffects
{
    [CreateAssetMenu(fileName = "OnTapMoverConfig", menuName = "Hub/Config/UIEffects/OnTapMoverConfig")]
    public class OnTapMoverConfig : ScriptableObject
    {
        public float deltaFactor = 10f;
        public float returnTime = 2f;
    }
}
