namespace SELNOMEX.Analytics.API
{
    /// <summary>
    /// An event for money spent; the revenue goes in the "cents" parameter.
    /// </summary>
    public class AnalyticsMonetizationEvent : AnalyticsEvent
    {
        private AnalyticsMonetizationEvent(string eventName) : base(eventName)
        {
        }

        public static AnalyticsMonetizationEvent Create(string eventName, int cents)
        {
            var analyticsEvent = new AnalyticsMonetizationEvent(eventName);
            analyticsEvent.Parameter("cents", cents);
            return analyticsEvent;
        }
    }
}
