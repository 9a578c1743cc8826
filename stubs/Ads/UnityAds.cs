// Stands in for the Unity Ads SDK (UnityEngine.Advertisements), used through the game's
// UnityAdsHelper. A video is ready unless the host says otherwise; Show logs the request and at
// once reports the result the host set (Finished by default: the video was watched to the end).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Host settings: a video is loaded, and how the next shown video ends.</summary>
        public static bool videoReady = true;
        public static ShowResult result = ShowResult.Finished;
        /// <summary>Host-facing: the zones shown, in order.</summary>
        public static readonly List<string> shown = new List<string>();

        static Advertisement() { Engine.OnReset += () => { videoReady = true; result = ShowResult.Finished; shown.Clear(); }; }

        public static bool IsReady(string zoneId) { return videoReady; }

        public static void Show(string zoneId, ShowOptions options)
        {
            shown.Add(zoneId);
            Debug.Log("[UnityAds] show " + zoneId + ": " + result);
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}
