/*
 * Gives a public method that despawns this object through the gameplay spawner.
 */
using Game.Core;
using UnityEngine;

namespace Game.Animations
{
    public class DespawnAnimation : MonoBehaviour
    {
        public void Despawn()
        {
            GameplayCore.Spawner.Despawn(gameObject);
        }
    }
}
