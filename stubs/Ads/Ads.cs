// Stands in for the ad SDKs: Adunion4Unity (video and full-screen ads), AdPlugin (native ad
// panel) and Tapjoy (connection event). Nothing is shown; each request is logged. A rewarded video
// answers on the next frame the way the SDK does, with handleResult("1,<reward>,<adId>") sent by
// UnitySendMessage to the callback GameObject (AdPayCallback).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Adunion4Unity : MonoBehaviour
{
    /// <summary>Stand-in settings: the GameObject the SDK reports to, the reward it reports, and
    /// whether the video is watched to the end (else "0,..." is sent, which grants nothing).</summary>
    public static string callbackObject = "AdPayCallback";
    public static int rewardAmount = 100;
    public static bool videoCompletes = true;
    /// <summary>Every ad request (also AdPlugin's), e.g. "video 14", "fullscreen 13".</summary>
    public static readonly List<string> log = new List<string>();

    static Adunion4Unity instance;

    static Adunion4Unity()
    {
        Engine.OnReset += () => { callbackObject = "AdPayCallback"; rewardAmount = 100; videoCompletes = true; log.Clear(); };
    }
    public static Adunion4Unity Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("Adunion4Unity").AddComponent<Adunion4Unity>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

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
        GameObject target = GameObject.Find(callbackObject);
        if (target != null)
            target.SendMessage("handleResult", (videoCompletes ? "1," : "0,") + rewardAmount + "," + adId, SendMessageOptions.DontRequireReceiver);
    }
}

public static class AdPlugin
{
    public static void SendImpressInform() { Adunion4Unity.Log("native impression"); }
    public static void OpenBrowser() { Adunion4Unity.Log("native open"); }
}

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public delegate void OnConnectSuccessHandler();
        public static event OnConnectSuccessHandler OnConnectSuccess;
        public static bool IsConnected { get; private set; }

        static Tapjoy() { Engine.OnReset += () => { IsConnected = false; OnConnectSuccess = null; }; }

        /// <summary>Connects at once (no server here) and raises OnConnectSuccess.</summary>
        public static void Connect()
        {
            IsConnected = true;
            if (OnConnectSuccess != null)
                OnConnectSuccess();
        }
    }
}
