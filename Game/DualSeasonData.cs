using System;
using System.Collections.Generic;

/// <summary>
/// Saved progress of one duel season. Season 0 and the first round of every season start
/// unlocked.
/// </summary>
[Serializable]
public class DualSeasonData
{
	public int seasonNumber;
	public bool isUnlock;
	public List<DualRoundData> roundInfo = new List<DualRoundData>();

	public DualSeasonData(DualSeasonOrigianlData original)
	{
		seasonNumber = original.seasonNumber;
		isUnlock = seasonNumber == 0;
		for (int i = 0; i < original.roundSize; i++)
			roundInfo.Add(new DualRoundData { isUnlocked = i == 0 });
	}

	public DualSeasonOrigianlData GetOriginal()
	{
		return DualSeasonOrigianlData.dict[seasonNumber];
	}
}
