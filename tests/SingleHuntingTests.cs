/*
 * Plays single and hunting rounds of season 0 through the game's own setup and judge calls. It
 * checks ring scores, arrow refunds, missions, round ends, saved records, result screens and the
 * bonus round. StartRound sets a round up, Shoot feeds one hit into the judge, and CountUp plays a
 * result screen's score count. The judge answers 0 while a round goes on, 2 when it is cleared, 1
 * when arrows run out and 3 when it ends short of the target score.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SingleHuntingTests
{
	static DataClass Data { get { return DataClass.Instance; } }
	static GameData Game { get { return DataClass.Instance.gameData; } }

	/// <summary>
	/// Picks season 0's round as the round menu does, with the target and bonus piles the game scene
	/// holds, and starts it as the storyboard does.
	/// </summary>
	static string StartRound(DCGameMode mode, int round, string arrow = "aw01")
	{
		string path = Scene.Start();
		Data.userData.purchasedItem.Add(arrow);
		Data.userData.EquipItem(arrow);
		Scene.Targets(StartScene.Root);

		Game.gameMode = mode;
		Game.currentSeasonNum = 0;
		Game.currentRoundNum = round;
		if (mode == DCGameMode.single)
		{
			Game.currentSingleSeason = Data.userData.recordData.singleSeasonInfo[0];
			Game.currentSingleRound = Game.currentSingleSeason.roundInfo[round];
		}
		else
		{
			Game.currentHuntingSeason = Data.userData.recordData.huntingSeasonInfo[0];
			Game.currentHuntingRound = Game.currentHuntingSeason.roundInfo[round];
			Data.HuntingMissionReset();
		}
		Data.UpdateFinalOption();
		Data.ResetRoundData();
		// IsBonusRound picks the pile setup; in season 0 that is round 4, as the bonus test uses.
		if (Data.IsBonusRound())
			GameControl.Instance.SetupBonusTarget();
		else
			GameControl.Instance.SetupTarget();
		return path;
	}

	/// <summary>
	/// One shot landing at a hit distance (single) or hit score (hunting); answers the judge.
	/// </summary>
	static int Shoot(float value)
	{
		Data.ResetShotEnvData();
		Data.ShotArrow();
		Game.currenHitDistance = value;
		// The (int) cast truncates, so a hunting value keeps only its whole part.
		Game.currentHitScore = (int)value;
		GameControl.Instance.ShotResult();
		return Data.JudgeShotResult();
	}

	/// <summary>
	/// Plays the result screen's count to its end: it rises to the final score, then shows the new
	/// record mark, the next button and the level-up message. Gives every score it showed.
	/// </summary>
	static List<int> CountUp(UnityEngine.UI.Text scoreText, int final, GameObject newRecordMark, GameObject nextButton, DCTab levelUpMsg)
	{
		List<int> shown = new List<int>();
		// Watches 300 frames and records each change of the shown score, with thousands separators
		// allowed in parsing; an ordered list equal to the raw one means the count never went
		// down.
		for (int i = 0; i < 300; i++)
		{
			int score = int.Parse(scoreText.text, System.Globalization.NumberStyles.AllowThousands);
			if (shown.Count == 0 || shown[shown.Count - 1] != score)
				shown.Add(score);
			Engine.Frame();
		}
		Assert.Equal(shown.OrderBy(s => s), shown);
		Assert.Equal(final, shown.Last());
		Assert.True(newRecordMark.activeSelf && nextButton.activeSelf);
		Assert.True(levelUpMsg.tabs[0].activeSelf);
		return shown;
	}

	[Fact]
	public void ASingleRoundClearsAndShowsItsResult()
	{
		string path = StartRound(DCGameMode.single, 0);
		SocialManager.Instance.SignToSocial();
		Assert.Equal(10f, Game.currentTarget.position.z);
		// 8 arrows of season 0 plus the quiver's 1.
		Assert.Equal(9, Game.playerRemainArrow);

		// On 10 rings these hits score 10 9 9 10 7 9 10 9 8 10, a sum of 91 that also sets the
		// coins. The four bullseyes under 0.05 give two arrows back and the four hits from 0.05 to
		// under 0.2 give one each, so 9 - 10 + 8 + 4 = 11 arrows remain.
		float[] shots = Scene.Values("0.03 0.1 0.15 0.02 0.3 0.12 0.04 0.18 0.25 0.01");
		for (int i = 0; i < shots.Length; i++)
			Assert.Equal(i < shots.Length - 1 ? 0 : 2, Shoot(shots[i]));
		Assert.True(GameObjectProvider.Instance.GetObject("bullsEyePop").activeSelf);
		Assert.Equal(91, Game.playerData.GetTotalScore(10));
		Assert.Equal(91, Game.getCoinInGame);
		Assert.Equal(11, Game.playerRemainArrow);
		Assert.Equal(3, Game.currentSingleRound.GetClearMissionCount());
		Assert.Equal(1, DCAchievementManager.Instance.GetAchieveEntityByName("lucky_beginner").currentStep);

		// Ending the round records a clear and a best of 131, above the 91 ring total.
		Data.EndRound(true);
		Assert.Equal(1, Game.currentSingleRound.clearCount);
		Assert.Equal(131, Game.currentSingleRound.bestScore);
		Assert.Equal(91, Data.userData.CoinNum);

		ResultSingle result = Scene.Show<ResultSingle>();
		Assert.Equal("1", result.roundNumText.text);
		Assert.True(CountUp(result.scoreText, 131, result.newRecordMark, result.nextButton, result.levelUpMsg).Count > 20);
		Assert.True(Game.currentSingleSeason.roundInfo[1].isUnlock);

		GameOverSingle over = Scene.Show<GameOverSingle>();
		Assert.Equal("131", over.scoreText.text);
		Assert.Equal("+91", over.bonusCoinText.text);
		Assert.Equal("91", over.coinText.text);
		Assert.Equal("131", Scene.Show<SingleRoundBestScore>().bestScoreText.text);
		RoundInfoSingle info = Scene.Show<RoundInfoSingle>();
		Assert.Equal("50", info.roundTargetScore.text);
		Assert.Equal("Max level! Clear bonus 100%", info.roundMaxLevelDesc.text);
		Assert.True(info.msgTab.tabs[0].activeSelf && info.adBtn.activeSelf);

		// Levelling up resets the mission clears and raises the score bonus to x 1.1 at level 2.
		Assert.True(Data.TryRoundLevelUp());
		Assert.Equal(0, Game.currentSingleRound.GetClearMissionCount());
		RoundSingleLvInfo level = Scene.Show<RoundSingleLvInfo>();
		Assert.Equal("2", level.levelNumText.text);
		Assert.Equal("SCORE x 1.1", level.scoreBonusText.text);

		Data.NextSingleRound();
		Assert.Same(Game.currentSingleSeason.roundInfo[1], Game.currentSingleRound);
		Assert.Equal("2", Scene.Show<RoundNum>().roundText.text);
		Scene.NoErrors();

		StartScene.Build(path);
		Assert.Equal(131, Data.userData.recordData.singleSeasonInfo[0].roundInfo[0].bestScore);
		Assert.Equal(91, Data.userData.CoinNum);
	}

	[Fact]
	public void AHuntingRoundClearsItsMissionAndShowsItsResult()
	{
		StartRound(DCGameMode.hunting, 0);
		Assert.Equal(15f, Game.currentTarget.position.z);
		Assert.Equal("animalTarget", Game.currentTarget.name);
		RoundHuntingMissionInfo mission = Scene.Show<RoundHuntingMissionInfo>();
		Assert.Equal("0", mission.currentBullseyeCountText.text);
		Assert.Equal("1", mission.reqBullseyeNumText.text);

		// Hunting values are scores: 14 and 15 are bullseyes with two arrows back, 10 and 11 give
		// one each, and the rest give none. That leaves 9 - 10 + 4 + 2 = 5 arrows, and the sum of
		// 88 passes the target of 60.
		float[] shots = Scene.Values("14 9 10 5 15 8 7 11 6 3");
		for (int i = 0; i < shots.Length; i++)
			Assert.Equal(i < shots.Length - 1 ? 0 : 2, Shoot(shots[i]));
		Assert.Equal("2", mission.currentBullseyeCountText.text);
		Assert.Equal(5, Game.playerRemainArrow);
		Assert.Equal(88, Game.getCoinInGame);

		Data.EndRound(true);
		Assert.Equal(2, Game.currentHuntingRound.lastBullseyeCount);
		Assert.Equal(1, Game.currentHuntingRound.clearCount);
		Assert.Equal(108, Game.currentHuntingRound.bestScore);
		Assert.Equal(88, Data.userData.CoinNum);

		ResultHunting result = Scene.Show<ResultHunting>();
		CountUp(result.scoreText, 108, result.newRecordMark, result.nextButton, result.levelUpMsg);
		Assert.True(Game.currentHuntingSeason.roundInfo[1].isUnlock);

		RoundInfoHunting info = Scene.Show<RoundInfoHunting>();
		Assert.Equal("1", info.roundNumText.text);
		Assert.Equal("60", info.roundTargetScore.text);
		Assert.Equal("1", Scene.Show<RoundHuntingLvInfo>().levelNumText.text);
		Assert.True(Data.TryRoundLevelUp());
		Assert.Equal("SCORE x 1.1", Scene.Show<RoundHuntingLvInfo>().scoreBonusText.text);
		Scene.NoErrors();
	}

	[Fact]
	public void ClearingASeasonsLastRoundClearsTheSeason()
	{
		// Ten 0.1 hits score 9 each and each gives one arrow back, so the season's last round
		// clears, completing season_1 with no next button.
		StartRound(DCGameMode.single, 5);
		SocialManager.Instance.SignToSocial();
		int result = 0;
		for (int i = 0; i < 10; i++)
			result = Shoot(0.1f);
		Assert.Equal(2, result);
		Assert.True(DCAchievementManager.Instance.GetAchieveEntityByName("season_1").isComplete);
		Data.EndRound(true);
		Assert.False(Scene.Show<ResultSingle>().nextButton.activeSelf);
		Assert.True(Game.currentSingleSeason.roundInfo[5].bestScore > 0);
		Scene.NoErrors();
	}

	[Theory]
	[InlineData(0f, 10, 10)]
	[InlineData(0.099f, 10, 10)]
	[InlineData(0.1f, 10, 9)]
	[InlineData(0.55f, 10, 5)]
	[InlineData(0.999f, 10, 1)]
	[InlineData(1f, 10, 0)]
	[InlineData(4f, 10, 0)]
	[InlineData(0.15f, 12, 11)]
	public void RingScoresFallOneARingToTheEdge(float dist, int rings, int score)
	{
		// The rows follow rings - floor(dist x rings), never below 0: 0.55 on 10 rings gives 10 -
		// 5 = 5, 0.15 on 12 gives 12 - 1 = 11, and 1 or more gives 0.
		Assert.Equal(score, ScoreData.GetScoreByDist(dist, rings));
	}

	// 9 arrows; shots under 0.2 (or scoring 10) give one back.
	[Theory]
	[InlineData(DCGameMode.single, "0.1 0.1 0.1", 0)]
	[InlineData(DCGameMode.single, "0.5 0.5 0.5 0.5 0.5 0.5 0.5 0.5 0.5", 1)]
	[InlineData(DCGameMode.single, "0.1 0.1 0.1 0.1 0.1 0.5 0.5 0.5 0.5 0.5", 2)]
	[InlineData(DCGameMode.single, "0.1 0.95 0.95 0.95 0.95 0.95 0.95 0.95 0.95 0.95", 3)]
	[InlineData(DCGameMode.hunting, "9 9 9 9 9 9 9 9 9", 1)]
	[InlineData(DCGameMode.hunting, "10 5 5 5 5 5 5 5 5 5", 3)]
	public void ARoundEndsOutOfArrowsClearedOrShortOfScore(DCGameMode mode, string shots, int judged)
	{
		// Nine 0.5 hits score 45 with no refunds and run dry (1). Five 0.1 and five 0.5 hits reach
		// 70 of 50 in ten shots (2). 0.1 then nine 0.95 make 9 + 9 = 18, short after ten shots
		// (3). Hunting's nine 9s run dry at 81, and 10 plus nine 5s ends at 55 of 60.
		StartRound(mode, 0);
		int result = -1;
		foreach (float value in Scene.Values(shots))
			result = Shoot(value);
		Assert.Equal(judged, result);
		if (result == 0)
			return;
		Data.EndRound(result == 2);
		Assert.Equal(result == 2 ? 1 : 0, Game.GetCurrentRoundClearCount());
		Assert.Equal(Game.GetFinalScore(), mode == DCGameMode.single ? Game.currentSingleRound.bestScore : Game.currentHuntingRound.bestScore);
		Assert.Equal(Game.getCoinInGame, Data.userData.CoinNum);
		Scene.NoErrors();
	}

	[Theory]
	[InlineData(DCGameMode.single, 0.049f, 2, true)]
	[InlineData(DCGameMode.single, 0.05f, 1, false)]
	[InlineData(DCGameMode.single, 0.199f, 1, false)]
	[InlineData(DCGameMode.single, 0.2f, 0, false)]
	[InlineData(DCGameMode.hunting, 14, 2, true)]
	[InlineData(DCGameMode.hunting, 13, 1, false)]
	[InlineData(DCGameMode.hunting, 10, 1, false)]
	[InlineData(DCGameMode.hunting, 9, 0, false)]
	public void CloseShotsGiveArrowsBack(DCGameMode mode, float value, int refund, bool bullseye)
	{
		// Refund edges: under 0.05, or a hunting 14, gives two arrows and a bullseye; under 0.2,
		// or 10 to 13, gives one; 0.2 or 9 gives none.
		StartRound(mode, 0);
		int before = Game.playerRemainArrow;
		Shoot(value);
		Assert.Equal(before - 1 + refund, Game.playerRemainArrow);
		Assert.Equal(bullseye, GameObjectProvider.Instance.GetObject("bullsEyePop").activeSelf);
	}

	// Missions of season 0 round 0: total 50, total 65, and 75 at the round's end.
	[Theory]
	[InlineData("0.15 0.3 0.3 0.3 0.3 0.3 0.3 0.3 0.3 0.3", "TTF")]
	[InlineData("0.1 0.1 0.1 0.1 0.1 0.1 0.1 0.1 0.1", "TTF")]
	[InlineData("0.1 0.1 0.1 0.1 0.1 0.1 0.1 0.1 0.1 0.5", "TTT")]
	public void MissionsCountTheTotalAndTheLastOneOnlyAtTheFinalShot(string shots, string cleared)
	{
		// 0.15 then nine 0.3 make 9 + 63 = 72, passing 50 and 65 but not 75. Nine 0.1 make 81, but
		// the round is still running, so the last mission stays open. A tenth hit of 0.5 ends it
		// at 86 and clears all three.
		StartRound(DCGameMode.single, 0);
		foreach (float dist in Scene.Values(shots))
			Shoot(dist);
		Assert.Equal(cleared, string.Concat(Game.currentSingleRound.missonInfo.Select(m => m.isClear ? "T" : "F")));

		Data.ResetRoundData();
		Assert.All(Game.currentSingleRound.missonInfo, m => Assert.Equal(0, m.count));
	}

	[Theory]
	[InlineData("aw01", 9, "aw01")]
	[InlineData("aw05", 11, null)]
	[InlineData("aw07", 9, null)]
	public void ARoundStartsWithTheSeasonsArrowsAndUsesUpOneRoundArrows(string arrow, int arrows, string kept)
	{
		// aw05 starts the round with 11 arrows, two more than aw01. Both aw05 and aw07 are gone
		// from the owned list once the round starts, and aw01 is equipped instead.
		StartRound(DCGameMode.single, 0, arrow);
		Assert.Equal(arrows, Game.playerRemainArrow);
		Assert.Equal("aw01", Data.userData.GetEquippedItem(ItemType.arrow).id);
		Assert.Equal(kept != null, Data.userData.purchasedItem.Contains(arrow));
	}

	/// <summary>
	/// Bonus round: each shot knocks piles down; 3 shots and 10 piles complete it.
	/// </summary>
	[Theory]
	[InlineData("4 4", 0)]
	[InlineData("3 3 3", 2)]
	[InlineData("4 4 2", 1)]
	public void TheBonusRoundPaysForPilesAndNeedsTenInThreeShots(string knocked, int judged)
	{
		StartRound(DCGameMode.single, 4);
		Transform piles = Game.currentTarget;
		Assert.Equal("10", Scene.Show<BonusInfo>().bonusPerPilesText.text);
		int down = 0, result = -1;
		foreach (float num in Scene.Values(knocked))
		{
			Data.ResetShotEnvData();
			Data.ShotArrow();
			// A pile counts as knocked when its child is moved down one unit; children are taken
			// in order, so each shot moves new ones.
			for (int i = 0; i < num; i++)
				piles.GetChild(down++).localPosition += Vector3.down;
			PlayMakerFSM storyboard = GameObjectProvider.Instance.GetFSM("storyboard");
			storyboard.SentEvents.Clear();
			GameControl.Instance.DetectBonusTagetStable();
			Assert.True(Engine.RunUntil(() => storyboard.SentEvents.Contains("STABLE")));
			Assert.Equal((int)num, Game.BreakPilesNum);
			GameControl.Instance.BonusShotResult();
			result = Data.judgeShotBonusResult();
		}
		// Bonus codes differ: 1 means ten piles within three shots, and 2 means three shots spent
		// short of ten (9 here). EndRound counts only 1 as a clear, after which the per-pile pay
		// shows 5.
		Assert.Equal(judged, result);
		Assert.Equal(down, Game.totalBreakPilesNum);
		Assert.Equal(down * 10, Game.getCoinInGame);
		if (result == 0)
			return;
		Data.EndRound(result == 1);
		Assert.Equal(down * 10, Data.userData.CoinNum);
		Assert.Equal(result == 1 ? "5" : "10", Scene.Show<BonusInfo>().bonusPerPilesText.text);
		Scene.NoErrors();
	}
}
