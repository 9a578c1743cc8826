/*
 * Builds the fixed hunting table the same way as the duel table. MakeList replaces the static list
 * and dict, and Add numbers each season by its position in list (0, then 1), fixes shotCount at 10
 * and stores the given arrow count and target movement. MakeList must run before list or dict is
 * read, since both start null. The bonus entries pass a score and a mission of 0.
 */
using System.Collections.Generic;

/// <summary>
/// The hunting season table: 10 shots a round scored by hit score, with fewer arrows. Round index
/// 4 is the bonus round of piles (DataClass.IsBonusRound); a season ends on a scored round.
/// </summary>
public class HuntingSeasonOriginalData
{
	public static List<HuntingSeasonOriginalData> list;
	public static Dictionary<int, HuntingSeasonOriginalData> dict;

	public int seasonNumber;
	public string backgroundId;
	public int shotCount, arrowCount;
	public TargetMoveStat targetMoveStat;
	public List<RoundStatData> roundStat;

	public int roundSize
	{
		get { return roundStat.Count; }
	}

	public static void MakeList()
	{
		list = new List<HuntingSeasonOriginalData>();
		dict = new Dictionary<int, HuntingSeasonOriginalData>();

		Add("bg03", 8, new TargetMoveStat { speed = 1f, range = 2f },
			Round(15, 60, 1, false), Round(20, 65, 2, false), Round(25, 70, 2, true), Round(30, 75, 3, true), Round(25, 0, 0, false), Round(35, 80, 3, true));
		Add("bg03", 7, new TargetMoveStat { speed = 2f, range = 3f },
			Round(30, 70, 2, true), Round(35, 75, 2, true), Round(40, 80, 3, true), Round(45, 85, 3, true), Round(40, 0, 0, true), Round(50, 90, 4, true));
	}

	static void Add(string backgroundId, int arrowCount, TargetMoveStat move, params RoundStatData[] rounds)
	{
		HuntingSeasonOriginalData season = new HuntingSeasonOriginalData();
		season.seasonNumber = list.Count;
		season.backgroundId = backgroundId;
		season.shotCount = 10;
		season.arrowCount = arrowCount;
		season.targetMoveStat = move;
		season.roundStat = new List<RoundStatData>(rounds);
		list.Add(season);
		dict.Add(season.seasonNumber, season);
	}

	/// <summary>
	/// No rivalId is set here, unlike the duel rounds, so it keeps RoundStatData's default.
	/// </summary>
	static RoundStatData Round(float dist, int targetScore, int missionNumber, bool moving)
	{
		return new RoundStatData { targetDist = dist, targetScore = targetScore, missionNumber = missionNumber, isMovingTarget = moving };
	}
}
