/*
 * Serializable movement settings. The movement class is chosen by a type reference limited to
 * MovementBase subclasses, and the private properties decide which fields the inspector shows.
 * Acceleration fields appear only for PhysicsMovement. Rotation fields are hidden for
 * SineMovement, and sine fields appear only for it.
 */
using Game.Movement.Implementation;
using Game.Utils;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using TypeReferences;
using UnityEngine;

namespace Game.Configs
{
    [System.Serializable]
    public class MovementData
    {
        [ClassExtends(typeof(MovementBase))]
        public ClassTypeReference movementType;
        
        public bool fastShow;
        public float startSpeed;
        [HideIf(nameof(HideAcceleration))] public bool accelerate;
        [ShowIf(nameof(ShowSine))] public float maxRotation;
        [ShowIf(nameof(ShowSine))] public float sineSpeed;
        [HideIf(nameof(HideAcceleration))] public float acceleration;
        [HideIf(nameof(HideAcceleration))] public float targetSpeed;
        [HideIf(nameof(HideAcceleration))] public float startWaitTime;

        [HideIf(nameof(HideRotation))] public bool rotate;
        /// <summary>
        /// An integer min/max range, shown with the other rotation fields.
        /// </summary>
        [HideIf(nameof(HideRotation))] public MinMaxRange.MinMaxInt startRotationRange;
        [HideIf(nameof(HideRotation))] public float rotationSpeed;

        [UsedImplicitly]
        private bool HideAcceleration => movementType.Type != typeof(PhysicsMovement);
        
        [UsedImplicitly]
        private bool HideRotation => movementType.Type == typeof(SineMovement);

        /// <summary>
        /// The inverse of HideRotation, so sine fields and rotation fields never show together.
        /// </summary>
        private bool ShowSine => movementType.Type == typeof(SineMovement);
    }
}
