using System;

/// <summary>
/// Saved progress of one hunting round. The mission asks for missionNumber bullseyes in a round;
/// lastBullseyeCount holds the last cleared round's count.
/// </summary>
[Serializable]
public class HuntingRoundData
{
	public int roundNumber;
	public bool isUnlock;
	public int bestScore, clearCount, currentLevel;
	public int missionNumber, lastBullseyeCount;
}
