using System;

/// <summary>
/// Asks a Play Games leaderboard for the player's rank and answers
/// onRank(leaderboardId, rankWindowType, rank); a rank of 0 or below is unknown.
/// </summary>
public class GPRankHandler
{
	int leaderboardId, rankWindowType;
	Action<int, int, int> onRank;

	public static GPRankHandler NewGPRankHandler (int leaderboardId, int rankWindowType, Action<int, int, int> onRank)
	{
		GPRankHandler handler = new GPRankHandler ();
		handler.leaderboardId = leaderboardId;
		handler.rankWindowType = rankWindowType;
		handler.onRank = onRank;
		return handler;
	}

	public void GetRank ()
	{
		onRank (leaderboardId, rankWindowType, GooglePlayManager.instance.GetPlayerRank (GPSubmitScoreHandler.LEADERBOARD_ID [leaderboardId]));
	}
}
