using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-match state, rebuilt during play and never saved itself. The current seasons and rounds
/// point into userData.recordData, so what is written to them is saved with the user data.
/// </summary>
[System.Serializable]
public class GameData
{
	public DCGameMode gameMode;
	public int currentSeasonNum, currentRoundNum;
	[System.NonSerialized] public SingleSeasonData currentSingleSeason;
	[System.NonSerialized] public SingleRoundData currentSingleRound;
	[System.NonSerialized] public DualSeasonData currentDualSeason;
	[System.NonSerialized] public DualRoundData currentDualRound;
	[System.NonSerialized] public HuntingSeasonData currentHuntingSeason;
	[System.NonSerialized] public HuntingRoundData currentHuntingRound;
	public ItemType currentItemSelectedType;

	// The player and the rival score by hit distance; hunting scores the player by hit score.
	public GameScoreData playerData = new GameScoreData(false);
	public GameScoreData rivalData = new GameScoreData(false);
	public GameScoreData playerAnimalData = new GameScoreData(true);

	public int playerRemainArrow;
	public int currentShotCount, currentSetCount, currentFriendTurn;
	public int currentHitScore;
	public float currenHitDistance;
	public float currentWindStrength;
	public int BreakPilesNum, totalBreakPilesNum;
	public int getCoinInGame;
	public int friendVsType;
	// Friend game scores, one per player (friendVsType + 2).
	public int[] friendGameScore = new int[0];
	public int EliteTargetCombo, EliteTargetScore, eliteBullseyeCount, gameContinueCount;
	public bool AdViewFlag;
	public int rankLoadFlag;
	public float aimStartTime, shotStartTime, shotEndTime, timeScaleArrowMovie;

	public Transform currentTarget;
	public GameObject currentPlayerModel, current1stModel, currentFiredArrowModel;

	// Equipped option totals in ItemOptionType order, built by DataClass.UpdateFinalOption.
	public List<ItemOptionData> finalOption = new List<ItemOptionData>();

	public DCAction OnItemEquipChange, OnArrowFire, OnFriendTurnUpdate, OnFriendScoreUpdate, OnWindChange;

	public int PlayerRemainArrow
	{
		get { return playerRemainArrow; }
		set { playerRemainArrow = value; }
	}

	/// <summary>
	/// Leaderboard ranks, shared with DataClass.rankCache so a day change clears what is shown.
	/// </summary>
	public RankCache rankCache
	{
		get { return DataClass.Instance.rankCache; }
	}

	/// <summary>
	/// Null when the option has not been built.
	/// </summary>
	public ItemOptionData GetFinalOption(ItemOptionType type)
	{
		for (int i = 0; i < finalOption.Count; i++)
		{
			if (finalOption[i].optionType == type)
				return finalOption[i];
		}
		return null;
	}

	public int GetFinalOptionAmt(ItemOptionType type)
	{
		ItemOptionData option = GetFinalOption(type);
		return option == null ? 0 : option.amount;
	}

	// The table row of the current round; null outside the season modes.
	public RoundStatData GetRoundStat()
	{
		switch (gameMode)
		{
		case DCGameMode.single:
			return currentSingleSeason.GetOriginal().roundStat[currentRoundNum];
		case DCGameMode.dual:
			return currentDualSeason.GetOriginal().roundStat[currentRoundNum];
		case DCGameMode.hunting:
			return currentHuntingSeason.GetOriginal().roundStat[currentRoundNum];
		}
		return null;
	}

	/// <summary>
	/// The score a single or hunting round asks for on the 10-ring scale; 0 in other modes.
	/// </summary>
	public int GetTargetScore()
	{
		RoundStatData stat = GetRoundStat();
		return stat == null ? 0 : stat.targetScore;
	}

	public int GetCurrentSeasonRoundSize()
	{
		switch (gameMode)
		{
		case DCGameMode.single:
			return currentSingleSeason.GetOriginal().roundSize;
		case DCGameMode.dual:
			return currentDualSeason.GetOriginal().roundSize;
		case DCGameMode.hunting:
			return currentHuntingSeason.GetOriginal().roundSize;
		}
		return 0;
	}

	/// <summary>
	/// How often the current single or hunting round was cleared; 0 in other modes.
	/// </summary>
	public int GetCurrentRoundClearCount()
	{
		switch (gameMode)
		{
		case DCGameMode.single:
			return currentSingleRound.clearCount;
		case DCGameMode.hunting:
			return currentHuntingRound.clearCount;
		}
		return 0;
	}

	/// <summary>
	/// The rival of the current duel round, or null outside a duel.
	/// </summary>
	public RivalOriginalData GetCurrentRivalData()
	{
		if (gameMode != DCGameMode.dual || currentDualSeason == null)
			return null;
		return RivalOriginalData.dict[GetRoundStat().rivalId];
	}

	/// <summary>
	/// Where the rival's next arrow lands, as a hit distance within the rival's spread.
	/// </summary>
	public float GetCurrentRivalFireDist()
	{
		RivalOriginalData rival = GetCurrentRivalData();
		return Random.Range(rival.minFireDist, rival.maxFireDist);
	}

	/// <summary>
	/// 0 for a tie, 1 when the player's set total on the 12-ring scale is higher, 2 for the rival.
	/// </summary>
	public int GetDualSetWinner()
	{
		int player = playerData.GetTotalScore(12);
		int rival = rivalData.GetTotalScore(12);
		if (player > rival)
			return 1;
		if (rival > player)
			return 2;
		return 0;
	}

	/// <summary>
	/// Base score plus 10 per bullseye, times the round level's score bonus. The base is the
	/// 10-ring total in single, the all-set total in duel and the hit-score total in hunting.
	/// </summary>
	public int GetFinalScore()
	{
		float[] bonus = DataClass.Instance.appData.scoreBonusByLevel;
		switch (gameMode)
		{
		case DCGameMode.single:
			return Mathf.RoundToInt((playerData.GetTotalScore(10) + playerData.bullsEyeCount * 10) * bonus[currentSingleRound.currentLevel]);
		case DCGameMode.dual:
			return Mathf.RoundToInt((playerData.allSetTotalScore + playerData.bullsEyeCount * 10) * bonus[currentDualRound.currentLevel]);
		case DCGameMode.hunting:
			return Mathf.RoundToInt((playerAnimalData.GetTotalScore(10) + playerAnimalData.bullsEyeCount * 10) * bonus[currentHuntingRound.currentLevel]);
		}
		return 0;
	}

	public void SetRoundBestScore()
	{
		int score = GetFinalScore();
		switch (gameMode)
		{
		case DCGameMode.single:
			currentSingleRound.bestScore = Mathf.Max(currentSingleRound.bestScore, score);
			break;
		case DCGameMode.dual:
			currentDualRound.bestScore = Mathf.Max(currentDualRound.bestScore, score);
			break;
		case DCGameMode.hunting:
			currentHuntingRound.bestScore = Mathf.Max(currentHuntingRound.bestScore, score);
			break;
		}
	}

	/// <summary>
	/// Unlocks the round after the current one or, after a season's last round, the next season
	/// (whose first round is always open). False when there is nothing left to unlock.
	/// </summary>
	public bool TryUnlockNextRound()
	{
		GameRecordData record = DataClass.Instance.userData.recordData;
		int round = currentRoundNum + 1;
		switch (gameMode)
		{
		case DCGameMode.single:
			if (round < currentSingleSeason.roundInfo.Count)
				return currentSingleSeason.roundInfo[round].isUnlock = true;
			if (currentSingleSeason.seasonNumber + 1 < record.singleSeasonInfo.Count)
				return record.singleSeasonInfo[currentSingleSeason.seasonNumber + 1].isUnlock = true;
			break;
		case DCGameMode.dual:
			if (round < currentDualSeason.roundInfo.Count)
				return currentDualSeason.roundInfo[round].isUnlocked = true;
			if (currentDualSeason.seasonNumber + 1 < record.dualSeasonInfo.Count)
				return record.dualSeasonInfo[currentDualSeason.seasonNumber + 1].isUnlock = true;
			break;
		case DCGameMode.hunting:
			if (round < currentHuntingSeason.roundInfo.Count)
				return currentHuntingSeason.roundInfo[round].isUnlock = true;
			if (currentHuntingSeason.seasonNumber + 1 < record.huntingSeasonInfo.Count)
				return record.huntingSeasonInfo[currentHuntingSeason.seasonNumber + 1].isUnlock = true;
			break;
		}
		return false;
	}

	/// <summary>
	/// Raises the current round's level, up to 9, once its requirement is met: 3 cleared missions
	/// in single (the missions then start over), the level's wins in duel (the count starts over),
	/// the mission's bullseyes in hunting. Returns whether the level rose.
	/// </summary>
	public bool TryRoundLevelUp()
	{
		switch (gameMode)
		{
		case DCGameMode.single:
			if (currentSingleRound.currentLevel >= 9 || currentSingleRound.GetClearMissionCount() < 3)
				return false;
			currentSingleRound.currentLevel++;
			for (int i = 0; i < currentSingleRound.missonInfo.Count; i++)
				currentSingleRound.missonInfo[i].isClear = false;
			return true;
		case DCGameMode.dual:
			if (currentDualRound.currentLevel >= 9 || currentDualRound.winNumber < DataClass.Instance.appData.reqWinPerLevel[currentDualRound.currentLevel])
				return false;
			currentDualRound.currentLevel++;
			currentDualRound.winNumber = 0;
			return true;
		case DCGameMode.hunting:
			if (currentHuntingRound.currentLevel >= 9 || currentHuntingRound.lastBullseyeCount < currentHuntingRound.missionNumber)
				return false;
			currentHuntingRound.currentLevel++;
			return true;
		}
		return false;
	}

	// The next round of the season, or the first round of the next season after the last one.
	public void NextSingleRound()
	{
		if (++currentRoundNum >= currentSingleSeason.roundInfo.Count)
		{
			currentRoundNum = 0;
			currentSeasonNum = currentSingleSeason.seasonNumber + 1;
			currentSingleSeason = DataClass.Instance.userData.recordData.singleSeasonInfo[currentSeasonNum];
		}
		currentSingleRound = currentSingleSeason.roundInfo[currentRoundNum];
	}

	public void NextDualRound()
	{
		if (++currentRoundNum >= currentDualSeason.roundInfo.Count)
		{
			currentRoundNum = 0;
			currentSeasonNum = currentDualSeason.seasonNumber + 1;
			currentDualSeason = DataClass.Instance.userData.recordData.dualSeasonInfo[currentSeasonNum];
		}
		currentDualRound = currentDualSeason.roundInfo[currentRoundNum];
	}

	public void NextHuntingRound()
	{
		if (++currentRoundNum >= currentHuntingSeason.roundInfo.Count)
		{
			currentRoundNum = 0;
			currentSeasonNum = currentHuntingSeason.seasonNumber + 1;
			currentHuntingSeason = DataClass.Instance.userData.recordData.huntingSeasonInfo[currentSeasonNum];
		}
		currentHuntingRound = currentHuntingSeason.roundInfo[currentRoundNum];
	}

	public void ResetFriendScore()
	{
		friendGameScore = new int[friendVsType + 2];
	}

	/// <summary>
	/// A new random wind from -5 to 5 in steps of 0.1; the sign is the direction.
	/// </summary>
	public void ResetWindStrength()
	{
		currentWindStrength = Random.Range(-50, 51) / 10f;
		OnWindChange.doAction();
	}
}
