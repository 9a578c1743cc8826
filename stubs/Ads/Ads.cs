// Stands in for the ad SDKs: Adunion4Unity (video and full-screen ads), AdPlugin (native ad
// panel) and Tapjoy (connects by itself). Nothing is shown; each request is logged. A rewarded
// video answers on the next frame the way the SDK does, watched to the end with a reward of 100:
// handleResult("1,100,<adId>") sent by UnitySendMessage to the GameObject AdPayCallback; with
// videoFails set (a test's own call), handleResult("0,0,<adId>").
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Adunion4Unity : MonoBehaviour
{
    /// <summary>Every ad request (also AdPlugin's), e.g. "video 14", "fullscreen 13".</summary>
    public static readonly List<string> log = new List<string>();

    /// <summary>The next rewarded videos fail; cleared on reset.</summary>
    public static bool videoFails;

    static Adunion4Unity() { Engine.OnReset += () => { log.Clear(); videoFails = false; }; }

    public static Adunion4Unity Instance { get { return SA_Singleton<Adunion4Unity>.instance; } }

    internal static void Log(string entry)
    {
        log.Add(entry);
        Debug.Log("[Ads] " + entry);
    }

    public void ShowFullScreenAd(string adId) { Log("fullscreen " + adId); }

    public void ShowVideoAd(string adId)
    {
        Log("video " + adId);
        StartCoroutine(PlayVideo(adId));
    }

    IEnumerator PlayVideo(string adId)
    {
        yield return null;
        GameObject target = GameObject.Find("AdPayCallback");
        if (target != null)
            target.SendMessage("handleResult", (videoFails ? "0,0," : "1,100,") + adId, SendMessageOptions.DontRequireReceiver);
    }
}

public static class AdPlugin
{
    public static void SendImpressInform() { Adunion4Unity.Log("native impression"); }
    public static void OpenBrowser() { Adunion4Unity.Log("native open"); }
}

namespace TapjoyUnity
{
    // The SDK connects by itself once the app runs: here on the first frame after the game first asks.
    public class Tapjoy : SA_Singleton<Tapjoy>
    {
        public delegate void OnConnectSuccessHandler();
        public static event OnConnectSuccessHandler OnConnectSuccess;
        static Tapjoy() { Engine.OnReset += () => OnConnectSuccess = null; }
        bool connected;
        public static bool IsConnected { get { return instance.connected; } }

        void Update()
        {
            if (connected)
                return;
            connected = true;
            if (OnConnectSuccess != null)
                OnConnectSuccess();
        }
    }
}
