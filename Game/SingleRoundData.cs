using System;
using System.Collections.Generic;

/// <summary>
/// Saved progress of one single round; currentLevel runs 0 to 9.
/// </summary>
[Serializable]
public class SingleRoundData
{
	public int roundNumber;
	public bool isUnlock;
	public int bestScore, clearCount, currentLevel;
	public List<MissionData> missonInfo = new List<MissionData>();

	public int GetClearMissionCount()
	{
		int count = 0;
		for (int i = 0; i < missonInfo.Count; i++)
		{
			if (missonInfo[i].isClear)
				count++;
		}
		return count;
	}
}
