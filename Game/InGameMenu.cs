using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-game bar of the single, duel and hunting games: arrows left and the score so far. It is
/// refreshed before every shot.
/// </summary>
public class InGameMenu : MonoBehaviour
{
	public Text arrowText;
	public Text scoreText;

	void OnEnable ()
	{
		if (DataClass.Instance == null)
			return;

		Refresh ();
	}

	public void Refresh ()
	{
		GameData gameData = DataClass.Instance.gameData;
		arrowText.text = gameData.PlayerRemainArrow.ToString ();
		switch (gameData.gameMode) {
		case DCGameMode.single:
			scoreText.text = gameData.playerData.GetTotalScore (10).ToString ();
			break;
		case DCGameMode.dual:
			// Duel rounds are won on set points.
			scoreText.text = gameData.playerData.setScore.ToString ();
			break;
		case DCGameMode.hunting:
			scoreText.text = gameData.playerAnimalData.GetTotalScore (10).ToString ();
			break;
		}
	}
}
