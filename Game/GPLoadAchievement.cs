using System;

/// <summary>
/// Loads the player's Play Games achievements and answers onLoaded(isSuccess).
/// </summary>
public class GPLoadAchievement
{
	Action<bool> onLoaded;

	public GPLoadAchievement (Action<bool> onLoaded)
	{
		this.onLoaded = onLoaded;
	}

	public void AchievementLoad ()
	{
		GooglePlayManager.ActionAchievementsLoaded += OnAchievementsLoaded;
		GooglePlayManager.instance.LoadAchievements ();
	}

	void OnAchievementsLoaded (GooglePlayResult result)
	{
		GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;
		onLoaded (result.isSuccess);
	}
}
