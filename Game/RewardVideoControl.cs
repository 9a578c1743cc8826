using UnityEngine;

/// <summary>
/// Rewarded-video readiness for the dialogs' ad buttons: whether a video is ready in the
/// platform's Unity Ads zone. OnADFailed and OnADFinished are the video's end events; AdPayCallback
/// raises OnADFailed when a video ends without its reward.
/// </summary>
public static class RewardVideoControl
{
	public static DCAction OnADFailed;
	public static DCAction OnADFinished;

	public static bool IsReady ()
	{
		return UnityAdsHelper.isReady (Application.isEditor ? "rewardedVideoZone" : "reward");
	}
}
