/*
 * Moves a content transform down by the session speed each frame and snaps it back to its starting
 * position once it passes below a reset height, giving an endless looping scroll.
 */
using static Game.Core.GameplayCore;
using UnityEngine;

namespace Game.Track
{
    public class MaterialTextureOffset : MonoBehaviour
    {
        [SerializeField]
        private Transform content;
        
        [SerializeField]
        private Vector3 resetPosition;
        
        [SerializeField]
        private Vector3 startingPosition;

        private void Awake()
        {
            content.position = startingPosition;
        }

        private void Update()
        {
            content.position -= new Vector3(0f, (Session.Speed * Time.deltaTime), 0f);
                
            // Only y is compared; with start y 10, reset y -10 and speed 5, the jump back comes
            // after about four seconds.
            if (content.position.y < resetPosition.y)
            {
                content.position = startingPosition;
            }
        }
    }
}
