/*
 * Holds the Firebase analytics settings as a Unity asset and feeds them into Android manifest
 * generation through the base class. The collection flag is also exposed, in lowercase string
 * form, as the replacement for the ANALYTICS_COLLECTION_STATUS placeholder in the manifest
 * template.
 */
using SELNOMEX.Utils.Attributes;
using SELNOMEX.Utils.AndroidManifest;
using JetBrains.Annotations;
using UnityEngine;

namespace SELNOMEX.AnalyticsFirebase.Implementation
{
    [CreateAssetMenu(
        menuName = "SELNOMEX/Analytics/FirebaseConfig",
        fileName = "FirebaseAnalyticsConfig.asset")]
    public class FirebaseAnalyticsConfig : AndroidManifestKeysConfig
    {
        public override string AndroidManifestTemplatePath
            => "Assets/Plugins/Android/AnalyticsFirebase/AndroidManifestTemplate.xml";

        public bool IsAnalyticsCollectionEnabled => isAnalyticsCollectionEnabled;

        /// <summary>
        /// The attribute marks this property as the source for the meta-data android:value that
        /// holds the placeholder. Lowercasing bool.ToString turns True into "true", so an enabled
        /// flag writes "true" and a disabled one writes "false".
        /// </summary>
        [AndroidManifest(Tag = "meta-data",
            Attribute = "android:value",
            ValueToReplace = "ANALYTICS_COLLECTION_STATUS")]
        [UsedImplicitly]
        private string AnalyticsCollectionStatusString =>
            IsAnalyticsCollectionEnabled.ToString().ToLower();

        /// <summary>
        /// This text is serialized so it can be shown in the inspector as a warning next to the
        /// flag. Code never reads it.
        /// </summary>
        [Warning(90f)]
        [SerializeField]
        [UsedImplicitly]
        private string analyticsCollectionStatusDescription =
            "When isAnalyticsCollectionEnabled is set to TRUE\ndata might be sent to firebase " +
            "analytics service even when\nfirebase module is not initialized yet and you are able to send" +
            "\nanalytics events before setting consent to true." +
            "\nIf it is disabled data will be send only after" +
            "\ncalling SetConsent(true) method from Analytics API.";

        /// <summary>
        /// Defaults to enabled, so collection is on unless the asset turns it off.
        /// </summary>
        [SerializeField] private bool isAnalyticsCollectionEnabled = true;
    }
}
