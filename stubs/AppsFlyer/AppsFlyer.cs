// Stands in for the AppsFlyer Unity plugin (legacy v4 API): no network; each tracked event is written as one log line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class AppsFlyer
{
    private static bool isStopTracking;

    public static string getAppsFlyerId() => "";
    public static void init(string devKey, string callbackClassName) { }
    public static void setCustomerUserID(string customerUserId) { }
    public static void setIsDebug(bool isDebug) { }
    public static void setAppID(string appId) { }
    public static void setAppsFlyerKey(string key) { }
    public static void getConversionData() { }
    public static void trackAppLaunch() => trackRichEvent("app_launch", new Dictionary<string, string>());

    /// <summary>
    /// Only logs here; the AppsFlyer plugin sends each event to its servers.
    /// </summary>
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        if (!isStopTracking)
            Debug.Log($"[apps_flyer] {eventName} " + string.Join(", ", eventValues.Select(x => $"{x.Key}={x.Value}")));
    }

    public static void stopTracking(bool isStopTracking) => AppsFlyer.isStopTracking = isStopTracking;
    public static void setDeviceTrackingDisabled(bool isDisabled) { }
}
