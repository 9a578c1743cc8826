/*
 * Shows a duel set's outcome. The winner code 0 gives each side +1, 1 gives the player +2 and 2
 * gives the rival +2. UpdateUI subtracts those points to show the score before the set, and
 * UpdateScore later shows the totals. For example, player 5 and rival 2 with code 1 shows "3 : 2"
 * and "+2".
 */
using UnityEngine;
using UnityEngine.UI;

public class SetResult : DCAnimateClose
{
	public Text setScoreText;
	public Text playerAddScoreText;
	public Text rivalAddScoreText;


	void OnEnable ()
	{
		if ( DataClass.Instance == null )
			return;

		UpdateUI();
	}

	void UpdateUI ()
	{
		GameData gameData = DataClass.Instance.gameData;

		// A winner code other than 0, 1 or 2 leaves all three texts unchanged.
		switch ( DataClass.Instance.gameData.GetDualSetWinner() )
		{
		case 0:
			setScoreText.text = string.Format("{0} : {1}", gameData.playerData.setScore-1, gameData.rivalData.setScore-1);
			playerAddScoreText.text = "+1";
			rivalAddScoreText.text = "+1";
			break;
		case 1:
			setScoreText.text = string.Format("{0} : {1}", gameData.playerData.setScore-2, gameData.rivalData.setScore);
			playerAddScoreText.text = "+2";
			rivalAddScoreText.text = string.Empty;
			break;
		case 2:
			setScoreText.text = string.Format("{0} : {1}", gameData.playerData.setScore, gameData.rivalData.setScore-2);
			playerAddScoreText.text = string.Empty;
			rivalAddScoreText.text = "+2";
			break;
		}
	}

	public void UpdateScore()
	{
		GameData gameData = DataClass.Instance.gameData;
		setScoreText.text = string.Format("{0} : {1}", gameData.playerData.setScore, gameData.rivalData.setScore);
	}
}
