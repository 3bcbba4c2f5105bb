/*
 * Interface for taking a spawned object back out of play; ISpawner extends it.
 */
using UnityEngine;

namespace Game.ObjectManagement.Api
{
    public interface ICollector
    {
        void Despawn(GameObject objToCollect);
    }
}
