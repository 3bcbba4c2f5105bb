/*
 * A position paired with an up direction, both stored exactly as passed to the constructor.
 */
using UnityEngine;

namespace Game.Shooting.Api.Gun
{
    public class PositioningData
    {
        public Vector3 position;
        public Vector3 upVector;
        
        public PositioningData(Vector3 position, Vector3 upVector)
        {
            this.position = position;
            this.upVector = upVector;
        }
    }
}
