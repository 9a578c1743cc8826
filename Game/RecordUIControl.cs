using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rank line of the result screens: uploads the game mode's leaderboard score and shows the rank
/// the leaderboard answers (tab 0), or tab 1 while it is unknown or the mode has no leaderboard.
/// </summary>
public class RecordUIControl : MonoBehaviour
{
	public Text rankText;
	public DCTab rankTab;

	public void UploadScore ()
	{
		rankTab.TabSelect (1);
		// Leaderboards: 0 single, 1 duel, 2 hunting, 3 elite.
		switch (DataClass.Instance.gameData.gameMode) {
		case DCGameMode.single:
			ScoreUpload.Instance.UploadScore (0, ShowRank);
			break;
		case DCGameMode.dual:
			ScoreUpload.Instance.UploadScore (1, ShowRank);
			break;
		case DCGameMode.hunting:
			ScoreUpload.Instance.UploadScore (2, ShowRank);
			break;
		case DCGameMode.elite:
			ScoreUpload.Instance.UploadScore (3, ShowRank);
			break;
		}
	}

	void ShowRank (int leaderboardId, int rank)
	{
		if (rank > 0) {
			rankTab.TabSelect (0);
			rankText.text = DCUtility.getNumberSeqString (rank, false);
		}
	}
}
