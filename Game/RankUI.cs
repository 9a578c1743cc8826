using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rank panel of the elite game: the player's daily best and the cached daily rank of the elite
/// leaderboard (3). Instance is set only while the panel is shown.
/// </summary>
public class RankUI : MonoBehaviour
{
	public static RankUI Instance;
	public Text scoreText;
	public Text rankText;

	void OnEnable ()
	{
		if (DataClass.Instance == null)
			return;

		Instance = this;
		RefreshScore ();
	}

	void OnDisable ()
	{
		if (Instance == this)
			Instance = null;
	}

	public void RefreshScore ()
	{
		scoreText.text = string.Format ("{0:n0}", DataClass.Instance.userData.eliteTargetGameData.DailyBestScore);
		int rank = DataClass.Instance.rankCache [3];
		rankText.text = rank > 0 ? DCUtility.getNumberSeqString (rank, false) : "-";
	}
}
