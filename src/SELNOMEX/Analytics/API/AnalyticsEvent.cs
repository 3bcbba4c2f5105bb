using System.Collections.Generic;

namespace SELNOMEX.Analytics.API
{
    /// <summary>
    /// An event name with its parameters. Every setter returns this same event, for chaining.
    /// </summary>
    public class AnalyticsEvent
    {
        public string EventName { get; }
        public Dictionary<string, object> EventData { get; } = new Dictionary<string, object>();

        protected AnalyticsEvent(string eventName)
        {
            EventName = eventName;
        }

        public static AnalyticsEvent Create(string eventName) => new AnalyticsEvent(eventName);

        /// <summary>
        /// Sets a parameter; a key set again keeps the last value.
        /// </summary>
        public AnalyticsEvent Parameter(string key, object value)
        {
            EventData[key] = value;
            return this;
        }

        public AnalyticsEvent ST1(string value) => Parameter("st1", value);
        public AnalyticsEvent ST2(string value) => Parameter("st2", value);
        public AnalyticsEvent ST3(string value) => Parameter("st3", value);
        public AnalyticsEvent Value(long value) => Parameter("value", value);
    }
}
