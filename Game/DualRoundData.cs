using System;

/// <summary>
/// Saved progress of one duel round; winNumber counts the wins at the current level (0 to 9).
/// </summary>
[Serializable]
public class DualRoundData
{
	public bool isUnlocked;
	public int bestScore, currentLevel, winNumber;
}
