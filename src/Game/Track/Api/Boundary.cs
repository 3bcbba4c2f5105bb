namespace Game.Track.Api
{
    /// <summary>
    /// Edges of the track in world units.
    /// </summary>
    public struct Boundary
    {
        public float left;
        public float right;
        public float top;
        public float bottom;
    }
}
