using System;

/// <summary>
/// Uploads the player's score of a leaderboard to Google Play and caches the rank it answers:
/// 0 to 2 take the all-season score of single, duel and hunting, 3 today's elite best.
/// </summary>
public class ScoreUpload
{
	public static ScoreUpload Instance = new ScoreUpload ();

	public void UploadScore (int leaderboardId, Action<int, int> onRank = null)
	{
		UserData userData = DataClass.Instance.userData;
		int score;
		switch (leaderboardId) {
		case 0:
			score = userData.recordData.GetSingleAllSasonScore ();
			break;
		case 1:
			score = userData.recordData.GetDualAllSasonScore ();
			break;
		case 2:
			score = userData.recordData.GetHuntingAllSasonScore ();
			break;
		default:
			score = userData.eliteTargetGameData.DailyBestScore;
			break;
		}

		GPSubmitScoreHandler handler = GPSubmitScoreHandler.NewGPSubmitScoreHandler (leaderboardId, delegate(int id, int rank) {
			if (rank > 0)
				DataClass.Instance.rankCache [id] = rank;
			if (onRank != null)
				onRank (id, rank);
		});
		handler.SubmitScore (score);
	}
}
