namespace Game.Healing
{
    /// <summary>
    /// Every interval seconds, agents within range regain amount health.
    /// </summary>
    [System.Serializable]
    public class HealingData
    {
        public float range;
        public float amount;
        public float interval;
    }
}
