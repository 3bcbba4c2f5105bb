// Stands in for Unity Ads (UnityEngine.Advertisements): no network, so no ad is ever ready and a show ends at once as failed.
namespace UnityEngine.Advertisements
{
    public static partial class Advertisement
    {
        public static bool IsReady(string placementId) => false;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            showOptions.resultCallback?.Invoke(ShowResult.Failed);
        }
    }
}
