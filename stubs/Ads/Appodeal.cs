// Stand-in for the Appodeal ads SDK: no ad network here; an ad shows at once (logged) unless a test says none is loaded.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1, SKIPPABLE_VIDEO = 2, REWARDED_VIDEO = 4; // bit flags

        /// <summary>Tests may set this false: then no ad is loaded and show returns false.</summary>
        public static bool adsLoaded = true;

        public static bool isLoaded(int adTypes) => adsLoaded && Kind(adTypes) != null;

        public static bool show(int adTypes, string placement)
        {
            if (!isLoaded(adTypes)) return false;
            Debug.Log("Ad shown: " + Kind(adTypes) + " " + placement);
            return true;
        }

        // The one ad shown for the requested types, first match in this order.
        static string Kind(int t) => (t & INTERSTITIAL) != 0 ? "INTERSTITIAL" : (t & SKIPPABLE_VIDEO) != 0 ? "SKIPPABLE_VIDEO"
            : (t & REWARDED_VIDEO) != 0 ? "REWARDED_VIDEO" : null;

        internal static void HostReset() => adsLoaded = true;
    }
}
