using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads rewarded video. OnADFinished fires when a video was watched to the end, OnADFailed
/// when it was skipped, failed or was not ready. The game may be paused while it plays.
/// </summary>
public static class UnityAdsHelper
{
	public static DCAction OnADFailed;
	public static DCAction OnADFinished;

	public static bool isReady (string zoneId)
	{
		return Advertisement.IsReady (zoneId);
	}

	public static void ShowAd (string zoneId, bool pauseGame)
	{
		if (!isReady (zoneId)) {
			OnADFailed.doAction ();
			return;
		}

		if (pauseGame)
			GameControl.PauseGame ();

		ShowOptions options = new ShowOptions ();
		options.resultCallback = delegate(ShowResult result) {
			if (pauseGame)
				GameControl.ResumeGame ();

			if (result == ShowResult.Finished)
				OnADFinished.doAction ();
			else
				OnADFailed.doAction ();
		};
		Advertisement.Show (zoneId, options);
	}
}
