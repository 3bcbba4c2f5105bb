/*
 * Asset describing the track layout: a spawn point, plus a lane count and a single width shared by
 * every lane.
 */
using UnityEngine;

namespace Game.Track
{
    [CreateAssetMenu(fileName = "TrackConfig.asset", menuName = "Gameplay/Config/Track/TrackConfig")]
    public class TrackConfig : ScriptableObject
    {
        public Vector2 spawnPosition;
        
        public float laneWidth = 1f;

        public int numberOfLanes = 5;
    }
}
