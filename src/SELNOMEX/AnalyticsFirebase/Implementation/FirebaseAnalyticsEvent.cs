/*
 * Holds an event name with its Firebase parameters, so an event logged before Firebase is ready
 * can be replayed later.
 */
using Firebase.Analytics;

namespace SELNOMEX.AnalyticsFirebase.Implementation
{
    public class FirebaseAnalyticsEvent
    {
        public string Name { get; }
        public Parameter[] Parameters { get; }
        
        public FirebaseAnalyticsEvent(string name, Parameter[] parameters)
        {
            Name = name;
            Parameters = parameters;
        }
    }
}
