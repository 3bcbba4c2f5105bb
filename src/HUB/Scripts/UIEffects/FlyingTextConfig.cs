/*
 * Asset with a single editable duration value, 1.5 seconds by default.
 */
using UnityEngine;

namespace HUB.Scripts.UIEffects
{
    [CreateAssetMenu(fileName = "FlyingTextConfig", menuName = "Hub/Config/UIEffects/FlyingTextConfig")]
    public class FlyingTextConfig : ScriptableObject
    {
        public float duration = 1.5f;
    }
}
