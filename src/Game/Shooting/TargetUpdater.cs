/*
 * Rotates the object every frame so that its up axis points at the target.
 */
using UnityEngine;

namespace Game.Shooting
{
    public class TargetUpdater : MonoBehaviour
    {
        public Transform target;

        private void Update()
        {
            transform.up = (target.position - transform.position).normalized;
        }
    }
}
