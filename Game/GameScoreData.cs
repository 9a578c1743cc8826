using System.Collections.Generic;

/// <summary>
/// One side's score in a round (GameData.playerData, rivalData, playerAnimalData): the shots of the
/// current set or round, set points and the totals kept for the whole round.
/// </summary>
public class GameScoreData
{
	// Hunting records hold hit scores in distList instead of hit distances.
	public bool isScoreType;

	public List<float> distList = new List<float>();
	public int setScore;
	public int allSetTotalScore;
	public int bullsEyeCount;
	public bool isBonusStarted;

	public DCAction OnScoreChange;

	public GameScoreData(bool isScoreType)
	{
		this.isScoreType = isScoreType;
	}

	/// <summary>
	/// Clears the shots, making room for shotCount of them. A round reset also clears set points,
	/// the all-set total, the bullseye count and the bonus flag; a set reset keeps them.
	/// </summary>
	public void ResetScore(int shotCount, bool isRoundReset)
	{
		distList = new List<float>(shotCount);
		if (isRoundReset)
		{
			setScore = 0;
			allSetTotalScore = 0;
			bullsEyeCount = 0;
			isBonusStarted = false;
		}
	}

	/// <summary>
	/// Records one shot: a hit distance (a bullseye under 0.05) or, in a hit-score record, the hit
	/// score (a bullseye at 14 or more).
	/// </summary>
	public void SetScore(float value)
	{
		distList.Add(value);
		if (isScoreType ? value >= 14 : value < 0.05f)
			bullsEyeCount++;
		OnScoreChange.doAction();
	}

	/// <summary>
	/// Sum of the recorded shots: distances scored on the given ring scale, hit scores as they are.
	/// </summary>
	public int GetTotalScore(int ringScale)
	{
		int total = 0;
		for (int i = 0; i < distList.Count; i++)
			total += isScoreType ? (int)distList[i] : ScoreData.GetScoreByDist(distList[i], ringScale);
		return total;
	}

	/// <summary>
	/// Adds the finished set's total to the round total; the next set reset clears the set's shots.
	/// </summary>
	public void UpdateAllSetTotalScore(int ringScale)
	{
		allSetTotalScore += GetTotalScore(ringScale);
	}

	/// <summary>
	/// Distance of the shot at this index of the current set; 2 is a duel set's last arrow.
	/// </summary>
	public float GetDist(int index)
	{
		return distList[index];
	}
}
