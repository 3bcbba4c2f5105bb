/*
 * Marks a gun mount by its type, holding the transform guns are placed at and the muzzle positions
 * used for flash effects.
 */
using UnityEngine;

namespace Game.Environment.GunManagement
{
    public class GunPoint : MonoBehaviour
    {
        [SerializeField] private GunPointType type;
        [SerializeField] private Transform origin;
        [SerializeField] private Transform[] muzzleOrigins;

        public GunPointType Type => type;
        public Transform Origin => origin;
        public Transform[] MuzzleOrigins => muzzleOrigins;
    }
}
