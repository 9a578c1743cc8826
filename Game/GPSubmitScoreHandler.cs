using System;

/// <summary>
/// Submits a score to one of the game's Play Games leaderboards and answers
/// onRank(leaderboardId, rank) with the player's rank there; a rank of 0 or below is unknown.
/// </summary>
public class GPSubmitScoreHandler
{
	// Play Games leaderboard ids by the game's leaderboard number: 0 single, 1 duel, 2 hunting,
	// 3 elite.
	public static readonly string[] LEADERBOARD_ID = {
		"leaderboard_single", "leaderboard_duel", "leaderboard_hunting", "leaderboard_elite"
	};

	int leaderboardId;
	Action<int, int> onRank;

	public static GPSubmitScoreHandler NewGPSubmitScoreHandler (int leaderboardId, Action<int, int> onRank)
	{
		GPSubmitScoreHandler handler = new GPSubmitScoreHandler ();
		handler.leaderboardId = leaderboardId;
		handler.onRank = onRank;
		return handler;
	}

	/// <summary>
	/// The board keeps the player's best, so a lower score (such as 0) only asks for the rank.
	/// </summary>
	public void SubmitScore (int score)
	{
		string id = LEADERBOARD_ID [leaderboardId];
		GooglePlayManager.instance.SubmitScoreById (id, score);
		onRank (leaderboardId, GooglePlayManager.instance.GetPlayerRank (id));
	}
}
