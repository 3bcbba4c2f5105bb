/*
 * Asset base class whose subclasses decide which transform gets returned as a target.
 */
using UnityEngine;

namespace Game.Shooting.Config
{
    public abstract class TargetProvider : ScriptableObject
    {
        public abstract Transform GetTarget();
    }
}
