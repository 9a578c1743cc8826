using System;
using System.Collections.Generic;

/// <summary>
/// Saved progress of one hunting season. Season 0 and the first round of every season start
/// unlocked.
/// </summary>
[Serializable]
public class HuntingSeasonData
{
	public int seasonNumber;
	public bool isUnlock;
	public List<HuntingRoundData> roundInfo = new List<HuntingRoundData>();

	public HuntingSeasonData(HuntingSeasonOriginalData original)
	{
		seasonNumber = original.seasonNumber;
		isUnlock = seasonNumber == 0;
		for (int i = 0; i < original.roundSize; i++)
			roundInfo.Add(new HuntingRoundData { roundNumber = i, isUnlock = i == 0, missionNumber = original.roundStat[i].missionNumber });
	}

	public HuntingSeasonOriginalData GetOriginal()
	{
		return HuntingSeasonOriginalData.dict[seasonNumber];
	}
}
