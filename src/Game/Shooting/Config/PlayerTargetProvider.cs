/*
 * Target provider that returns the player agent's transform, or null when either the object
 * manager or the player agent is null.
 */
using Game.Core;
using UnityEngine;

namespace Game.Shooting.Config
{
    [CreateAssetMenu(fileName = "PlayerTargetProvider", menuName = "Gameplay/Config/TargetProviders/PlayerTargetProvider")]
    public class PlayerTargetProvider : TargetProvider
    {
        public override Transform GetTarget() => GameplayCore.ObjectManager?.PlayerAgent?.transform;
    }
}
