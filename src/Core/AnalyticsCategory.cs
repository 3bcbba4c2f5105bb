namespace Core
{
    /// <summary>
    /// Names of the analytics events that carry a number in their name.
    /// </summary>
    public static class AnalyticsCategory
    {
        public static class Tutorial
        {
            public static string GetStep(int stepNumber) => $"tutorial_step_{stepNumber}";
        }

        public static class Menu
        {
            public static string GetGun(int gunIndex) => $"gun_{gunIndex}";
        }

        public static class Gameplay
        {
            public static string GetDeath(int deathNumber) => $"death_{deathNumber}";
        }
    }
}
