using System.Collections.Generic;

/// <summary>
/// The player's rank per leaderboard id, kept until cleared; 0 means not loaded.
/// </summary>
public class RankCache
{
	Dictionary<int, int> rank = new Dictionary<int, int>();

	public int this[int leaderboardId]
	{
		get
		{
			int value;
			rank.TryGetValue(leaderboardId, out value);
			return value;
		}
		set { rank[leaderboardId] = value; }
	}

	public void ClearRankData(int leaderboardId)
	{
		rank.Remove(leaderboardId);
	}
}
