using System;
using System.Collections.Generic;

/// <summary>
/// Saved progress of one single season. Season 0 and the first round of every season start
/// unlocked.
/// </summary>
[Serializable]
public class SingleSeasonData
{
	public int seasonNumber;
	public bool isUnlock;
	public List<SingleRoundData> roundInfo = new List<SingleRoundData>();

	public SingleSeasonData(SingleSeasonOrigianlData original)
	{
		seasonNumber = original.seasonNumber;
		isUnlock = seasonNumber == 0;
		for (int i = 0; i < original.roundSize; i++)
		{
			SingleRoundData round = new SingleRoundData { roundNumber = i, isUnlock = i == 0 };
			for (int m = 0; m < original.roundStat[i].missions.Count; m++)
				round.missonInfo.Add(new MissionData { seasonNumber = seasonNumber, roundNumber = i, missionIndex = m });
			roundInfo.Add(round);
		}
	}

	public SingleSeasonOrigianlData GetOriginal()
	{
		return SingleSeasonOrigianlData.dict[seasonNumber];
	}
}
