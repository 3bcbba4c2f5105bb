/*
 * Sends analytics events and consent to Firebase once HInitFirebase reports that Firebase is
 * initialized. Until then, consent and events are held in memory. When initialization finishes,
 * the latest consent value is applied and the held events are sent in the order they were logged.
 * Event data dictionaries are turned into Firebase Parameter arrays. Events with more than 25
 * entries are trimmed first, and six protected keys are always kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase;
using Firebase.Analytics;
using SELNOMEX.Analytics.API;
using SELNOMEX.InitFirebase.API;
using UnityEngine;

namespace SELNOMEX.AnalyticsFirebase.Implementation
{
    public class FirebaseAnalyticsService : IAnalyticsService
    {
        /// <summary>
        /// Events with more entries than this are trimmed by StripEventData before conversion.
        /// </summary>
        private const int FIREBASE_EVENT_PARAM_CAP = 25;
        private readonly string logPrefix;
        private readonly List<FirebaseAnalyticsEvent> cachedEvents = new List<FirebaseAnalyticsEvent>();
        /// <summary>
        /// Null means no consent was requested before readiness. Only the last requested value is
        /// kept.
        /// </summary>
        private bool? cachedConsentStatus;
        private FirebaseApp firebase;
        /// <summary>
        /// Readiness means only that FirebaseApp.DefaultInstance has been captured in
        /// FinishInitialization.
        /// </summary>
        private bool IsServiceReady => firebase != null;

        public string Name => "firebase";

        public FirebaseAnalyticsService() => logPrefix = GetType().Name;
        
        public void Init()
        {
            if (IsServiceReady)
            {
                return;
            }
            
            Debug.Log($"[{logPrefix}] Firebase analytics init start.");
            
            if (HInitFirebase.IsInitialized)
            {
                FinishInitialization();
                return;
            }
            
            // Handlers are attached before HInitFirebase.Init runs, so a success raised during
            // that call is still received.
            HInitFirebase.OnInitializationSuccess += InitializationSuccessCallback;
            HInitFirebase.OnInitializationFailure += InitializationFailureCallback;
            HInitFirebase.Init();
        }

        private void InitializationSuccessCallback() 
        {
            // Both handlers are detached so initialization finishes only once per subscription.
            HInitFirebase.OnInitializationSuccess -= InitializationSuccessCallback;
            HInitFirebase.OnInitializationFailure -= InitializationFailureCallback;
            
            FinishInitialization();
        }

        private void InitializationFailureCallback()
        {
            // Failure only logs. Both handlers stay attached, so a later success still completes
            // initialization.
            Debug.Log($"[{logPrefix}] Initialization fail.");
        }
        
        private void FinishInitialization()
        {
            // Setting firebase first makes the SetConsent and SendCachedEvents calls below take
            // the ready path instead of caching again.
            firebase = FirebaseApp.DefaultInstance;

            if (cachedConsentStatus != null)
            {
                SetConsent((bool) cachedConsentStatus);
                cachedConsentStatus = null;
            }

            SendCachedEvents();
        }

        public void SetConsent(bool consentStatus)
        {
            if (IsServiceReady)
            {
                FirebaseAnalytics.SetAnalyticsCollectionEnabled(consentStatus);
                return;
            }

            cachedConsentStatus = consentStatus;
            Debug.LogWarning($"[{logPrefix}] Firebase Analytics Service is not initialized yet. " +
                             $"Consent will be set to {consentStatus} after complete initialization in this session.");
        }

        private void SendCachedEvents()
        {
            // The service is ready by now, so LogEvent sends each event directly and never adds to
            // the list while it is being iterated.
            foreach (var cachedEvent in cachedEvents)
                LogEvent(cachedEvent.Name, cachedEvent.Parameters);
            cachedEvents.Clear();
        }

        public void LogEvent(AnalyticsEvent analyticsEvent)
        {
            LogEvent(analyticsEvent.EventName, GetParameters(analyticsEvent));
        }

          /// <summary>
          /// Shared by the public logging methods and by the replay of cached events.
          /// </summary>
          private void LogEvent(string eventName, Parameter[] eventParams = null)
          {
              if (IsServiceReady)
              {
                  FirebaseAnalytics.LogEvent(eventName, eventParams);
                  return;
              }

              cachedEvents.Add(new FirebaseAnalyticsEvent(eventName, eventParams));
              Debug.LogWarning($"[{logPrefix}] Firebase Analytics Service is not initialized yet. " +
                              $"{eventName} event will be cached and send after complete initialization in this session.");
          }

        private Parameter[] GetParameters(AnalyticsEvent e)
        {
            Dictionary<string, object> parameters = e.EventData;
            
            // The caller's dictionary is copied only when trimming is needed, so EventData itself
            // is never modified.
            if (parameters.Count > FIREBASE_EVENT_PARAM_CAP)
            {
                parameters = new Dictionary<string, object>(e.EventData);
                LogParamCapReached(parameters.Count);
                StripEventData(ref parameters);
            }

            var finalParameters = new List<Parameter>();
            foreach (var paramPair in parameters)
            {
                // Bools are sent as the strings "True" or "False", the output of bool.ToString.
                if (paramPair.Value is bool boolValue)
                {
                    finalParameters.Add(new Parameter(paramPair.Key, boolValue.ToString()));
                    continue;
                }

                switch (paramPair.Value)
                {
                    // Ints are widened to long and floats to double, so every number uses the long
                    // or double Parameter overload.
                    case int value:
                        finalParameters.Add(new Parameter(paramPair.Key, (long) value));
                        break;
                    case long value:
                        finalParameters.Add(new Parameter(paramPair.Key, value));
                        break;
                    case double value:
                        finalParameters.Add(new Parameter(paramPair.Key, value));
                        break;
                    case float value:
                        finalParameters.Add(new Parameter(paramPair.Key, (double) value));
                        break;
                    case string value:
                        finalParameters.Add(new Parameter(paramPair.Key, value));
                        break;
                    default:
                        // Values of other types, and null, are logged and left out of the event.
                        Debug.LogError($"[{logPrefix}] Incorrect type: {paramPair.Value?.GetType()}.");
                        break;
                }
            }

            return finalParameters.ToArray();
        }

        private void LogParamCapReached(int parameterCount)
        {
            Debug.LogWarning($"[{logPrefix}]" +
                $"Maximum event parameters capacity is reached. Max cap is set to: {FIREBASE_EVENT_PARAM_CAP}." +
                $"Event count in currently sent event: {parameterCount}");
        }

        /// <summary>
        /// Walks keys from the last in enumeration order toward the first, removing each removable
        /// key until at most 25 remain. Protected keys are skipped, not removed. For example, with
        /// 27 entries where the last key is "value", "value" stays and the two keys before it are
        /// removed, leaving 25. Because only six keys are protected, removable keys always remain
        /// while the count is above 25.
        /// </summary>
        private static void StripEventData(ref Dictionary<string, object> eventData)
        {
            List<string> keys = eventData.Keys.ToList();
            while (eventData.Count > FIREBASE_EVENT_PARAM_CAP)
            {
                string lastKey = keys.Last();
                if (CanBeRemoved(lastKey))
                {
                    eventData.Remove(lastKey);
                }

                keys.Remove(lastKey);
            }
        }

        private static bool CanBeRemoved(string key)
        {
            // These six keys survive trimming regardless of their position.
            return key != "st1" && key != "st2" && key != "st3"
                && key != "value" && key != "name" && key != "cents";
        }

        /// <summary>
        /// Monetization events take the same conversion, trimming and caching path as ordinary
        /// events.
        /// </summary>
        public void LogMonetizationEvent(AnalyticsMonetizationEvent analyticsEvent)
        {
            LogEvent(analyticsEvent.EventName, GetParameters(analyticsEvent));
        }
    }
}
