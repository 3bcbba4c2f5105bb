namespace SELNOMEX.Analytics.API
{
    /// <summary>
    /// An analytics backend. HAnalytics routes events to it by Name.
    /// </summary>
    public interface IAnalyticsService
    {
        string Name { get; }
        void Init();
        void LogEvent(AnalyticsEvent analyticsEvent);
        void LogMonetizationEvent(AnalyticsMonetizationEvent analyticsEvent);
        void SetConsent(bool consentStatus);
    }
}
