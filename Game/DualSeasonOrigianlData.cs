/*
 * Builds a fixed table of two duel seasons in the static list and dict. MakeList replaces both
 * collections and calls Add once per season. Add numbers each season by the count of list before
 * appending it, so the seasons get 0 and 1, and gives each the same shot count. Round only bundles
 * one round's distance, rival and moving flag.
 */
using System.Collections.Generic;

/// <summary>
/// The duel season table: sets of 3 shots against the round's rival.
/// </summary>
public class DualSeasonOrigianlData
{
	public static List<DualSeasonOrigianlData> list;
	public static Dictionary<int, DualSeasonOrigianlData> dict;

	public int seasonNumber;
	public string backgroundId;
	public int shotCount;
	public TargetMoveStat targetMoveStat;
	public List<RoundStatData> roundStat;

	public int roundSize
	{
		get { return roundStat.Count; }
	}

	public static void MakeList()
	{
		list = new List<DualSeasonOrigianlData>();
		dict = new Dictionary<int, DualSeasonOrigianlData>();

		Add("bg01", new TargetMoveStat { speed = 1f, range = 1f },
			Round(15, "rv01", false), Round(20, "rv01", false), Round(20, "rv02", false), Round(25, "rv02", false), Round(25, "rv03", false));
		Add("bg02", new TargetMoveStat { speed = 1.5f, range = 1.5f },
			Round(30, "rv03", false), Round(35, "rv04", true), Round(35, "rv04", false), Round(40, "rv05", true), Round(45, "rv05", true));
	}

	static void Add(string backgroundId, TargetMoveStat move, params RoundStatData[] rounds)
	{
		DualSeasonOrigianlData season = new DualSeasonOrigianlData();
		// This number matches the list index, so list[n] and dict[n] are the same season as long
		// as nothing else changes list.
		season.seasonNumber = list.Count;
		season.backgroundId = backgroundId;
		season.shotCount = 3;
		season.targetMoveStat = move;
		season.roundStat = new List<RoundStatData>(rounds);
		list.Add(season);
		dict.Add(season.seasonNumber, season);
	}

	static RoundStatData Round(float dist, string rivalId, bool moving)
	{
		return new RoundStatData { targetDist = dist, rivalId = rivalId, isMovingTarget = moving };
	}
}
