/*
 * Scales this object uniformly as the watched transform rises or falls from the height it had at
 * Awake.
 */
using UnityEngine;

namespace Game.Effects.PlayerEffects
{
    public class ShadowEffect : MonoBehaviour
    {
        [SerializeField] private Transform transformToCheck;
        [SerializeField] private float maxDifference = 0.1f;
        [SerializeField] private float deltaToValueChangeFactor = -0.2f;
        
        private Vector3 startingScale;

        private float delta;
        private float height;

        private void Awake()
        {
            startingScale = transform.localScale;
            height = transformToCheck.position.y;
        }

        private void Update()
        {
            delta = transformToCheck.position.y - height;

            ChangePropertyBasedOnPosDelta(delta);
        }

        private void ChangePropertyBasedOnPosDelta(float posDelta)
        {
            // The offset is clamped to plus or minus maxDifference: a rise of 1 with factor -0.2
            // gives -0.2, which is clamped to -0.1 and shrinks each axis by 0.1.
            transform.localScale =
                startingScale +
                Vector3.one * Mathf.Clamp(posDelta * deltaToValueChangeFactor, -maxDifference, maxDifference);
        }
    }
}
