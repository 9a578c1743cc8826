using System;

/// <summary>
/// Progress of one mission of a single round, saved with the round. The mission itself is row
/// missionIndex of the round in the season table.
/// </summary>
[Serializable]
public class MissionData
{
	public int seasonNumber, roundNumber, missionIndex;
	// Progress in this play, and whether the mission has been met at the round's current level.
	public int count;
	public bool isClear;

	public MissionOriginalData GetOriginal()
	{
		return SingleSeasonOrigianlData.dict[seasonNumber].roundStat[roundNumber].missions[missionIndex];
	}

	public void ResetCount()
	{
		count = 0;
	}

	/// <summary>
	/// Total-score missions take the running total. OverScore is met only on the round's final
	/// shot, the others as soon as the count reaches the goal.
	/// </summary>
	public void CheckMission(int score, bool bullseye, bool isTotalScore, bool isFinalShot)
	{
		MissionOriginalData original = GetOriginal();
		if (isTotalScore)
			count = score;

		if (count >= original.goal && (isFinalShot || original.missionType != MissionType.OverScore))
			isClear = true;
	}
}
