// Stands in for the Unity Ads SDK (UnityEngine.Advertisements), used through the game's
// UnityAdsHelper. A video is always ready; Show logs the request and at once reports Finished (the
// video was watched to the end).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string zoneId) { return true; }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("[UnityAds] show " + zoneId + ": " + ShowResult.Finished);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
