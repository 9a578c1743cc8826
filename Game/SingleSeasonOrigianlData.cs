using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The single-mode season table: 10 shots a round with fewer arrows, so good shots must earn
/// arrows back. Round index 4 is the bonus round of piles (DataClass.IsBonusRound); a season ends
/// on a scored round, whose clear clears the season.
/// </summary>
public class SingleSeasonOrigianlData
{
	public static List<SingleSeasonOrigianlData> list;
	public static Dictionary<int, SingleSeasonOrigianlData> dict;

	public int seasonNumber;
	public string backgroundId;
	public int shotCount, arrowCount;
	// Aim sway factor by round number.
	public AnimationCurve shakeCurve;
	public TargetMoveStat targetMoveStat;
	public List<RoundStatData> roundStat;

	public int roundSize
	{
		get { return roundStat.Count; }
	}

	public static void MakeList()
	{
		list = new List<SingleSeasonOrigianlData>();
		dict = new Dictionary<int, SingleSeasonOrigianlData>();

		Add("bg01", 8, AnimationCurve.Linear(0, 0.5f, 4, 1f), new TargetMoveStat { speed = 1f, range = 1f },
			Round(10, 50, false), Round(15, 55, false), Round(20, 60, false), Round(25, 65, false), Round(20, 0, false), Round(30, 70, false));
		Add("bg02", 7, AnimationCurve.Linear(0, 1f, 4, 1.5f), new TargetMoveStat { speed = 1.5f, range = 1.5f },
			Round(30, 60, false), Round(35, 62, true), Round(40, 65, true), Round(45, 68, false), Round(40, 0, true), Round(50, 70, true));
	}

	static void Add(string backgroundId, int arrowCount, AnimationCurve shakeCurve, TargetMoveStat move, params RoundStatData[] rounds)
	{
		SingleSeasonOrigianlData season = new SingleSeasonOrigianlData();
		season.seasonNumber = list.Count;
		season.backgroundId = backgroundId;
		season.shotCount = 10;
		season.arrowCount = arrowCount;
		season.shakeCurve = shakeCurve;
		season.targetMoveStat = move;
		season.roundStat = new List<RoundStatData>(rounds);
		list.Add(season);
		dict.Add(season.seasonNumber, season);
	}

	// Three missions a round, as a level-up needs three: reach the target score, reach it plus 15,
	// and finish the round over it plus 25.
	static RoundStatData Round(float dist, int targetScore, bool moving)
	{
		RoundStatData stat = new RoundStatData { targetDist = dist, targetScore = targetScore, isMovingTarget = moving };
		stat.missions.Add(new MissionOriginalData { missionType = MissionType.TotalScore, goal = targetScore });
		stat.missions.Add(new MissionOriginalData { missionType = MissionType.TotalScore, goal = targetScore + 15 });
		stat.missions.Add(new MissionOriginalData { missionType = MissionType.OverScore, goal = targetScore + 25 });
		return stat;
	}
}
