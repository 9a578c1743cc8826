using System;

/// <summary>
/// Saved elite-target field and scores; DailyBestScore is cleared on a new Pacific day.
/// </summary>
[Serializable]
public class EliteTargetGameData
{
	public string bgId = "bg01";
	public int TotalScore, BestScore, DailyBestScore;
}
