/*
 * Exposes the AppsFlyer SDK through static members that pass each argument unchanged to the
 * matching static AppsFlyer call and return its result. The wrapper adds no state, checks or call
 * ordering of its own, so any ordering or validation is left to the SDK.
 */
using System.Collections.Generic;

namespace SELNOMEX.AnalyticsAppsFlyer.Wrappers
{
    public static class AppsFlyerWrapper
    {
        /// <summary>
        /// Read anew from the SDK on every access; nothing is cached here.
        /// </summary>
        public static string AppsFlyerId => AppsFlyer.getAppsFlyerId();

        /// <summary>
        /// The dev key and the callback class name are passed straight to AppsFlyer.init.
        /// </summary>
        public static void InitAndroidApp(string devKey, string callbackClassName)
        {
            AppsFlyer.init(devKey, callbackClassName);
        }

        public static void SetCustomerUserId(string customerUserId)
        {
            AppsFlyer.setCustomerUserID(customerUserId);
        }

        public static void SetIsDebug(bool isDebug) => AppsFlyer.setIsDebug(isDebug);

        public static void SetAppId(string appId) => AppsFlyer.setAppID(appId);

        public static void SetDevKey(string key) => AppsFlyer.setAppsFlyerKey(key);

        public static void GetConversionData() => AppsFlyer.getConversionData();

        public static void TrackAppLaunch() => AppsFlyer.trackAppLaunch();

        /// <summary>
        /// The values dictionary is handed to the SDK as given, with no cap or filtering.
        /// </summary>
        public static void TrackRichEvent(string name, Dictionary<string, string> values) =>
        AppsFlyer.trackRichEvent(name, values);

        public static void StopTracking(bool isStopTracking) => AppsFlyer.stopTracking(isStopTracking);

        public static void SetDeviceTrackingDisabled(bool isDisabled) =>
        AppsFlyer.setDeviceTrackingDisabled(isDisabled);
    }
}
