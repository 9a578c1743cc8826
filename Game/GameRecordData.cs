using System;
using System.Collections.Generic;

/// <summary>
/// Saved progress of every season of the three season modes.
/// </summary>
[Serializable]
public class GameRecordData
{
	public List<SingleSeasonData> singleSeasonInfo = new List<SingleSeasonData>();
	public List<DualSeasonData> dualSeasonInfo = new List<DualSeasonData>();
	public List<HuntingSeasonData> huntingSeasonInfo = new List<HuntingSeasonData>();

	// Each mode's score is the sum of the best scores of all its rounds.
	public int GetSingleAllSasonScore()
	{
		int sum = 0;
		foreach (SingleSeasonData season in singleSeasonInfo)
			foreach (SingleRoundData round in season.roundInfo)
				sum += round.bestScore;
		return sum;
	}

	public int GetDualAllSasonScore()
	{
		int sum = 0;
		foreach (DualSeasonData season in dualSeasonInfo)
			foreach (DualRoundData round in season.roundInfo)
				sum += round.bestScore;
		return sum;
	}

	public int GetHuntingAllSasonScore()
	{
		int sum = 0;
		foreach (HuntingSeasonData season in huntingSeasonInfo)
			foreach (HuntingRoundData round in season.roundInfo)
				sum += round.bestScore;
		return sum;
	}

	public int GetTotalAllSasonScore()
	{
		return GetSingleAllSasonScore() + GetDualAllSasonScore() + GetHuntingAllSasonScore();
	}
}
