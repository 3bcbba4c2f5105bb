/*
 * Declares a MonoBehaviour with no fields or behavior of its own.
 */
using UnityEngine;

namespace Game.Sprites.AI
{
    public class PlayerSimulation : MonoBehaviour
    {
    }
}
